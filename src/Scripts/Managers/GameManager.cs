/*
 * Cached scene singleton that holds the current save file path and builds profile file paths.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    private static GameManager instance;
    public static GameManager MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GameManager>();
            }
            return instance;
        }
    }

    public string currentSavePath;

    public bool menuStarted = true;

    public void SetCurrentSavePath(string path)
    {
        this.currentSavePath = path;
    }

    public string FormatPathID(string id)
    {
        // For id "2" this gives persistentDataPath + "/profile2.mau". The id is inserted exactly
        // as given.
        return Application.persistentDataPath + "/profile" + id + ".mau";
    }

    public string GetCurrentSavePath()
    {
        return currentSavePath;
    }
}
