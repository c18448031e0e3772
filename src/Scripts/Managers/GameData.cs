/*
 * Scene-wide holder, found by FindObjectOfType and cached, for the companion and ability prefab
 * arrays and for the live lists of enemies and event zones.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameData : MonoBehaviour
{
    private static GameData instance;
    public static GameData MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<GameData>();
            }
            return instance;
        }
    }

    public GameObject[] totalCompanions;
    public GameObject[] totalHabilities;

    public List<Enemy> enemies;
    public List<EventZone> events;

    private void Awake()
    {
        // Awake starts both lists empty, which drops any entries added before it runs.
        enemies = new List<Enemy>();
        events = new List<EventZone>();
    }
}
