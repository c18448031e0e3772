// The "Battle" scene.
using UnityEngine;

static partial class Scenes
{
    static void Battle()
    {
    }
}
