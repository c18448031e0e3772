/*
 * A world enemy that adds itself to GameData's enemy list in Awake and removes itself when
 * destroyed. Its troops are spawned from prefabs, and each troop's ID equals its prefab index.
 * LoadEnemy restores saved troop state by matching each TroopData ID to one of those troops, and
 * then sets the defeated flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Enemy : Character
{
    private bool isDefeated;

    [SerializeField] private DialogueBase defeatedDialogue;
    [SerializeField] private WallZone unlockedZone;

    public bool IsDefeated { get => isDefeated; set => isDefeated = value; }
    public DialogueBase MyDefeatedDialogue { get => defeatedDialogue; set => defeatedDialogue = value; }
    public WallZone MyUnlockedZone { get => unlockedZone; set => unlockedZone = value; }

    public override void Awake()
    {
        if (!GameData.MyInstance.enemies.Contains(this))
        {
            GameData.MyInstance.enemies.Add(this);
        }

        base.Awake();
    }

    private void OnDestroy()
    {
        if(GameData.MyInstance != null)
        {
            GameData.MyInstance.enemies.Remove(this);
        }
    }

    private void Start()
    {
        // Start hides a defeated enemy, so LoadEnemy must run before Start for a loaded defeated
        // flag to take effect here.
        if(IsDefeated)
        {
            this.gameObject.SetActive(false);
        }
    }

    public override void AddBattleables()
    {
        for (int i = 0; i < InitialBattleablesPf.Count; i++)
        {
            GameObject battleable = GameTools.MyInstance.InstantiateObject(InitialBattleablesPf[i], transform.localPosition, container.transform);

            battleable.GetComponent<Troop>().SetVisible(false);
            // The ID is the prefab index, so the third prefab gets 2, and GetTroop later matches
            // on this value.
            battleable.GetComponent<Troop>().ID = i;


            battleables.Add(battleable);
        }
    }

    public void LoadEnemy(EnemyData enemyData)
    {
        LoadTroops(enemyData);
        this.isDefeated = enemyData.IsDefeated;
    }
    private void LoadTroops(EnemyData enemyData)
    {
        foreach (TroopData troopData in enemyData.MyTroops)
        {
            GetTroop(troopData.MyID).LoadTroop(troopData);
        }
    }

    public Troop GetTroop(int troopID)
    {
        return battleables.Find(x => x.GetComponent<Troop>().ID == troopID).GetComponent<Troop>();
    }
}
