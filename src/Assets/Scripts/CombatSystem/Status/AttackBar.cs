/*
 * Timer bar for a troop. While attacking, it counts down from the parent AttackManager's attack
 * rate and shrinks the bar to the fraction remaining. At zero it makes the troop attack a
 * companion chosen by BattleManager, then restarts the countdown.
 */
using UnityEngine;

public class AttackBar : Bar
{
    private float attackRate = 2f;
    private float attackCountdown;
    Troop MyTroop;
    bool attacking;


    public override void Awake()
    {
        base.Awake();
        bar = transform.Find("Bar");
    }

    private void Start()
    {
        // The rate replaces the field default of 2. For example, rate 5 gives one attack every 5
        // seconds, with the bar at scale 0.4 when 2 seconds remain.
        attackRate = GetComponentInParent<AttackManager>().attackRate;
        attackCountdown = attackRate;
    }

    public void Attack(Companion enemy)
    {
        if (enemy != null)
        {
            MyTroop.Attack(enemy, 1);
        }
    }

    public override void Update()
    {
        base.Update();

        if (attacking)
        {
            attackCountdown -= Time.deltaTime;
            bar.localScale = new Vector3(attackCountdown / attackRate, 1, 1);

            if (attackCountdown <= 0)
            {
                Attack(BattleManager.MyInstance.GetCompanionBasedOnPercentage());
                attackCountdown = attackRate;
            }
        }
    }

    public void Setup(Troop troop)
    {
        MyTroop = troop;
    }

    public void StartAttacking()
    {
        attacking = true;
    }

    public void StopAttacking()
    {
        attacking = false;
    }
}
