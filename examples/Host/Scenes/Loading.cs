// The "Loading" scene.
using UnityEngine;

static partial class Scenes
{
    static void Loading()
    {
    }
}
