/*
 * Reads and writes game files under Application.persistentDataPath with BinaryFormatter. These are
 * per-slot SaveData, a continue.mau file holding the last active save path, and settings.mau. Load
 * and GetContinuePath return null on any failure. The save methods delete the target file when an
 * exception is thrown. Save reads the slot's existing difficulty before rebuilding the whole
 * SaveData from current game objects, while ProfileSave writes only the profile part for a new
 * slot.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine.SceneManagement;

public class SaveManager : MonoBehaviour
{
    private static SaveManager instance;
    /// <summary>
    /// Slot ids checked by IsAnyGameSaved. Each one maps to persistentDataPath/id.mau.
    /// </summary>
    [SerializeField] private string[] ids = null;
    public static SaveManager MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<SaveManager>();
            }
            return instance;
        }
    }

    public void ProfileSave(string path, string difficulty)
    {
        try
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            FileStream fileStream = File.Open(path, FileMode.OpenOrCreate);

            SaveData data = new SaveData();
            // This stores GameManager's current save path, not the path argument, as the slot to
            // continue from.
            SaveContinuePath();
            SaveProfile(data, difficulty);
            binaryFormatter.Serialize(fileStream, data);

            fileStream.Close();
        }catch(Exception)
        {
            SaveSystem.DeletePath(path);
        }
    }

    public void Save(string path)
    {
        // The difficulty is read before the file is reopened for writing, so a rewrite keeps it.
        // With no readable file it is null.
        string difficulty = Load(path)?.MyProfileData.MyDifficulty;
        try
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            FileStream fileStream = File.Open(path, FileMode.OpenOrCreate);

            SaveData data = new SaveData();
            // Profile, player, events and enemies are gathered into one fresh SaveData, so nothing
            // from the old file is merged except the difficulty read above.
            SaveContinuePath();
            SaveProfile(data, difficulty);
            SavePlayer(data);
            SaveEvents(data);
            SaveEnemies(data);
            binaryFormatter.Serialize(fileStream, data);

            fileStream.Close();
        }
        catch (Exception)
        {
            SaveSystem.DeletePath(path);
        }
    }

    public SaveData Load(string path)
    {
        try
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            using FileStream fileStream = File.Open(path, FileMode.Open);

            SaveData data = (SaveData)binaryFormatter.Deserialize(fileStream);
            fileStream.Close();
            return data;
        }
        catch (Exception)
        {
            // A missing file, a corrupt stream or a wrong type all end here as null, which callers
            // treat as an empty slot.
            return null;
        }
    }

    public void SaveContinuePath()
    {
        try
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            FileStream fileStream = File.Open(Application.persistentDataPath + "/continue.mau", FileMode.OpenOrCreate);

            string path = GameManager.MyInstance.GetCurrentSavePath();
            binaryFormatter.Serialize(fileStream, path);

            fileStream.Close();
        }
        catch (Exception)
        {
            SaveSystem.DeletePath(Application.persistentDataPath + "/continue.mau");
        }
    }

    public string GetContinuePath()
    {
        try
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            using FileStream fileStream = File.Open(Application.persistentDataPath + "/continue.mau", FileMode.Open);

            string continuePath = (string)binaryFormatter.Deserialize(fileStream);
            fileStream.Close();
            return continuePath;
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Player state is captured only by constructing PlayerData. Nothing is copied from the player
    /// here.
    /// </summary>
    private void SavePlayer(SaveData data)
    {
        data.MyPlayerData = new PlayerData();
    }

    private void SaveProfile(SaveData data, string difficulty)
    {
        data.MyProfileData = new ProfileData();
        data.MyProfileData.SetDifficulty(difficulty);
    }

    private void SaveEvents(SaveData data)
    {
        foreach (EventZone eventZone in GameData.MyInstance.events)
        {
            // The ID and activation flag are what LoadScript.LoadEvents matches and restores by
            // ID.
            data.MyEvents.Add(new EventData(eventZone.ID, eventZone.IsActivated));
        }
    }

    private void SaveEnemies(SaveData data)
    {
        foreach (Enemy enemy in GameData.MyInstance.enemies)
        {
            // The enemy name is the key LoadScript.LoadEnemies uses to find the enemy again.
            data.MyEnemies.Add(new EnemyData(enemy.MyProfile.myName, enemy.IsDefeated, enemy.battleables));
        }
    }

    public void SaveSettings()
    {
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        // Unlike the other save methods, this has no try/catch, so write errors reach the caller.
        FileStream fileStream = new FileStream(Application.persistentDataPath + "/settings.mau", FileMode.OpenOrCreate);
        SettingsData data = new SettingsData();
        binaryFormatter.Serialize(fileStream, data);
        fileStream.Close();
    }

    public void LoadSettings()
    {
        SettingsData settingsData = SaveSystem.LoadSettings();
        // The settings controls are only updated when the active scene is named "Settings". The
        // audio, quality, resolution and post-process values below are applied in every scene.
        if (SceneManager.GetActiveScene().name == "Settings")
        {
            SettingsManager.MyInstance.SetMusicSliderVolume(settingsData.MyMusicVolume);
            SettingsManager.MyInstance.SetEffectsSliderVolume(settingsData.MyEffectsVolume);
            SettingsManager.MyInstance.SetVoiceSliderVolume(settingsData.MyVoiceVolume);
            SettingsManager.MyInstance.SetDropdownQuality(settingsData.MyQualityIndex);
            SettingsManager.MyInstance.SetToggleFullScreen(settingsData.IsFullScreen);
            SettingsManager.MyInstance.SetDropdownResolution(settingsData.MyResolutionIndex);
            SettingsManager.MyInstance.SetTogglePostprocess(settingsData.ispostProcessActive);
        }
        Screen.fullScreen = settingsData.IsFullScreen;
        SFXManager.MyInstance.SetMusicVolume(settingsData.MyMusicVolume);
        SFXManager.MyInstance.SetEffectsVolume(settingsData.MyEffectsVolume);
        SFXManager.MyInstance.SetVoiceVolume(settingsData.MyVoiceVolume);
        QualitySettings.SetQualityLevel(settingsData.MyQualityIndex);
        // The saved index is clamped to the resolutions on this display. With 5 resolutions, a
        // saved 7 becomes Min(7, 4) = 4, the last entry.
        int resolutionIndex = Math.Min(settingsData.MyResolutionIndex, Screen.resolutions.Length - 1);
        Screen.SetResolution(Screen.resolutions[resolutionIndex].width, Screen.resolutions[resolutionIndex].height, settingsData.IsFullScreen);
        LightningManager.MyInstance.SetPostprocess(settingsData.ispostProcessActive);
    }

    public int GetResolutionIndex()
    {
        // The settings are read from disk on each call rather than cached.
        return SaveSystem.LoadSettings().MyResolutionIndex;
    }

    public bool IsAnyGameSaved()
    {
        bool anyGameSaved = false;
        // True if at least one configured slot file exists. The loop checks every id without
        // stopping early, which gives the same result.
        foreach(string id in this.ids)
        {
            if (SaveSystem.PathExists(Application.persistentDataPath + "/" + id + ".mau"))
            {
                anyGameSaved = true;
            }
        }
        return anyGameSaved;
    }
}
