// The "Loading" scene: its manager loads the scene that SceneChanger was last asked for.
using UnityEngine;
using static Kit;

static partial class Scenes
{
    static void Loading()
    {
        Obj("LoadingManager", null, typeof(LoadingManager));
    }
}
