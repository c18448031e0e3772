// The "World" scene.
using UnityEngine;

static partial class Scenes
{
    static void World()
    {
    }
}
