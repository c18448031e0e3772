// The "Minigame" scene.
using UnityEngine;

static partial class Scenes
{
    static void Minigame()
    {
    }
}
