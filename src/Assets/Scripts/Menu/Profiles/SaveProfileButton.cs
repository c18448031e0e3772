/*
 * Save-slot button for the profile menu. A click on an occupied slot opens a replace confirmation.
 * A click on an empty slot opens the difficulty panel and makes this slot the current save path.
 * Deleting, either through confirmation or the X key, removes the file and refreshes the slot
 * display.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveProfileButton : ProfileButton
{
    public override void Start()
    {
        base.Start();
        buttonComp = GetComponent<Button>();
        // Occupancy is checked on each click rather than once in Start, so the choice follows
        // deletions made since the menu opened.
        buttonComp.onClick.AddListener(() =>
        {
            if (SaveSystem.PathExists(GameManager.MyInstance.FormatPathID(this.ID)))
            {
                ConfirmToReplace();
            }
            else
            {
                (MenuManager.MyInstance.profilePanel as ProfilePanel).ShowDifficultyPanel();
                GameManager.MyInstance.SetCurrentSavePath(GameManager.MyInstance.FormatPathID(this.ID));
            }
        });
        UpdateProfile();
    }

    private void Update()
    {
        // Every enabled SaveProfileButton runs this Update, so one X press deletes each such
        // button's slot file.
        if (Input.GetKeyDown(KeyCode.X))
        {
            DeleteMyPath();
        }
    }

    public void DeleteMyPath()
    {
        SaveSystem.DeletePath(GetMyPath());
        UpdateProfile();
    }

    public void ConfirmToDelete()
    {
        // The first callback runs on confirm and the second on cancel. Both re-enable the profile
        // buttons and call Fade, which is also called once below after the callbacks are set.
        ConfirmProfilePanel.MyInstance.SetComponents("¿Estas seguro que quieres borrar la partida " + ID +"?", () =>
        {
            DeleteMyPath();
            MenuManager.MyInstance.profilePanel.EnableButons();
            ConfirmProfilePanel.MyInstance.Fade();
        },() =>
        {
            MenuManager.MyInstance.profilePanel.EnableButons();
            ConfirmProfilePanel.MyInstance.Fade();
        });
        ConfirmProfilePanel.MyInstance.Fade();
    }

    public void ConfirmToReplace()
    {
        ConfirmProfilePanel.MyInstance.SetComponents("¿Estas seguro que quieres reemplazar la partida " + ID +"?", () =>
        {
            Replace();
            ConfirmProfilePanel.MyInstance.Fade();
            MenuManager.MyInstance.profilePanel.EnableButons();
        }, () =>
        {
            MenuManager.MyInstance.profilePanel.EnableButons();
            ConfirmProfilePanel.MyInstance.Fade();;
        });
        ConfirmProfilePanel.MyInstance.Fade();
    }

    private void Replace()
    {
        // The old file is deleted first, so the slot display is refreshed to its new state before
        // difficulty selection starts, just as for an empty slot.
        DeleteMyPath();
        (MenuManager.MyInstance.profilePanel as ProfilePanel).ShowDifficultyPanel();
        GameManager.MyInstance.SetCurrentSavePath(GameManager.MyInstance.FormatPathID(this.ID));
    }
}
