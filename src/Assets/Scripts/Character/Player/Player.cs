/*
 * Keeps the player's party as companion objects in the battleables list and rebuilds it from saved
 * data. AddCompanion spawns a companion under container at the player's local position, hidden,
 * and appends it. LoadPlayer restores position and facing, then matches each saved companion to a
 * prefab, a party member and its data by profile name.
 */
using UnityEngine;

public class Player : Character
{
    /// <summary>
    /// Filled lazily by MyInstance. Unity's == null check also treats a destroyed player as null,
    /// so a later access searches the scene again.
    /// </summary>
    private static Player instance;

    public static Player MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<Player>();
            }
            return instance;
        }
    }

    public void AddCompanion(GameObject companion)
    {
        GameObject companionObj = GameTools.MyInstance.InstantiateObject(companion, transform.localPosition, container.transform);
        // Spawned companions start hidden.
        companionObj.GetComponent<Companion>().SetVisible(false);
        this.battleables.Add(companionObj);
    }

    public void LoadPlayer(PlayerData playerData)
    {
        PlayerController.MyInstance.LoadPosAndDir(playerData);
        LoadCompanions(playerData);
    }

    private void LoadCompanions(PlayerData playerData)
    {
        foreach (CompanionData companionData in playerData.MyCompanions)
        {
            // Finds the prefab in GameData.totalCompanions whose profile name equals the saved
            // name.
            GameObject companion = System.Array.Find(GameData.MyInstance.totalCompanions, x => x.GetComponent<Companion>().profile.myName == companionData.MyName);
            // A companion already in the party is not added twice, but its saved state is loaded
            // either way.
            if(!HasCompanion(companionData.MyName))
            {
                AddCompanion(companion);
            }
            GetCompanion(companionData.MyName).LoadCompanion(companionData);
        }
    }

    public override void AddBattleables()
    {
        foreach (GameObject companion in this.InitialBattleablesPf)
        {
            AddCompanion(companion);
        }
    }

    public bool HasCompanion(string name)
    {
        bool hasCompanion = false;
        // Checks every entry without stopping at the first match, so the result is true if any
        // name matches and false for an empty party.
        for (int i = 0; i < this.battleables.Count; i++)
        {
            if (this.battleables[i].GetComponent<Companion>().profile.myName == name)
            {
                hasCompanion = true;
            }
        }
        return hasCompanion;
    }

    public Companion GetCompanion(string name)
    {
        // Expects the name to be present, which LoadCompanions ensures by adding the companion
        // first.
        return battleables.Find(x => x.GetComponent<Companion>().profile.myName == name).GetComponent<Companion>();
    }
}
