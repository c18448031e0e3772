/*
 * Player-side battler. On Awake it takes child 0 as the halo and child 1 as the holder for
 * instantiated ability prefabs, then adds its inspector-listed abilities. LoadCompanion overwrites
 * health and overdrive from saved data and adds saved abilities not already present, looking up
 * their prefabs by name in GameData. Attack spends overdrive and deals attack times the ability
 * multiplier to a living Troop.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class Companion : Battleble
{
    [SerializeField] List<GameObject> InitialHabilites = new List<GameObject>();
    private GameObject partyUI;
    GameObject halo;
    ParticleSystem haloPS;
    List<UIHability> habilities = new List<UIHability>();
    GameObject habilitesHolder;


    public GameObject MyPartyUI { get => partyUI; set => partyUI = value; }
    public List<UIHability> MyHabilities { get => habilities; set => habilities = value; }

    private void Awake()
    {
        // Depends on child order: the halo must be the first child and the ability holder the
        // second.
        halo = transform.GetChild(0).gameObject;
        haloPS = halo.GetComponentInChildren<ParticleSystem>();
        habilitesHolder = transform.GetChild(1).gameObject;

        AddInitialHabilities();
    }

    public void SetHaloEnabled(bool haloEnabled)
    {
        halo.SetActive(haloEnabled);
        if (haloEnabled)
        {
            haloPS.Play();
        }
        else
        {
            if (haloPS.isPlaying)
            {
                haloPS.Stop();
            }
        }
    }

    public void Setup(Spot spot)
    {
        SetVisible(true);
        MySpot = spot;
        transform.position = MySpot.transform.position;
        name = profile.myName;
        SetHaloEnabled(false);
    }

    public override void UpdateBattleStatus()
    {
        GetComponent<HealthManager>().CheckForDead();
    }

    public override void SetVisible(bool isEnabled)
    {
        GetComponent<SpriteRenderer>().enabled = isEnabled;
        SetHaloEnabled(isEnabled);
    }

    public void AddHability(GameObject habilityPf)
    {
        var hab = GameTools.MyInstance.InstantiateObject(habilityPf, habilitesHolder.transform);
        habilities.Add(hab.GetComponent<UIHability>());
    }

    public void AddInitialHabilities()
    {
        foreach (var hab in InitialHabilites)
        {
            AddHability(hab);
        }
    }

    /// <summary>
    /// Scans the whole list and returns true if any ability's info name equals name; an empty list
    /// gives false.
    /// </summary>
    public bool HasHability(string name)
    {
        bool found = false;
        for (int i = 0; i < habilities.Count; i++)
        {
            if (habilities[i].info.MyName == name)
            {
                found = true;
            }
        }
        return found;
    }

    public void LoadCompanion(CompanionData companionData)
    {
        LoadStats(companionData);
        LoadHabilities(companionData);
    }


    private void LoadHabilities(CompanionData companionData)
    {
        foreach (var hab in companionData.MyHabilities)
        {
            // The name check stops abilities added in Awake or by earlier loads from being added
            // twice, and it also collapses names repeated within the saved list.
            if (!HasHability(hab.MyName))
            {
                // Takes the first prefab in GameData.totalHabilities whose UIHability name matches
                // the saved ability's name.
                GameObject habPf = System.Array.Find(GameData.MyInstance.totalHabilities,
                    x => x.GetComponent<UIHability>().info.MyName == hab.MyName);
                AddHability(habPf);
            }
        }
    }


    private void LoadStats(CompanionData companionData)
    {
        var healthManager = GetComponent<HealthManager>();
        var overdriveManager = GetComponent<OverdriveManager>();

        healthManager.MyCurrentHealth = companionData.MyHealth;
        overdriveManager.MyCurrentOverdrive = companionData.MyOverdrive;
    }
    public void Attack(Troop objective, UIHability hability)
    {
        HealthManager enemyHealth = objective.GetComponent<HealthManager>();
        // Damage is truncated to an int: attack 10 with multiplier 1.5 gives 15, and with 1.25
        // gives 12.
        int attackDamage = (int)(GetComponent<AttackManager>().MyAttack * hability.attackMultiplier);

        // Overdrive is spent and damage applied only if the target is alive; the popup shows
        // GetRealDamage's value, computed before Damage changes health.
        if (enemyHealth.IsAlive)
        {
            GetComponent<OverdriveManager>().ConsumeOverdrive(hability.overdriveCost);
            BattleManager.MyInstance.InstantiateDmgPopup(.8f, enemyHealth.GetRealDamage(attackDamage), objective.transform, 3f);
            enemyHealth.Damage(attackDamage);
        }
    }
}
