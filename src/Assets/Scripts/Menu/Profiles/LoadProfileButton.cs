/*
 * Profile slot button. When the slot's save file exists, it makes that profile the current save,
 * plays video 0 and then loads the World scene. Clicking a slot with no file does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class LoadProfileButton : ProfileButton
{
    public override void Start()
    {
        base.Start();
        buttonComp = GetComponent<Button>();
        buttonComp.onClick.AddListener(() =>
        {
            if (SaveSystem.PathExists(GetMyPath()))
            {
                GameManager.MyInstance.SetCurrentSavePath(GameManager.MyInstance.FormatPathID(this.ID));
                VideoManager.MyInstance.PlayVideo(0, () =>
                {
                    SceneChanger.MyInstance.ChangeSceneInstantly("World");
                });
            }
        });
        UpdateProfile();
    }
}
