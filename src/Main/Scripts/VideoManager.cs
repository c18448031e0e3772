/*
 * Plays video clips from a serialized array on the main camera, routing their audio through the
 * sound manager's voice source. PlayVideo starts a clip at once and can run a callback when the
 * clip reaches its end, while PlayEndOfSceneVideo prepares a clip, plays it and begins loading
 * another scene. Update hides any clip that has finished by dropping the camera alpha to zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;

public class VideoManager : MonoBehaviour
{
    private static VideoManager instance;

    /// <summary>
    /// Finds the scene's VideoManager on first access and caches it.
    /// </summary>
    public static VideoManager MyInstance
    {
        get
        {
            if(instance == null)
            {
                instance = GameObject.FindObjectOfType<VideoManager>();
            }
            return instance;
        }
    }

    [SerializeField]
    private VideoClip[] videos;
    VideoPlayer videoPlayer;

    UnityEngine.Events.UnityAction onComplete;
    void Start()
    {
        videoPlayer = GetComponent<VideoPlayer>();
    }

    void Update()
    {
        // The alpha check makes the stop-and-hide run once per finished clip rather than every
        // frame.
        if(!videoPlayer.isPlaying && videoPlayer.isPrepared && videoPlayer.targetCameraAlpha != 0) // Hide video when its finished
        {
            videoPlayer.Stop();
            videoPlayer.targetCameraAlpha = 0;
        }
    }

    public void PlayVideo(int index, UnityEngine.Events.UnityAction onComplete)
    {
        SFXManager.MyInstance.StopMusic();

        if (onComplete != null)
        {
            this.onComplete = onComplete;

            // Removing before adding keeps the handler subscribed once even when PlayVideo is
            // called repeatedly.
            videoPlayer.loopPointReached -= OnVideoComplete;
            videoPlayer.loopPointReached += OnVideoComplete;
        }
        videoPlayer.SetTargetAudioSource(0, SFXManager.MyInstance.voiceAudioSource);
        videoPlayer.targetCamera = Camera.main;
        videoPlayer.clip = videos[index];
        videoPlayer.targetCameraAlpha = 1;

        videoPlayer.Play();
    }

    private void OnVideoComplete(VideoPlayer vp)
    {
        onComplete();
    }

    public void PlayEndOfSceneVideo(string newSceneName, int videoIndex)
    {
        StartCoroutine(PlayEndOfSceneVideoCoroutine(newSceneName, videoIndex));
    }

    IEnumerator PlayEndOfSceneVideoCoroutine(string newSceneName, int videoIndex)
    {
        videoPlayer.SetTargetAudioSource(0, SFXManager.MyInstance.voiceAudioSource);
        videoPlayer.targetCamera = Camera.main;
        videoPlayer.clip = videos[videoIndex];
        videoPlayer.targetCameraAlpha = 1;

        videoPlayer.Prepare();

        // Polls each frame until preparation completes, so Play starts with the clip already
        // loaded.
        while(!videoPlayer.isPrepared)
        {
            yield return null;
        }

        videoPlayer.Play();
        StartLoadingScene(newSceneName);
    }

    public IEnumerator StartLoadingSceneCoroutine(string newSceneName) // New method to load a scene and unload current scene if it is no longer useful
    {
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(newSceneName);
        // Waits while the clip plays, then stops it; the scene load started above is not awaited
        // here.
        while (videoPlayer.isPlaying)
        {
            yield return null;
        }

        videoPlayer.Stop();
    }

    public void StartLoadingScene(string newSceneName) // Public method to initialize the corutine
    {
        StartCoroutine(StartLoadingSceneCoroutine(newSceneName));
    }
}
