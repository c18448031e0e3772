// Stand-in for Unity's built-in components (Camera, Canvas, CanvasGroup, SpriteRenderer, AudioSource,
// ParticleSystem, Animator): not Unity. They keep their values; sounds print as they play.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public static Camera main => Engine.FindAll<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        /// <summary>
        /// Returns the screen position unchanged, whereas Unity's Camera.ScreenToWorldPoint
        /// projects it through the camera's view into world space.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }

    public sealed class CanvasGroup : Component
    {
        [SerializeField] private float groupAlpha = 1f;
        [SerializeField] private bool groupInteractable = true;
        [SerializeField] private bool groupBlocksRaycasts = true;

        public float alpha { get => groupAlpha; set => groupAlpha = Mathf.Clamp01(value); }
        public bool interactable { get => groupInteractable; set => groupInteractable = value; }
        public bool blocksRaycasts { get => groupBlocksRaycasts; set => groupBlocksRaycasts = value; }
    }

    public class Renderer : Behaviour { }

    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField] private Sprite rendererSprite;
        [SerializeField] private Color rendererColor = Color.white;

        public Sprite sprite { get => rendererSprite; set => rendererSprite = value; }
        public Color color { get => rendererColor; set => rendererColor = value; }
    }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip sourceClip;
        [SerializeField] private float sourceVolume = 1f;
        [SerializeField] private bool sourceLoop;
        private bool playing;

        public AudioClip clip { get => sourceClip; set => sourceClip = value; }
        public float volume { get => sourceVolume; set => sourceVolume = Mathf.Clamp01(value); }
        public bool loop { get => sourceLoop; set => sourceLoop = value; }
        public bool isPlaying => playing;

        public void Play()
        {
            // Only a looping clip leaves isPlaying true here, so a one-time clip reports false at
            // once, while in Unity isPlaying stays true until the clip has finished playing.
            playing = sourceLoop;
            Console.WriteLine($"[sound] {name} plays \"{sourceClip?.name}\"{(sourceLoop ? " (loop)" : "")} at volume {sourceVolume:0.##}");
        }

        public void PlayOneShot(AudioClip clip) =>
            Console.WriteLine($"[sound] {name} plays \"{clip?.name}\" at volume {sourceVolume:0.##}");

        public void Stop()
        {
            if (playing)
            {
                Console.WriteLine($"[sound] {name} stops \"{sourceClip?.name}\"");
            }
            playing = false;
        }
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    /// <summary>
    /// The clip events of an animator controller, given by the host: the message a clip sends to its object,
    /// and after how long, for the entry state and for a bool parameter's new value.
    /// </summary>
    public class RuntimeAnimatorController : Object
    {
        internal readonly List<(string parameter, bool value, string message, float delay)> events =
            new List<(string, bool, string, float)>();

        public RuntimeAnimatorController(string name) => this.name = name;

        public RuntimeAnimatorController OnEntry(string message, float delay)
        {
            events.Add((null, false, message, delay));
            return this;
        }

        public RuntimeAnimatorController OnBool(string parameter, bool value, string message, float delay)
        {
            events.Add((parameter, value, message, delay));
            return this;
        }
    }

    public sealed class Animator : Behaviour
    {
        [SerializeField] private RuntimeAnimatorController controller;
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        private readonly List<(string message, float at)> pending = new List<(string, float)>();
        private bool entered;

        public RuntimeAnimatorController runtimeAnimatorController { get => controller; set => controller = value; }

        /// <summary>Host: the parameters as they stand.</summary>
        public IEnumerable<KeyValuePair<string, object>> Parameters => parameters;

        /// <summary>
        /// The value is only stored and triggers no clip events here, unlike Unity, where a float
        /// parameter can drive transitions and blend trees.
        /// </summary>
        public void SetFloat(string name, float value) => parameters[name] = value;

        public void SetBool(string name, bool value)
        {
            bool changed = !parameters.TryGetValue(name, out object old) || !(old is bool b) || b != value;
            parameters[name] = value;
            if (changed && controller != null)
            {
                pending.Clear();
                Schedule(e => e.parameter == name && e.value == value);
            }
        }

        private void Schedule(Func<(string parameter, bool value, string message, float delay), bool> which)
        {
            foreach (var e in controller.events.Where(which))
            {
                pending.Add((e.message, Time.time + e.delay));
            }
        }

        /// <summary>The animator phase of a frame: entry states, then the clip events that are due.</summary>
        internal static void RunEvents()
        {
            Animator[] running = Engine.FindAll<Animator>().Where(a => a.live && !a.pendingDestroy).ToArray();
            foreach (Animator animator in running.Where(a => !a.entered))
            {
                animator.entered = true;
                if (animator.controller != null)
                {
                    animator.Schedule(e => e.parameter == null);
                }
            }
            var due = running.SelectMany(a => a.pending.Where(p => Time.time >= p.at).Select(p => (a, p))).ToArray();
            foreach (var (animator, e) in due)
            {
                if (animator.pending.Remove(e) && !animator.destroyed)
                {
                    Engine.Send(animator.gameObject, e.message);
                }
            }
        }
    }
}
