/*
 * Each time this object is enabled, it applies the current save slot to the scene: the player, the
 * camera position, event flags and enemy state. Save writes the current slot back through
 * SaveManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoadScript : MonoBehaviour
{
    private void OnEnable()
    {
        this.Load();
    }

    public void Save()
    {
        SaveManager.MyInstance.Save(GameManager.MyInstance.GetCurrentSavePath());
    }

    public void Load()
    {
        SaveData saveData = SaveManager.MyInstance.Load(GameManager.MyInstance.GetCurrentSavePath());

        // The null-conditional checks skip every section when Load returns null, for example when
        // there is no file for the current path.
        if (saveData?.MyPlayerData != null)
        {
            LoadPlayer(saveData.MyPlayerData);
        }
        if (saveData?.MyEvents != null)
        {
            LoadEvents(saveData.MyEvents);
        }
        if (saveData?.MyEnemies != null)
        {
            LoadEnemies(saveData.MyEnemies);
        }
    }

    private void LoadPlayer(PlayerData pData)
    {
        Player.MyInstance.LoadPlayer(pData);
        SetCameraPosition(pData);
    }

    private void SetCameraPosition(PlayerData pData)
    {
        // A z of -10 keeps the camera in front of the 2D scene while centring it on the saved
        // player x and y.
        Vector3 pos = new Vector3(pData.MyPos_x, pData.MyPos_y, -10);
        Camera.main.transform.localPosition = pos;
    }
    private void LoadEvents(List<EventData> eventsData)
    {
        List<EventZone> events = GameData.MyInstance.events;
        foreach (EventData eData in eventsData)
        {
            // Each saved ID must match an event in GameData.events. List.Find returns null for an
            // unknown ID, and setting IsActivated on it then throws.
            events.Find(x => x.ID == eData.MyID).IsActivated = eData.IsAlreadyShown;
        }
    }

    private void LoadEnemies(List<EnemyData> enemiesData)
    {
        List<Enemy> enemies = GameData.MyInstance.enemies;
        foreach (EnemyData enemyData in enemiesData)
        {
            // Enemies are matched by profile name, so with duplicate names only the first match
            // receives the data.
            enemies.Find(x => x.MyProfile.myName == enemyData.MyName).LoadEnemy(enemyData);
        }
    }
}
