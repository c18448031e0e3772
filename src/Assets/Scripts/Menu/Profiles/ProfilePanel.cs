/*
 * Profile screen whose one action moves on to the difficulty panel.
 */
using UnityEngine;

public class ProfilePanel : MainMenuPanel
{
    public void ShowDifficultyPanel()
    {
        ShowNextPanel(MenuManager.MyInstance.difficultyPanel);
    }
}
