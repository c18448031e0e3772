// The "Intro" scene.
using UnityEngine;

static partial class Scenes
{
    static void Intro()
    {
    }
}
