// The "Intro" scene: the cutscene's text and image, and its manager with three pages (text, image, voice).
using UnityEngine;
using UnityEngine.UI;
using static Kit;

static partial class Scenes
{
    static void Intro()
    {
        Transform canvas = Ui("Canvas", null, typeof(Canvas)).transform;
        CutsceneManager manager = Obj("CutsceneManager", null, typeof(CutsceneManager)).GetComponent<CutsceneManager>();
        Set(manager, "cutsceneText", Label("Cutscene text", canvas));
        Set(manager, "cutsceneImage", Image("Cutscene image", canvas));
        // Three pages are built in order. Page n shows the sprite "intro n" and plays the clip
        // "intro voice n", so the image and voice follow the text's numbering.
        Set(manager, "cutscene", Asset<CutsceneBase>("Intro", c => c.cutscene = new[]
        {
            Page("Hace mucho tiempo, en una ciudad sin nombre, todo cambio.", 1),
            Page("Nadie recuerda como empezo.", 2),
            Page("Hoy, por fin, alguien decide averiguarlo.", 3),
        }));
    }

    /// <summary>
    /// Each call makes a new Info with new Sprite and AudioClip objects.
    /// </summary>
    static CutsceneBase.Info Page(string text, int n) =>
        new CutsceneBase.Info { myText = text, myImage = new Sprite("intro " + n), mySoundClip = new AudioClip("intro voice " + n) };
}
