// The "World" and "Restroom" scenes: the player and its companions, the camera, an enemy with its troops,
// a dialogue zone, a description zone, a wall, a door, teleporters, pop-ups, the pause menu and the
// utilities bar. What the game keeps across scenes carries its own DontDestroyOnLoad component.
using System;
using System.Collections.Generic;
using Pathfinding;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Kit;

static partial class Scenes
{
    /// <summary>
    /// Each call builds a new asset. "Nora" is built twice, once with no voice for the companion
    /// and once with a voice for the dialogue, so these are two separate profiles.
    /// </summary>
    static CharacterProfile Profile(string name, bool voice) => Asset<CharacterProfile>(name, p =>
    {
        p.myName = name;
        p.portrait = new Sprite(name + " portrait");
        p.battlePortrait = new Sprite(name + " battle portrait");
        p.myVoice = voice ? new AudioClip(name + " voice") : null;
    });

    /// <summary>
    /// One Info is made per (speaker, text) pair, kept in the order given.
    /// </summary>
    static DialogueBase Dialogue(string name, params (CharacterProfile who, string text)[] lines) => Asset<DialogueBase>(name, d =>
        d.dialogueInfo = Array.ConvertAll(lines, l => new DialogueBase.Info { character = l.who, myText = l.text }));

    /// <summary>
    /// The name goes into MyName, and each text becomes one Info in order.
    /// </summary>
    static WorldObject Thing(string name, params string[] texts) => Asset<WorldObject>(name, o =>
    {
        o.MyName = name;
        o.objectInfo = Array.ConvertAll(texts, t => new WorldObject.Info { myText = t });
    });

    /// <summary>The stats that a companion or a troop fights with; defence awakes before health, which reads it.</summary>
    static void Stats(GameObject go, int health, int attack, int defense, int stamina, int agility)
    {
        Set(go.AddComponent<DefenseManager>(), "startDefense", defense);
        Set(go.AddComponent<HealthManager>(), "startBaseHealth", health);
        Set(go.AddComponent<StaminaManager>(), "startStamina", stamina);
        Set(go.AddComponent<AttackManager>(), "startAttack", attack);
        Set(go.AddComponent<AgiltyManager>(), "startAgility", agility);
    }

    /// <summary>
    /// Image, Button, UIHability and the attack component all sit on the prefab's root. The
    /// hability's info uses its name as its description too.
    /// </summary>
    static GameObject Hability<TAttack>(string name, float cooldown, int overdriveCost, float multiplier) where TAttack : Attack =>
        Engine.Prefab(name, root =>
        {
            root.AddComponent<Image>().sprite = new Sprite(name);
            root.AddComponent<Button>();
            UIHability hability = root.AddComponent<UIHability>();
            hability.info = Asset<HabilityInfo>(name, i => { i.MyName = name; i.MyDescription = name; });
            hability.cooldown = cooldown;
            hability.overdriveCost = overdriveCost;
            hability.attackMultiplier = multiplier;
            Set(hability, "attack", root.AddComponent<TAttack>());
            GameObject cover = Ui("Cover", root.transform, typeof(HabilityCover));
            // The cover is created with its group set hidden, and holds the timer text.
            Group(cover, false);
            Tmp("Timer text", cover.transform);
        });

    /// <summary>
    /// Every companion fights with stamina 20 and agility 10; only health, attack, defence and
    /// habilities differ.
    /// </summary>
    static GameObject CompanionPrefab(string name, int health, int attack, int defense, params GameObject[] habilities) =>
        Engine.Prefab(name, root =>
        {
            root.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
            Stats(root, health, attack, defense, 20, 10);
            // Set returns its target, so both overdrive fields are set on the same manager: a
            // maximum of 100 and a recovery rate of 30.
            Set(Set(root.AddComponent<OverdriveManager>(), "maxOverdrive", 100), "overdriveRecoveryRate", 30f);
            Companion companion = root.AddComponent<Companion>();
            companion.profile = Profile(name, false);
            Set(companion, "InitialHabilites", new List<GameObject>(habilities));
            // The particle system sits two levels down, under Halo.
            Obj("Particles", Obj("Halo", root.transform).transform, typeof(ParticleSystem));
            Obj("Habilities", root.transform);
        });

    static GameObject StatusBar<TBar>(string name, Color colour) where TBar : Bar => Engine.Prefab(name, root =>
    {
        // Both fields go on the same bar component: flashing below 30 percent health and a
        // colour-change duration of 10.
        Set(Set(root.AddComponent<TBar>(), "minHealthPercentageToFlash", 30), "colorChangedDuration", 10);
        Obj("BarSprite", Obj("Bar", root.transform).transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().color = colour;
    });

    /// <summary>
    /// Every troop has defence 10, stamina 0 and agility 5.
    /// </summary>
    static GameObject TroopPrefab(string name, int health, int attack, int attackRate) => Engine.Prefab(name, root =>
    {
        root.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        root.AddComponent<BoxCollider2D>();
        Stats(root, health, attack, 10, 0, 5);
        // attackRate is assigned directly on the AttackManager that Stats added.
        root.GetComponent<AttackManager>().attackRate = attackRate;
        Troop troop = root.AddComponent<Troop>();
        troop.profile = Profile(name, false);
        // The health bar is offset 0.8 above the troop and the attack bar 0.8 below it.
        Set(troop, "healthBarPf", StatusBar<HealthBar>("Health bar", new Color(0, 1, 0)));
        Set(troop, "HealthBarOffset", new Vector2(0, 0.8f));
        Set(troop, "attackBarPf", StatusBar<AttackBar>("Attack bar", new Color(1, 0.5f, 0)));
        Set(troop, "attackBarOffset", new Vector2(0, -0.8f));
    });

    /// <summary>
    /// The zone is a square BoxCollider2D of side size, centred at (x, y). The extra components are
    /// added after the collider in the order given, and the one of type T is returned.
    /// </summary>
    static T Zone<T>(string name, float x, float y, float size, bool trigger, params Type[] components) where T : Component
    {
        GameObject zone = Obj(name, null, x, y, typeof(BoxCollider2D));
        zone.GetComponent<BoxCollider2D>().size = new Vector2(size, size);
        zone.GetComponent<BoxCollider2D>().isTrigger = trigger;
        foreach (Type type in components)
        {
            zone.AddComponent(type);
        }
        return zone.GetComponent<T>();
    }

    static void World()
    {
        // The same three prefabs go both to the companions and to GameData's list of all
        // habilities.
        GameObject[] habilities =
        {
            Hability<NormalAimAttack>("Disparo", 3, 0, 1), Hability<SpecialAimAttack>("Francotirador", 6, 30, 2), Hability<NormalAimAttack>("Rafaga", 2, 0, 0.5f),
        };
        GameObject[] companions =
        {
            CompanionPrefab("Alex", 100, 30, 20, habilities[0], habilities[1]),
            CompanionPrefab("Nora", 90, 20, 30, habilities[2]),
        };
        // GameData carries DontDestroyOnLoad.
        GameData data = Obj("GameData", null, typeof(DontDestroyOnLoad), typeof(GameData)).GetComponent<GameData>();
        data.totalCompanions = companions;
        data.totalHabilities = habilities;
        Obj("GameTools", null, typeof(GameTools));

        // The camera is tagged MainCamera, pulled back to z -10, and set further down to follow
        // the player.
        GameObject camera = Obj("WorldCamera", null, 0, 0, typeof(DontDestroyOnLoad), typeof(Camera), typeof(WorldCamera), typeof(CameraFollow));
        camera.tag = "MainCamera";
        camera.transform.localPosition = new Vector3(0, 0, -10);

        CharacterProfile nora = Profile("Nora", true);
        // The wall is a trigger zone with ID 1; the talk zone below is a solid collider with ID 2.
        WallZone wall = Zone<WallZone>("Muro", -4, 0, 2, true, typeof(DontDestroyOnLoad), typeof(SpriteRenderer), typeof(WallZone));
        wall.GetComponent<SpriteRenderer>().sprite = new Sprite("muro");
        wall.ID = 1;
        Set(wall, "MyObject", Thing("Muro agrietado", "Un muro lleno de grietas.", "Quizas se pueda derribar."));
        DialogueZone talk = Zone<DialogueZone>("Charla", 6, 0, 1, false, typeof(DontDestroyOnLoad), typeof(SpriteRenderer), typeof(DialogueZone));
        talk.GetComponent<SpriteRenderer>().sprite = new Sprite("nora");
        talk.ID = 2;
        Set(talk, "db", Dialogue("Saludo", (nora, "Hola, ¿estas bien?"), (nora, "Sigueme.")));

        // The bandit starts at (8, 8).
        GameObject enemy = Obj("Bandido", null, 8, 8, typeof(DontDestroyOnLoad), typeof(SpriteRenderer), typeof(Rigidbody2D),
            typeof(BoxCollider2D), typeof(Animator), typeof(Seeker), typeof(Enemy), typeof(EnemyAI), typeof(CollisionWithPlayer));
        enemy.GetComponent<SpriteRenderer>().sprite = new Sprite("bandido");
        Enemy bandit = enemy.GetComponent<Enemy>();
        bandit.MyProfile = Profile("Bandido", false);
        Set(bandit, "container", Obj("Tropas", enemy.transform));
        // Its troops are Bandido (health 50, attack 40, rate 2) and Secuaz (health 25, attack 5,
        // rate 1).
        Set(bandit, "InitialBattleablesPf", new List<GameObject> { TroopPrefab("Bandido", 50, 40, 2), TroopPrefab("Secuaz", 25, 5, 1) });
        bandit.MyDefeatedDialogue = Dialogue("Derrota", (bandit.MyProfile, "Esta bien, puedes pasar."));
        // Defeating the bandit is tied to the cracked wall built above.
        bandit.MyUnlockedZone = wall;
        Set(enemy.GetComponent<EnemyAI>(), "speed", 100f);
        // The chase zone is an 8 by 8 trigger on a child of the enemy, so it is centred on the
        // enemy.
        GameObject chase = Obj("Chase zone", enemy.transform, typeof(BoxCollider2D), typeof(ChasePlayer));
        chase.GetComponent<BoxCollider2D>().size = new Vector2(8, 8);
        chase.GetComponent<BoxCollider2D>().isTrigger = true;

        // The player carries no DontDestroyOnLoad component.
        GameObject player = Obj("Player", null, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Animator),
            typeof(Player), typeof(PlayerController));
        player.tag = "Player";
        player.GetComponent<SpriteRenderer>().sprite = new Sprite("alex");
        player.GetComponent<Player>().MyProfile = Profile("Alex", false);
        Set(player.GetComponent<Player>(), "container", Obj("Companions", player.transform));
        Set(player.GetComponent<Player>(), "InitialBattleablesPf", new List<GameObject>(companions));
        Set(player.GetComponent<PlayerController>(), "speed", 300f);
        Set(camera.GetComponent<CameraFollow>(), "followTarget", player.transform);

        // The statue is a 2 by 2 trigger at (0, 4).
        Set(Zone<DescriptionZone>("Estatua", 0, 4, 2, true, typeof(DescriptionZone)), "MyObject",
            Thing("Estatua", "Una estatua antigua.", "Tiene algo escrito."));
        // The door is at (0, -4) and the teleporter at (0, -8).
        Zone<Door>("Puerta", 0, -4, 1, true, typeof(Animator), typeof(Door));
        Teleporter teleporter = Zone<Teleporter>("Teleporter", 0, -8, 1, true, typeof(Teleporter));
        // The arrival name must match an ArrivalZone's arrivalName in the target scene; "Restroom
        // entrance" is the one built in Restroom.
        Set(teleporter, "nextScene", "Restroom");
        Set(teleporter, "arrivalName", "Restroom entrance");
        // World entrance, at (0, -6), is where Restroom's teleporter sends the player back to.
        Set(Obj("World entrance", null, 0, -6, typeof(ArrivalZone)).GetComponent<ArrivalZone>(), "arrivalName", "World entrance");

        Interface();
    }

    /// <summary>The world's interface: dialogue and description boxes, pop-ups, pause menu, utilities bar, save/load.</summary>
    static void Interface()
    {
        Transform canvas = Ui("UICanvas", null, typeof(Canvas), typeof(UICanvas)).transform;
        // The dialogue box and the description box share this one font asset.
        TMP_FontAsset font = new TMP_FontAsset("default font");

        DialogueManager dialogue = Ui("Dialogue", canvas, typeof(DialogueManager)).GetComponent<DialogueManager>();
        dialogue.panelBox = Ui("Dialogue box", dialogue.transform);
        dialogue.UITitle = Tmp("Name", dialogue.panelBox.transform);
        dialogue.UIText = Tmp("Text", dialogue.panelBox.transform);
        dialogue.dialoguePortrait = Image("Portrait", dialogue.panelBox.transform);
        dialogue.defaultFont = font;
        // The box is hidden only after its title, text and portrait have been built inside it.
        dialogue.panelBox.SetActive(false);

        DescriptionSystem description = Ui("Description", canvas, typeof(DescriptionSystem)).GetComponent<DescriptionSystem>();
        description.panelBox = Ui("Description box", description.transform);
        description.UITitle = Tmp("Name", description.panelBox.transform);
        description.UIText = Tmp("Text", description.panelBox.transform);
        description.defaultFont = font;
        description.panelBox.SetActive(false);

        Transform popUps = Ui("PopUps", canvas, typeof(PopUpSystem)).transform;
        BattlePopup battle = Panel("StartBattlePopUp", popUps, false, typeof(BattlePopup)).GetComponent<BattlePopup>();
        Set(battle, "MyName", "StartBattlePopUp");
        Set(battle, "playerText", Tmp("Player", battle.transform));
        Set(battle, "enemyText", Tmp("Enemy", battle.transform));
        DeathPopup death = Panel("PlayerDeathPopup", popUps, false, typeof(DeathPopup)).GetComponent<DeathPopup>();
        Set(death, "MyName", "PlayerDeathPopup");
        // The death pop-up's return button calls the pop-up's own ReturnToMenu.
        Tmp("Text", death.transform, "Has muerto");
        Button("Volver al menu", death.transform, death.ReturnToMenu);

        // The save button in the pause panel calls this object's Save.
        LoadScript load = Obj("LoadScript", null, typeof(LoadScript)).GetComponent<LoadScript>();
        PauseMenu pause = Ui("PauseMenu", canvas, typeof(PauseMenu)).GetComponent<PauseMenu>();
        GameObject panel = Ui("Pause panel", pause.transform);
        // The pause panel's group is made with false, and the pause menu keeps it as
        // panelCanvasGroup.
        Set(pause, "panelCanvasGroup", Group(panel, false));
        Button("Continuar", panel.transform, pause.Continue);
        Button("Menu", panel.transform, pause.ReturnToMenu);
        Button("Guardar", panel.transform, load.Save);

        UtilitiesBar bar = Ui("Utilities bar", canvas, typeof(UtilitiesBar)).GetComponent<UtilitiesBar>();
        Set(bar, "image", Image("Bar", bar.transform, "utilities bar"));
        // The Expand button calls the bar's Interact and is also stored as its downExpandButton.
        Set(bar, "downExpandButton", Button("Expand", bar.transform, bar.Interact));
        Set(bar, "utilites", new List<GameObject>
        {
            Utility("Inventario", bar.transform), Utility("Mapa", bar.transform), Utility("Misiones", bar.transform),
        });
    }

    static GameObject Utility(string name, Transform bar)
    {
        // Each utility is a button with no handler, holding a label that shows its name.
        GameObject button = Button(name, bar, null);
        Tmp("Label", button.transform, name);
        return button;
    }

    static void Restroom()
    {
        // Restroom builds only an arrival zone at the origin and a teleporter 3 below it that
        // leads back to World, arriving at World entrance.
        Set(Obj("Restroom entrance", null, 0, 0, typeof(ArrivalZone)).GetComponent<ArrivalZone>(), "arrivalName", "Restroom entrance");
        Teleporter back = Zone<Teleporter>("Teleporter", 0, -3, 1, true, typeof(Teleporter));
        Set(back, "nextScene", "World");
        Set(back, "arrivalName", "World entrance");
    }
}
