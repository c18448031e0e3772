// The "Battle" scene: the battle camera, the formations' spots, the party UI, stats, timer, habilities,
// aiming, pop-ups and the battle manager. The party and the troops come from the kept player and enemy.
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Kit;

static partial class Scenes
{
    static void Battle()
    {
        // The camera is tagged MainCamera and set at z -10, behind the sprites at z 0.
        GameObject camera = Obj("Battle camera", null, typeof(Camera), typeof(CameraShake));
        camera.tag = "MainCamera";
        camera.transform.localPosition = new Vector3(0, 0, -10);
        Obj("GameTools", null, typeof(GameTools));

        // The formations are filled in before the battle manager is created.
        FormationManager formations = Obj("FormationManager", null, typeof(FormationManager)).GetComponent<FormationManager>();
        // The player's spots sit left of centre (front at -3, back at -5) and the enemy's mirror
        // them (3 and 5), so the front spots face each other across x 0.
        Set(formations, "player", new[] { Formation("Player formation", formations.transform, -3, -5) });
        Set(formations, "enemy", new[] { Formation("Enemy formation", formations.transform, 3, 5) });

        Transform canvas = Ui("BattleCanvas", null, typeof(Canvas)).transform;
        Image sniper = Image("Sniper look", canvas, "sniper look");
        // The sniper image is created inactive and stored on the aim system.
        sniper.gameObject.SetActive(false);
        Set(Obj("AimAttackSystem", null, typeof(AimAttackSystem)).GetComponent<AimAttackSystem>(), "lookSniper", sniper);

        StatsPanel stats = Ui("Stats panel", canvas, typeof(StatsPanel)).GetComponent<StatsPanel>();
        Set(stats, "icon", Image("Icon", stats.transform));
        Set(stats, "attackText", Tmp("ATK", stats.transform));
        Set(stats, "defenseText", Tmp("DEF", stats.transform));
        Set(stats, "staminaText", Tmp("FOR", stats.transform));
        Set(stats, "agilityText", Tmp("AGI", stats.transform));
        GameObject party = Ui("Party members", canvas);
        BattleTimer timer = Ui("BattleTimer", canvas, typeof(BattleTimer)).GetComponent<BattleTimer>();
        Set(timer, "timeText", Tmp("Time text", timer.transform));

        HabilitiesHolder holder = Ui("HabilitiesHolder", canvas, typeof(HabilitiesHolder)).GetComponent<HabilitiesHolder>();
        // The prefab is stored as the holder's empty-slot template, and the eight slots below
        // start out as the same empty-hability image.
        GameObject empty = Engine.Prefab("Empty hability", root => root.AddComponent<Image>().sprite = new Sprite("empty hability"));
        Set(holder, "emptHability", empty);
        for (int i = 0; i < 8; i++)
        {
            holder.habilities.Add(Image("Empty hability", holder.transform, "empty hability").gameObject);
        }

        Transform popUps = Ui("PopUps", canvas, typeof(PopUpSystem)).transform;
        EventPopup end = Panel("EndBattlePopUp", popUps, false, typeof(EventPopup)).GetComponent<EventPopup>();
        Set(end, "MyName", "EndBattlePopUp");
        Set(end, "TMPText", Tmp("Text", end.transform));
        SpecialAttackPopup special = Panel("SpecialAttackPopup", popUps, false, typeof(Image), typeof(Animator), typeof(Moveable),
            typeof(SpecialAttackPopup)).GetComponent<SpecialAttackPopup>();
        special.GetComponent<Image>().sprite = new Sprite("special attack");
        Set(special, "MyName", "SpecialAttackPopup");
        Set(special, "endPos", new Vector3(0, 2, 0));

        // The battle manager comes last, because it is handed the panel, container, timer and
        // holder built above.
        BattleManager battle = Obj("BattleManager", null, typeof(BattleManager)).GetComponent<BattleManager>();
        Set(battle, "statsPanel", stats);
        Set(battle, "partyMembersContainer", party);
        Set(battle, "partyUIPf", PartyUIPrefab());
        Set(battle, "battleTimer", timer);
        // The damage popup's text is a TMP_Text on the popup's own root.
        Set(battle, "damagePopupPf", Engine.Prefab("Damage popup", root =>
            Set(root.AddComponent<DamagePopup>(), "damageText", root.AddComponent<TMP_Text>())));
        Set(battle, "habilitiesHolder", holder);
    }

    /// <summary>A formation with its front spot at x = <paramref name="front"/> and its back spot at x = <paramref name="back"/>.</summary>
    static Formation Formation(string name, Transform parent, float front, float back)
    {
        Formation formation = Obj(name, parent, typeof(Formation)).GetComponent<Formation>();
        // The spots are in front-then-back order, each with its FormationPos to match.
        formation.spots = new[] { Spot("Front", formation.transform, front, FormationPos.front), Spot("Back", formation.transform, back, FormationPos.back) };
        return formation;
    }

    /// <summary>
    /// Every spot sits at y -2; Set hands back the Spot, so the spot can be returned directly.
    /// </summary>
    static Spot Spot(string name, Transform formation, float x, FormationPos pos) =>
        Set(Obj(name, formation, x, -2, typeof(Spot)).GetComponent<Spot>(), "pos", pos);

    /// <summary>
    /// The prefab puts the background image on its root and builds HP and OD each as a slider with
    /// a text beside it, plus a selector image.
    /// </summary>
    static GameObject PartyUIPrefab() => Engine.Prefab("Party member", root =>
    {
        PartyUI ui = root.AddComponent<PartyUI>();
        ui.background = root.AddComponent<Image>();
        ui.background.sprite = new Sprite("party background");
        ui.icon = Image("Icon", root.transform);
        ui.HPSlider = Ui("HP", root.transform, typeof(Slider)).GetComponent<Slider>();
        ui.HPText = Tmp("HP text", root.transform);
        ui.ODSlider = Ui("OD", root.transform, typeof(Slider)).GetComponent<Slider>();
        ui.ODText = Tmp("OD text", root.transform);
        Set(ui, "partySelector", Image("Selector", root.transform, "selector").gameObject);
    });
}
