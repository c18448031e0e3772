/*
 * Enemy-side battler. Once placed by Enable, it builds a health bar and an attack bar as children
 * and starts the attack bar's timed attacks. Enable also registers a death action that destroys
 * both bars and removes the troop from the list passed in. Attack mirrors Companion.Attack without
 * overdrive and uses a multiplier given by the caller.
 */
using System.Collections.Generic;
using UnityEngine;

public class Troop : Battleble
{
    [Header("Health bar setup")]
    [SerializeField] GameObject healthBarPf;
    private GameObject healthBarObj;
    public GameObject MyHealthBar => healthBarObj;
    private HealthBar healthBar;
    [SerializeField] Vector2 HealthBarOffset;

    [Header("Attack bar setup")]
    [SerializeField] GameObject attackBarPf;
    private GameObject attackBarObj;
    public GameObject MyAttackBar => attackBarObj;
    private AttackBar attackBar;
    [SerializeField] Vector2 attackBarOffset;

    int iD;

    public int ID { get => iD; set => iD = value; }

    public override void SetVisible(bool isEnabled)
    {
        GetComponent<SpriteRenderer>().enabled = isEnabled;
    }

    public void Setup(bool isEnabled, Spot spot, string objectName)
    {
        SetVisible(isEnabled);
        MySpot = spot;
        transform.position = MySpot.transform.position;
        name = objectName;
        InitHealthBar();
        InitAttackBar();
    }

    public void Enable(List<GameObject> enemyTroops, int i)
    {
        // The callback captures enemyTroops, so dying removes this troop's GameObject from that
        // same list.
        GetComponent<HealthManager>().SetOnDeathAction(() => {
            DestroyBars();
            enemyTroops.Remove(gameObject);
        });
        // The spot index i comes from the caller. Setup must run before StartAttacking, because
        // Setup creates the attack bar that StartAttacking uses.
        Setup(true, FormationManager.MyInstance.GetEnemyFormation().spots[i], profile.myName);
        StartAttacking();
    }

    public override void UpdateBattleStatus()
    {
        // Sets the health bar scale directly, in addition to the updates driven by
        // onHealthChanged.
        healthBar.UpdateHealthShowed();
        GetComponent<HealthManager>().CheckForDead();
    }

    private void InitHealthBar()
    {
        healthBarObj = GameTools.MyInstance.InstantiateObject(healthBarPf,new Vector3(HealthBarOffset.x, HealthBarOffset.y, 0),transform);
        // Setting localPosition pins the bar at HealthBarOffset relative to the troop.
        healthBarObj.transform.localPosition = new Vector3(HealthBarOffset.x, HealthBarOffset.y, 0);
        healthBarObj.name = "Health bar";
        healthBar = healthBarObj.GetComponent<HealthBar>();
        healthBar.Setup(GetComponent<HealthManager>());
    }

    private void InitAttackBar()
    {
        attackBarObj = GameTools.MyInstance.InstantiateObject(attackBarPf, new Vector3(attackBarOffset.x, attackBarOffset.y, 0), transform);
        attackBarObj.transform.localPosition = new Vector3(attackBarOffset.x, attackBarOffset.y, 0);
        attackBarObj.name = "attack bar";
        attackBar = attackBarObj.GetComponent<AttackBar>();
        attackBar.Setup(this);
    }

    public void DestroyBars()
    {
        Destroy(MyHealthBar);
        Destroy(MyAttackBar);
    }

    public void StartAttacking()
    {
        MyAttackBar.GetComponent<AttackBar>().StartAttacking();
    }

    public void StopAttacking()
    {
        MyAttackBar.GetComponent<AttackBar>().StopAttacking();
    }
    public void LoadTroop(TroopData troopData)
    {
        LoadStats(troopData);
    }
    private void LoadStats(TroopData troopData)
    {
        var healthManager = GetComponent<HealthManager>();
        // Only health is restored from saved data; attack keeps the value AttackManager set in
        // Awake.
        healthManager.MyCurrentHealth = troopData.MyHP;
    }
    public void Attack(Companion objective, float attackMultiplier)
    {
        HealthManager objectiveHealth = objective.GetComponent<HealthManager>();
        if (objectiveHealth.IsAlive)
        {
            // Damage is computed only for a living target and is truncated: attack 10 at
            // multiplier 1 gives 10.
            int attackDamage = (int)(GetComponent<AttackManager>().MyAttack * attackMultiplier);
            BattleManager.MyInstance.InstantiateDmgPopup(.8f, objectiveHealth.GetRealDamage(attackDamage), objective.transform, 3f);
            objectiveHealth.Damage(attackDamage);
        }
    }
}
