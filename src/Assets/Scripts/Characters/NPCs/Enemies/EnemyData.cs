/*
 * Snapshots an enemy for saving: its name, its defeated flag and, for each troop GameObject, a
 * TroopData that pairs the Troop ID with its HealthManager's current health.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

[System.Serializable]
public class EnemyData
{
    public string MyName { get; set; }
    public bool IsDefeated { get; set; }

    public List<TroopData> MyTroops;

    public EnemyData(string name, bool defeated, List<UnityEngine.GameObject> troops)
    {
        MyTroops = new List<TroopData>();

        this.MyName = name;
        this.IsDefeated = defeated;

        foreach (UnityEngine.GameObject troop in troops)
        {
            HealthManager healthManager = troop.GetComponent<HealthManager>();

            // Each troop object needs both a Troop and a HealthManager component.
            MyTroops.Add(new TroopData(troop.GetComponent<Troop>().ID, healthManager.MyCurrentHealth));
        }
    }
}
