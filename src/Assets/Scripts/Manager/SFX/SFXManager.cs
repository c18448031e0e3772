/*
 * Central audio player with three AudioSources for music, effects and voice. Awake builds a
 * name-to-clip dictionary from the parallel inspector arrays, and PlaySound and PlayMusic look
 * clips up there by name. Voice clips are passed in directly instead. MyInstance locates the
 * component lazily, and SettingsManager calls the volume setters.
 */
using System.Collections.Generic;
using UnityEngine;

public class SFXManager : MonoBehaviour
{
    #region Static
    private static SFXManager instance;
    public static SFXManager MyInstance
    {
        get
        {
            if (instance == null)
            {
                // Found on first access and cached. If no SFXManager is in the scene this returns
                // null, and the search repeats on each later access.
                instance = FindObjectOfType<SFXManager>();
            }

            return instance;
        }
    }
    #endregion

    #region Attributes
    public Dictionary<string, AudioClip> sounds = new Dictionary<string, AudioClip>();
    #endregion

    #region Serializefields
    [SerializeField] private AudioSource musicAudioSource;
    [SerializeField] private AudioSource effectsAudioSource;
    public AudioSource voiceAudioSource;
    public AudioClip[] audios;
    public string[] names;
    #endregion

    #region Mono

    /// <summary>
    /// Pairs names[i] with audios[i] by index. names needs at least as many entries as audios, and
    /// a repeated name makes Dictionary.Add throw.
    /// </summary>
    void Awake()
    {
        //Creamos el diccionario con todos los AudioClips
        for (int i = 0; i < audios.Length; i++)
        {
            sounds.Add(names[i], audios[i]);
        }
    }

    #endregion

    #region Methods

    #region SetSoundVolumes
    public void SetMusicVolume(float volume)
    {
        musicAudioSource.volume = volume;
    }

    public void SetEffectsVolume(float volume)
    {
        effectsAudioSource.volume = volume;
    }

    public void SetVoiceVolume(float volume)
    {
        voiceAudioSource.volume = volume;
    }

    /// <summary>
    /// Gives all three channels the same value, overwriting any per-channel volumes set earlier.
    /// </summary>
    public void SetMasterVolume(float volume)
    {
        musicAudioSource.volume = volume;
        effectsAudioSource.volume = volume;
        voiceAudioSource.volume = volume;
    }
    #endregion

    #region Play&StopSounds

    public void PlaySound(string soundName)
    {
        if (sounds.ContainsKey(soundName))
        {
            // PlayOneShot lets several effects overlap on the one effects source.
            effectsAudioSource.PlayOneShot(sounds[soundName]);
        }
        else
        {
            Debug.Log("El sonido llamado \"" + soundName + "\" no existe");
        }
    }

    public void PlayVoice(AudioClip clip)
    {
        voiceAudioSource.PlayOneShot(clip);
    }

    public void StopVoice()
    {
        voiceAudioSource.Stop();
    }

    public void PlayMusic(string musicName)
    {
        if (sounds.ContainsKey(musicName))
        {
            // A track starts only when nothing is playing. Switching tracks therefore needs
            // StopMusic first, otherwise the call just logs "Musica ya empezada".
            if (!musicAudioSource.isPlaying)
            {
                musicAudioSource.loop = true;
                musicAudioSource.clip = sounds[musicName];
                musicAudioSource.Play();
            }
            else
            {
                Debug.Log("Musica ya empezada");
            }
        }
        else
        {
            Debug.Log("La musica llamada \"" + musicName + "\" no existe");
        }
    }

    public void StopMusic()
    {
        if (musicAudioSource.isPlaying)
        {
            musicAudioSource.Stop();
        }
    }
    #endregion

    #endregion
}
