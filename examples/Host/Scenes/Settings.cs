// The "Settings" scene: the settings manager, its tabs ("Sonido", "Graficos") with their controls, and the
// Apply, Defaults and Back buttons.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Kit;

static partial class Scenes
{
    /// <summary>The display's resolutions, lowest first as Unity lists them; the menu applies saved settings
    /// by index into them, so every scene that can start the game sets them.</summary>
    static readonly Resolution[] DisplayResolutions =
    {
        new Resolution { width = 1280, height = 720 },
        new Resolution { width = 1600, height = 900 },
        new Resolution { width = 1920, height = 1080 },
    };

    static void Settings()
    {
        Screen.resolutions = DisplayResolutions;
        Obj("Main Camera", null, 0, 0, typeof(Camera)).tag = "MainCamera";
        Transform canvas = Ui("Canvas", null, typeof(Canvas)).transform;
        SettingsManager manager = Ui("SettingsManager", canvas, typeof(SettingsManager)).GetComponent<SettingsManager>();

        GameObject sound = Panel("Sonido", canvas, true);
        Slider music = Control<Slider>("Musica", sound);
        Slider effects = Control<Slider>("Efectos", sound);
        Slider voice = Control<Slider>("Voz", sound);
        GameObject graphics = Panel("Graficos", canvas, false);
        TMP_Dropdown quality = Control<TMP_Dropdown>("Calidad", graphics);
        TMP_Dropdown resolution = Control<TMP_Dropdown>("Resolucion", graphics);
        Toggle fullScreen = Control<Toggle>("Pantalla completa", graphics);
        Toggle postProcess = Control<Toggle>("Postprocesado", graphics);

        // The values as the scene file leaves them (what the game has before any settings are saved), set
        // before the handlers are bound; the resolutions' options are the manager's to fill.
        music.value = effects.value = voice.value = 1f;
        quality.AddOptions(new List<string> { "Muy bajo", "Bajo", "Medio", "Alto", "Muy alto", "Ultra" });
        quality.value = 3;
        fullScreen.isOn = postProcess.isOn = true;

        music.onValueChanged.AddListener(manager.SetMusicVolume);
        effects.onValueChanged.AddListener(manager.SetEffectsVolume);
        voice.onValueChanged.AddListener(manager.SetVoiceVolume);
        quality.onValueChanged.AddListener(manager.SetQuality);
        resolution.onValueChanged.AddListener(manager.SetResolution);
        fullScreen.onValueChanged.AddListener(manager.SetFullScreen);
        postProcess.onValueChanged.AddListener(manager.SetPostprocess);

        Set(manager, "buttons", new[] { Tab("Boton Sonido", canvas, sound, manager), Tab("Boton Graficos", canvas, graphics, manager) });
        Set(manager, "musicSlider", music);
        Set(manager, "effectsSlider", effects);
        Set(manager, "voiceSlider", voice);
        Set(manager, "qualityDropdown", quality);
        Set(manager, "resolutionDropdown", resolution);
        Set(manager, "fullscreenToggle", fullScreen);
        Set(manager, "postProcessTogge", postProcess);

        Button("Aplicar", canvas, manager.SetSettings);
        Button("Por defecto", canvas, manager.SetDefaultSettings);
        Button("Volver", canvas, manager.ReturnToMenu);
    }

    static T Control<T>(string name, GameObject tab) where T : Selectable =>
        Ui(name, tab.transform, typeof(T)).GetComponent<T>();

    /// <summary>A tab button: shows its tab (a Fadeable named as the tab) through SettingsManager.OnClick.</summary>
    static SettingsButton Tab(string name, Transform parent, GameObject tab, SettingsManager manager)
    {
        SettingsButton button = Button(name, parent, () => manager.OnClick(tab.name), typeof(SettingsButton)).GetComponent<SettingsButton>();
        button.component = tab.GetComponent<Fadeable>();
        return button;
    }
}
