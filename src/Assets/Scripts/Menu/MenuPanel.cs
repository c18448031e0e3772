/*
 * Main menu screen. It fades between two button rows, opens settings, quits, continues the saved
 * game, and opens the profile and load panels. The continue button is enabled only while
 * SaveManager reports a saved game. This is checked in Awake and again each time the panel is
 * returned to.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuPanel : MainMenuPanel
{
    [SerializeField] private Fadeable mainRow;
    [SerializeField] private Fadeable secondRow;

    [SerializeField] private Button continueButton;

    public override void Awake()
    {
        base.Awake();
        UpdateContinue();
        // Hooking onReturn makes ReturnToPreviousPanel re-run the check whenever this panel comes
        // back to the top.
        this.onReturn += UpdateContinue;
    }

    public void PlayCampaign()
    {
        // The second row starts fading only after the main row's fade completes. ReturnToMainRow
        // reverses this order.
        mainRow.Fade(null, () =>
        {
            secondRow.Fade();
        });
    }
    public void ReturnToMainRow()
    {
        secondRow.Fade(null,()=> {
            mainRow.Fade();
        });
    }

    public void Settings()
    {
        SceneChanger.MyInstance.ChangeScene("Settings");
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void ContinueGame()
    {
        // The save path is set before the video, so the World scene loads from the continue save.
        GameManager.MyInstance.SetCurrentSavePath(SaveManager.MyInstance.GetContinuePath());
        VideoManager.MyInstance.PlayVideo(0, () =>
        {
            SceneChanger.MyInstance.ChangeSceneInstantly("World");
        });
    }

    public void ShowProfilesPanel()
    {
        ShowNextPanel(MenuManager.MyInstance.profilePanel);
    }

    public void ShowLoadsPanel()
    {
        ShowNextPanel(MenuManager.MyInstance.loadsPanel);
    }
    private void UpdateContinue()
    {
        bool anyGameSaved = false;
        if (SaveManager.MyInstance.IsAnyGameSaved())
        {
            anyGameSaved = true;
        }
        this.UpdateButton(continueButton, anyGameSaved);
    }
}
