/*
 * Runs the glitch ending of the difficulty menu: the music stops and every button glitches with
 * the serialized settings.
 */
using UnityEngine;

public class DifficultyPanel : MainMenuPanel
{
    [Header("Glitch Settings")]
    [SerializeField] float intensity = 0.5f;
    [SerializeField] float duration = 1.5f;
    [SerializeField] Vector2 maxOffset = new Vector2(20, 20);

    public GameObject difficultyToolip;

    public void FreezeEnviroment()
    {
        SFXManager.MyInstance.StopMusic();

        for (int i = 0; i < buttons.Count; i++)
        {
            // Only the first button's glitch goes on to play video 0 and then load the Intro
            // scene. With no buttons, no scene change happens.
            if (i == 0)
            {
                buttons[i].GetComponent<GlitchEffect>().StartGlitch(duration, intensity, maxOffset, null, () =>
                {
                    VideoManager.MyInstance.PlayVideo(0, () =>
                    {
                        SceneChanger.MyInstance.ChangeSceneInstantly("Intro");
                    });
                });
            }
            else
            {
                buttons[i].GetComponent<GlitchEffect>().StartGlitch(duration, intensity, maxOffset, null, null);
            }
        }
    }
}
