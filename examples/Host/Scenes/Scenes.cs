// The scenes that the host builds from the game's own classes, as Unity's scene files would.
using UnityEngine;

public static partial class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Main Menu", MainMenu);
        Engine.RegisterScene("Settings", Settings);
        Engine.RegisterScene("Intro", Intro);
        Engine.RegisterScene("World", World);
        Engine.RegisterScene("Restroom", Restroom);
        Engine.RegisterScene("Battle", Battle);
        Engine.RegisterScene("Minigame", Minigame);
        Engine.RegisterScene("Loading", Loading);
    }
}
