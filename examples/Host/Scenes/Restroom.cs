// The "Restroom" scene.
using UnityEngine;

static partial class Scenes
{
    static void Restroom()
    {
    }
}
