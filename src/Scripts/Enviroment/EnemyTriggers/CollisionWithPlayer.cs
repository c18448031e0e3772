/*
 * When this enemy collides with an object tagged "Player", both stop moving, the chase ends, the
 * enemy is retagged as in battle, and the battle pop-up opens with the player's and the enemy's
 * names.
 */
using UnityEngine;

public class CollisionWithPlayer : MonoBehaviour
{
    EnemyAI AI;

    private void Awake()
    {
        AI = GetComponent<EnemyAI>();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Player"))
        {
            StartBattle();
        }
    }

    void StartBattle()
    {
        AI.EndChase();
        PlayerController.MyInstance.StopMoving();
        GetComponent<EnemyAI>().StopMoving();
        this.tag = "EnemyInBattle";
        (PopUpSystem.MyInstance.GetPopUp("StartBattlePopUp") as BattlePopup).StartPopUp(Player.MyInstance.MyProfile.myName, GetComponent<Enemy>().MyProfile.myName);
    }
}
