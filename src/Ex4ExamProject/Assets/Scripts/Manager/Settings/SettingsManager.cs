/*
 * Backs the settings screen. Start fills the resolution dropdown from Screen.resolutions and
 * selects the current mode. The getters read the controls, and the SetXSlider, SetDropdownX and
 * SetToggleX methods only move the controls themselves. SetMusicVolume, SetQuality and the like
 * apply values to the game through SFXManager, QualitySettings, Screen and LightningManager.
 * SetSettings pushes every control value into the game and then saves. SetDefaultSettings itself
 * only writes control values. OnClick switches which tab panel is visible.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SettingsManager : MonoBehaviour
{
    #region Mechanics

    #endregion

    #region Static
    private static SettingsManager instance;
    public static SettingsManager MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<SettingsManager>();
            }
            return instance;
        }
    }
    #endregion

    #region Attributes

    #endregion

    #region Events

    #endregion

    #region Serializefields
    /// <summary>
    /// OnClick matches each entry by the name of its Fadeable's GameObject.
    /// </summary>
    [HeaderAttribute("Mechanics")]
    [SerializeField] private SettingsButton[] buttons;

    [HeaderAttribute("Components")]
    [SerializeField] private Slider musicSlider;
    [SerializeField] private Slider effectsSlider;
    [SerializeField] private Slider voiceSlider;
    [SerializeField] private TMP_Dropdown resolutionDropdown;
    [SerializeField] private TMP_Dropdown qualityDropdown;
    [SerializeField] private Toggle fullscreenToggle;
    [SerializeField] private Toggle postProcessTogge;
    #endregion

    #region Variables
    private Resolution[] resolutions;
    /// <summary>
    /// Tint for the selected tab button. All other buttons go back to white.
    /// </summary>
    [SerializeField] private Color pressedButtonColor = new Color32(21, 255, 243, 255);
    /// <summary>
    /// Stays 0 when no listed mode matches the current resolution.
    /// </summary>
    private int currentResolutionIndex;
    private List<string> options = new List<string>();
    #endregion

    #region Mono
    // Start is called before the first frame update
    void Start()
    {
        // Entries can share a size at different refresh rates. Their labels then repeat, and
        // because the loop overwrites currentResolutionIndex, the last match wins.
        resolutions = Screen.resolutions;
        resolutionDropdown.ClearOptions();

        for (int i = 0; i < resolutions.Length; i++)
        {
            string option = resolutions[i].width + "x" + resolutions[i].height;
            options.Add(option);

            // Only width and height are compared, so refresh rate is ignored.
            if (resolutions[i].width == Screen.currentResolution.width)
            {
                if (resolutions[i].height == Screen.currentResolution.height)
                {
                    currentResolutionIndex = i;
                }
            }
        }

        // Dropdown option i corresponds to resolutions[i], which SetResolution relies on when it
        // receives the dropdown value.
        resolutionDropdown.AddOptions(options);
        SetDropdownResolution(currentResolutionIndex);

    }

    #endregion

    #region Methods

    /// <summary>
    /// Vuelve al menu principal sin hacer nada más
    /// </summary>
    public void ReturnToMenu()
    {
        // Uses plain ChangeScene rather than SceneChanger.ReturnToMenu, so DontDestroyOnLoad
        // objects stay alive.
        SceneChanger.MyInstance.ChangeScene("Main Menu");
    }

    /// <summary>
    /// Shows and tints the button whose panel name equals buttonName, and hides and whitens every
    /// other one. With no match, every panel ends up hidden.
    /// </summary>
    public void OnClick(string buttonName)
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            if (buttons[i].component.name == buttonName)
            {
                buttons[i].component.ShowInstantly();

                buttons[i].GetComponent<Image>().color = pressedButtonColor;
            }

            else
            {
                buttons[i].component.HideInstantly();
                buttons[i].GetComponent<Image>().color = Color.white;
            }
        }
    }

    /// <summary>
    /// Estos metodos obtienen los valores actuales de los controles del menú
    /// </summary>
    #region GetSettingsValues
    public float GetMusicVolume()
    {
        return musicSlider.value;
    }

    public float GetEffectsVolume()
    {
        return effectsSlider.value;
    }

    public float GetVoiceVolume()
    {
        return voiceSlider.value;
    }

    public int GetQuality()
    {
        return qualityDropdown.value;
    }

    public bool GetFullScreen()
    {
        return fullscreenToggle.isOn;
    }

    public int GetResolutionIndex()
    {
        return resolutionDropdown.value;
    }

    public bool GetPostProcess()
    {
        return postProcessTogge.isOn;
    }
    #endregion

    #region SetSlidersDropdownsNonEffective
    public void SetMusicSliderVolume(float volume)
    {
        musicSlider.value = volume;
    }

    public void SetEffectsSliderVolume(float volume)
    {
        effectsSlider.value = volume;
    }

    public void SetVoiceSliderVolume(float volume)
    {
        voiceSlider.value = volume;
    }

    public void SetDropdownQuality(int qualityIndex)
    {
        qualityDropdown.value = qualityIndex;
    }

    public void SetToggleFullScreen(bool isFullScreen)
    {
        fullscreenToggle.isOn = isFullScreen;
    }

    public void SetDropdownResolution(int resolutionIndex)
    {
        resolutionDropdown.value = resolutionIndex;
        // RefreshShownValue updates the dropdown caption to the newly set index.
        resolutionDropdown.RefreshShownValue();
    }

    public void SetTogglePostprocess(bool isPostprocessActive)
    {
        postProcessTogge.isOn = isPostprocessActive;
    }
    #endregion

    /// <summary>
    /// Estos metodos setean los sliders, dropdowns y demas componentes del menú,
    /// pero efectuandolos en el juego en vez de el menú
    /// </summary>
    #region SetSlidersDropdowns

    #region SoundSetting
    public void SetMusicVolume(float volume)
    {
        SFXManager.MyInstance.SetMusicVolume(volume);
    }

    public void SetEffectsVolume(float volume)
    {
        SFXManager.MyInstance.SetEffectsVolume(volume);
    }

    public void SetVoiceVolume(float volume)
    {
        SFXManager.MyInstance.SetVoiceVolume(volume);
    }
    #endregion

    #region GameSettings
    public void SetQuality(int qualityIndex)
    {
        QualitySettings.SetQualityLevel(qualityIndex);
    }

    public void SetFullScreen(bool isFullscreen)
    {
        Screen.fullScreen = isFullscreen;
    }

    /// <summary>
    /// The index must lie within resolutions. The current fullscreen flag is kept.
    /// </summary>
    public void SetResolution(int resolutionIndex)
    {
        Resolution resolution = resolutions[resolutionIndex];
        Screen.SetResolution(resolution.width, resolution.height, Screen.fullScreen);
    }
    public void SetPostprocess(bool active)
    {
        LightningManager.MyInstance.SetPostprocess(active);
    }

    #endregion
    #endregion

    /// <summary>
    /// Estos metodos setean las opciones del juego en el menú y en el juego.
    /// Tambien aparece un metodo para las opciones por defecto del juego
    /// </summary>

    #region ApplySetting

    /// <summary>
    /// Aplica los sliders del menú en el juego
    /// </summary>
    public void SetSettings()
    {
        //Efectos en el juego
        SetMusicVolume(musicSlider.value);
        SetEffectsVolume(effectsSlider.value);
        SetVoiceVolume(voiceSlider.value);
        SetQuality(qualityDropdown.value);
        // Resolution is applied before fullscreen, so SetResolution uses the previous
        // Screen.fullScreen value and the toggle takes effect just after.
        SetResolution(resolutionDropdown.value);
        SetFullScreen(fullscreenToggle.isOn);
        SetPostprocess(postProcessTogge.isOn);

        // Saving happens only after every value has been applied.
        SaveSystem.SaveSettings();

    }
    #endregion

    #region DefaultSettings
    /// <summary>
    /// Aplica las opciones por defecto en el programa
    /// </summary>
    public void SetDefaultSettings()
    {
        //Setteo
        SetMusicSliderVolume(50f / 100);
        // 50f / 100 is 0.5, meaning half volume on sliders that range from 0 to 1.
        SetEffectsSliderVolume(50f / 100);
        SetVoiceSliderVolume(50f / 100);

        // Quality index 3 requires QualitySettings to define at least four levels.
        SetDropdownQuality(3);

        // Selects the last entry of Screen.resolutions. An empty list would pass -1.
        SetDropdownResolution(resolutions.Length - 1);

        SetToggleFullScreen(true);

        SetTogglePostprocess(false);
    }
    #endregion
    #endregion
}
