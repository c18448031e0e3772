/*
 * Snapshot of the player, built entirely in the constructor from live scene objects, so
 * Player.MyInstance and PlayerController.MyInstance must both exist when it is created. It holds
 * one CompanionData per party member plus the controller's position and last movement vector.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PlayerData
{
    private float pos_x;
    private float pos_y;
    private float pos_z;
    public List<CompanionData> MyCompanions;

    public float MyPos_x { get => pos_x; set => pos_x = value; }
    public float MyPos_y { get => pos_y; set => pos_y = value; }
    public float MyPos_z { get => pos_z; set => pos_z = value; }
    public float MyDir_x { get; set; }
    public float MyDir_y { get; set; }


    public PlayerData()
    {
        this.MyCompanions = new List<CompanionData>();
        // MyCompanions keeps the order of battleables. Each entry takes the name, current health,
        // current overdrive and abilities from that object's components.
        foreach (GameObject companionObj in Player.MyInstance.battleables)
        {
            Companion companion = companionObj.GetComponent<Companion>();
            HealthManager healthManager = companionObj.GetComponent<HealthManager>();
            OverdriveManager overdriveManager = companionObj.GetComponent<OverdriveManager>();
            this.MyCompanions.Add(new CompanionData(companion.profile.myName, healthManager.MyCurrentHealth, overdriveManager.MyCurrentOverdrive, companion.MyHabilities));
        }

        Vector3 pos = PlayerController.MyInstance.gameObject.transform.position;
        // The facing is saved as the last movement vector's two components, which
        // Player.LoadPlayer hands back to PlayerController.LoadPosAndDir.
        Vector2 lastMovement = PlayerController.MyInstance.MyLastMovement;
        pos_x = pos.x;
        pos_y = pos.y;
        pos_z = pos.z;
        this.MyDir_x = lastMovement.x;
        this.MyDir_y = lastMovement.y;
    }
}
