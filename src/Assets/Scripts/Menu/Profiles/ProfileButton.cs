/*
 * Base for save-slot buttons. It reads the slot's file through SaveManager and switches between a
 * "new slot" group and a filled-slot group showing name, save date and difficulty.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class ProfileButton : MainMenuButton
{
    public string ID;

    [SerializeField] protected Text title;
    [SerializeField] protected Text date;
    [SerializeField] protected Text difficulty;
    [SerializeField] protected CanvasGroup newContent;
    [SerializeField] protected CanvasGroup existentContent;

    protected void UpdateProfile()
    {
        // SaveManager.Load returns null on any read or deserialize failure, so a missing or
        // unreadable file shows the slot as new.
        SaveData saveData = SaveManager.MyInstance.Load(GetMyPath());
        if (saveData != null)
        {
            ProfileData profileData = saveData.MyProfileData;

            this.title.text = profileData.MyName + " " + this.ID;
            // The date is shown as day/month/year.
            this.date.text = "Ultima vez guardado: " + profileData.MyDay + "/" + profileData.MyMonth + "/" + profileData.MyYear;
            this.difficulty.text = "Dificultad: " + profileData.MyDifficulty;

            HideContent(newContent);
            ShowContent(existentContent);
        }
        else
        {
            HideContent(existentContent);
            ShowContent(newContent);
        }
    }

    /// <summary>
    /// Alpha, interactable and blocksRaycasts change together, so a hidden group is invisible and
    /// also cannot take clicks.
    /// </summary>
    protected void ShowContent(CanvasGroup content)
    {
        content.alpha = 1f;
        content.interactable = true;
        content.blocksRaycasts = true;
    }

    protected void HideContent(CanvasGroup content)
    {
        content.alpha = 0f;
        content.interactable = false;
        content.blocksRaycasts = false;
    }

    protected string GetMyPath()
    {
        return GameManager.MyInstance.FormatPathID(this.ID);
    }
}
