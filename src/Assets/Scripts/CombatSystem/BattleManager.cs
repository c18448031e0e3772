/*
 * Runs a battle scene. In Awake, party companions from Player and troops of the object tagged
 * EnemyInBattle are copied into two collections. In Start, they are placed on formation spots with
 * their UI, and the battle timer is started. Each frame, Tab cycles the selected companion, whose
 * stats and habilities fill the panels. Once either collection is empty, the timer and troop
 * attacks stop and an end popup is shown once. Confirming the popup queues World-scene actions for
 * the outcome and then changes scene, while death callbacks shrink the party that drives both the
 * win check and target picking.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class BattleManager : MonoBehaviour
{
    /// <summary>
    /// True as soon as either side has no members left; if both are empty, Update reports a loss
    /// because it tests the player side.
    /// </summary>
    public bool someoneWon => playerCompanions.Count == 0 || enemyTroops.Count == 0;

    /// <summary>
    /// Party in the order of Player.battleables, with index 0 as the player. The element returned
    /// by Peek is treated as the selected companion.
    /// </summary>
    CircularArray<GameObject> playerCompanions = new CircularArray<GameObject>();
    List<GameObject> enemyTroops = new List<GameObject>();

    [SerializeField] StatsPanel statsPanel;
    [SerializeField] GameObject partyMembersContainer;
    [SerializeField] GameObject partyUIPf;
    /// <summary>
    /// Keeps the end popup from being requested again on later frames, since someoneWon stays true.
    /// </summary>
    bool popUpShown = false;
    [SerializeField] BattleTimer battleTimer;
    [SerializeField] GameObject damagePopupPf;
    [SerializeField] HabilitiesHolder habilitiesHolder;

    Enemy enemy;

    /// <summary>
    /// Fills both collections before any Start runs. It needs an active object tagged EnemyInBattle
    /// that has an Enemy component.
    /// </summary>
    private void Awake()
    {
        //Get curret party and set the enemy troop in battle
        foreach (GameObject p in Player.MyInstance.battleables)
        {
            playerCompanions.Add(p);
        }

        enemy = GameObject.FindWithTag("EnemyInBattle").GetComponent<Enemy>();

        foreach (GameObject t in enemy.battleables)
        {
            enemyTroops.Add(t);
        }
    }

    private void Start()
    {
        StartBattle();
    }

    /// <summary>
    /// Order matters: EnableCompanions creates each MyPartyUI that SetPlayerPartyUI and the death
    /// callbacks use. The first companion's panels are shown because it starts selected.
    /// </summary>
    private void StartBattle()
    {
        EnableCompanions();
        SetPlayerPartyUI();
        UpdateStatsUI(playerCompanions.First());
        UpdateHabilitiesUI(playerCompanions.First().GetComponent<Companion>());

        EnableTroops();
        UpdateCharactersStatus();
        battleTimer.StartTimer();
    }

    private void Update()
    {
        // The IsEmpty guard stops Tab from cycling an empty party after every companion has died.
        if (Input.GetKeyDown(KeyCode.Tab) && !playerCompanions.IsEmpty)
        {
            SelectNextCompanion();
        }

        if (someoneWon && !popUpShown)
        {
            StopBattle();
            var popup = PopUpSystem.MyInstance.GetPopUp("EndBattlePopUp") as EventPopup;
            popUpShown = true;
            // The text is a loss message when the party is empty and a win message otherwise;
            // FinishBattle runs from the popup's callback.
            popup.StartPopUp((playerCompanions.Count == 0) ? "¡Has perdido!" : "¡Has ganado!", () =>
            {
                FinishBattle();
            });
        }
    }

    private void StopBattle()
    {
        battleTimer.StopTimer();
        for (int t = 0; t < enemyTroops.Count; t++)
        {
            enemyTroops[t].GetComponent<Troop>().StopAttacking();
        }
    }

    /// <summary>
    /// Handlers are added to onWorldStarted before ChangeScene, so they are registered when the
    /// World scene raises it. A win marks the enemy defeated and either plays its defeated
    /// dialogue, unlocks its zone and hides it, or lets the player move on at once. A loss queues
    /// the death popup fade.
    /// </summary>
    private void FinishBattle()
    {
        if (enemyTroops.Count == 0)
        {
            enemy.IsDefeated = true;
            if(enemy.MyDefeatedDialogue != null)
            {
                SceneChanger sceneChanger = SceneChanger.MyInstance;
                sceneChanger.onWorldStarted += delegate () {
                DialogueManager.MyInstance.StartDialogue(enemy.MyDefeatedDialogue);
                enemy.MyUnlockedZone.Unlock();
                enemy.gameObject.SetActive(false);
            }; 
            }
            else
            {
                PlayerController.MyInstance.ContinueMoving();
            }
           
        }
        else
        {
            SceneChanger sceneChanger = SceneChanger.MyInstance;
            sceneChanger.onWorldStarted += delegate () {
                (PopUpSystem.MyInstance.GetPopUp("PlayerDeathPopup") as DeathPopup).FadeOnce(null);
            };
        }
        SceneChanger.MyInstance.ChangeScene("World");
    }

    /// <summary>
    /// Turns off the selector and halo of the current companion, advances the circular array, then
    /// turns them on for the new current one and refreshes both panels.
    /// </summary>
    private void SelectNextCompanion()
    {
        playerCompanions.Peek().GetComponent<Companion>().MyPartyUI.GetComponent<PartyUI>().SetEnable(false);
        playerCompanions.Peek().GetComponent<Companion>().SetHaloEnabled(false);
        playerCompanions.Next();
        playerCompanions.Peek().GetComponent<Companion>().MyPartyUI.GetComponent<PartyUI>().SetEnable(true);
        playerCompanions.Peek().GetComponent<Companion>().SetHaloEnabled(true);

        UpdateStatsUI(playerCompanions.Peek());
        UpdateHabilitiesUI(playerCompanions.Peek().GetComponent<Companion>());
    }

    private void EnableCompanions()
    {
        //Instantiate companions, set them into player formation positions and also add their PartyUI instance to battlemanager list
        for (int i = 0; i < playerCompanions.Count; i++)
        {
            Companion companion = playerCompanions[i].GetComponent<Companion>();
            Formation playerFormation = FormationManager.MyInstance.GetPlayerFormation();
            // When a companion dies and it is the selected one (compared by profile name), the
            // selection moves on first, so Peek no longer points at it when it is removed.
            companion.GetComponent<HealthManager>().SetOnDeathAction(() => {
                if (playerCompanions.Peek().GetComponent<Companion>().profile.myName == companion.profile.myName)
                {
                    SelectNextCompanion();
                }
                    playerCompanions.Remove(companion.gameObject);
            });
            // Index i also picks formation spot i, so the formation needs at least as many spots
            // as there are companions.
            companion.MyPartyUI = GameTools.MyInstance.InstantiateObject(partyUIPf, partyMembersContainer.transform);
            companion.Setup(playerFormation.spots[i]);

            //Player is always in the first position (the first array element is the playerCOmpanions array).
            if (i == 0)
            {
                companion.SetHaloEnabled(true);
            }
        }

    }

    private void UpdateCharactersStatus()
    {
        for (int i = 0; i < playerCompanions.Count; i++)
        {
            playerCompanions[i].GetComponent<Companion>().UpdateBattleStatus();
        }

        foreach (var troop in enemyTroops)
        {
            troop.GetComponent<Troop>().UpdateBattleStatus();
        }
    }

    private void EnableTroops()
    {
        //Instantiate troops and set them in the enemy formation positions 
        for (int i = 0; i < enemyTroops.Count; i++)
        {
            // Each troop receives the shared enemyTroops list itself, not a copy, together with
            // its own index.
            enemyTroops[i].GetComponent<Troop>().Enable(enemyTroops, i);
        }
    }

    private void SetPlayerPartyUI()
    {
        for (int i = 0; i < playerCompanions.Count; i++)
        {
            UpdatePartyUI(playerCompanions[i], i == 0);
            foreach (var hab in playerCompanions[i].GetComponent<Companion>().MyHabilities)
            {
                // Each hability's ReturnToOwner is subscribed to onSceneChanged, so it is called
                // on the next scene change.
                SceneChanger.MyInstance.onSceneChanged += hab.ReturnToOwner;
            }
        }
    }

    private void UpdatePartyUI(GameObject comp, bool selectorEnabled)
    {
        Companion companion = comp.GetComponent<Companion>();
        HealthManager healthManager = companion.GetComponent<HealthManager>();
        OverdriveManager overdriveManager = companion.GetComponent<OverdriveManager>();
        companion.MyPartyUI.GetComponent<PartyUI>().SetComponents(companion.name, companion.profile.battlePortrait, selectorEnabled, healthManager, overdriveManager);
    }

    private void UpdateHabilitiesUI(Companion companion)
    {
        habilitiesHolder.ClearHabilities();
        habilitiesHolder.SetHabilities(companion.MyHabilities);
    }

    private void UpdateStatsUI(GameObject comp)
    {
        //Companion
        Companion companion = comp.GetComponent<Companion>();
        //Stats
        AttackManager attackManager = companion.GetComponent<AttackManager>();
        DefenseManager defenseManager = companion.GetComponent<DefenseManager>();
        StaminaManager staminaManager = companion.GetComponent<StaminaManager>();
        AgiltyManager agilityManager = companion.GetComponent<AgiltyManager>();
        // Reads the current values, which each stat component sets from its start value in Awake.
        statsPanel.UpdateComponents(companion.profile.battlePortrait, attackManager.MyAttack, defenseManager.MyDefense, staminaManager.MyStamina, agilityManager.MyAgility);
    }

    public void InstantiateDmgPopup(float duration, int damage, Transform transform, float fontSize)
    {
        var dmgObj = GameTools.MyInstance.InstantiateObject(damagePopupPf, Vector2.zero, transform).GetComponent<DamagePopup>();
        dmgObj.StartPopUp(duration, damage, fontSize);
    }

    /// <summary>
    /// Walks the party in order and rolls Random.Range(0, 100), giving 0 to 99. A companion is hit
    /// when the roll is at or below its spot's MyHitPercent, so a 30 percent spot hits on 31 of 100
    /// rolls. Earlier companions get the first chance in each pass, and passes repeat until one
    /// hits.
    /// </summary>
    public Companion GetCompanionBasedOnPercentage()
    {
        bool hit = false;
        int indexToHit = 0;
        if (!playerCompanions.IsEmpty)
        {
            while (!hit)
            {
                for (int i = 0; i < playerCompanions.Count && !hit; i++)
                {
                    int randomHit = Random.Range(0, 100);
                    if (randomHit <= playerCompanions[i].GetComponent<Companion>().MySpot.MyHitPercent)
                    {
                        hit = true;
                        indexToHit = i;
                    }
                }
            }
            return playerCompanions[indexToHit].GetComponent<Companion>();
        }
        return null;
    }

    private static BattleManager instance;
    /// <summary>
    /// Finds the scene's BattleManager on first use and caches it; Unity's null check on a
    /// destroyed object makes it search again.
    /// </summary>
    public static BattleManager MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<BattleManager>();
            }
            return instance;
        }
    }

}
