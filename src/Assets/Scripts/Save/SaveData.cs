/*
 * Serializable root of a save, holding the continue path, profile, player snapshot, events and
 * enemies.
 */
using System.Collections.Generic;

[System.Serializable]
public class SaveData
{
    public string MyContinuePath { get; set; }

    public ProfileData MyProfileData { get; set; }

    public PlayerData MyPlayerData { get; set; }
    public List<EventData> MyEvents { get; set; }
    public List<EnemyData> MyEnemies { get; set; }

    public SaveData()
    {
        // Records the save path active at construction. Events and enemies start empty, while
        // profile and player data stay null until they are set.
        this.MyContinuePath = GameManager.MyInstance.GetCurrentSavePath();
        this.MyEvents = new List<EventData>();
        this.MyEnemies = new List<EnemyData>();
    }
}
