// The "Settings" scene.
using UnityEngine;

static partial class Scenes
{
    static void Settings()
    {
    }
}
