// Stand-in for Unity's UnityEngine.SceneManagement, UnityEngine.Video, the Post Processing package
// (UnityEngine.Rendering.PostProcessing) and the A* Pathfinding Project's Seeker and Path (Pathfinding):
// not the real ones, only what the game calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };

        /// <summary>Loads the scene at the start of the next frame.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName, null);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation operation = new AsyncOperation();
            Engine.RequestLoad(sceneName, operation);
            return operation;
        }
    }
}

namespace UnityEngine.Video
{
    /// <summary>A blank, named placeholder for a video, with its length in seconds.</summary>
    public sealed class VideoClip : UnityEngine.Object
    {
        public double length { get; }

        public VideoClip(string name, double length)
        {
            this.name = name;
            this.length = length;
        }
    }

    /// <summary>Plays a clip for its length in game time, then raises loopPointReached.</summary>
    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        public event EventHandler loopPointReached;

        [SerializeField] private VideoClip videoClip;
        private float playedTime;

        public VideoClip clip { get => videoClip; set => videoClip = value; }
        public bool isPlaying { get; private set; }
        public bool isPrepared { get; private set; }
        public Camera targetCamera { get; set; }
        public float targetCameraAlpha { get; set; }

        public void SetTargetAudioSource(ushort trackIndex, AudioSource source) { }

        public void Prepare() => isPrepared = videoClip != null;

        public void Play()
        {
            isPrepared = videoClip != null;
            isPlaying = isPrepared;
            playedTime = 0;
            Console.WriteLine($"[video] plays \"{videoClip?.name}\" ({videoClip?.length:0.##} s)");
        }

        public void Stop() => isPlaying = false;

        private void Update()
        {
            if (!isPlaying)
            {
                return;
            }
            playedTime += Time.deltaTime;
            if (playedTime >= videoClip.length)
            {
                isPlaying = false;
                Console.WriteLine($"[video] \"{videoClip.name}\" ended");
                loopPointReached?.Invoke(this);
            }
        }
    }
}

namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessEffectSettings
    {
        public bool active = true;
    }

    public sealed class PostProcessProfile : UnityEngine.Object
    {
        public List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();
    }

    public sealed class PostProcessVolume : Behaviour
    {
        public PostProcessProfile profile;
    }
}

namespace Pathfinding
{
    public delegate void OnPathDelegate(Path p);

    public class Path
    {
        public bool error;
        public List<Vector3> vectorPath = new List<Vector3>();
    }

    /// <summary>The stand-in world has no obstacles: a path is the straight line from start to end.</summary>
    public sealed class Seeker : MonoBehaviour
    {
        public bool IsDone() => true;

        public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
        {
            Path path = new Path { vectorPath = { start, end } };
            callback?.Invoke(path);
            return path;
        }
    }
}
