// The "Main Menu" scene: the managers that stay across scenes, the pre-menu and menu panels, profiles,
// loads, difficulties and the intro video.
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;
using UnityEngine.Video;
using static Kit;

static partial class Scenes
{
    static readonly string[] SoundNames = { "menu", "tick", "glitch", "gun", "sniper" };

    static void MainMenu()
    {
        Managers();
        Obj("Main Camera", null, 0, 0, typeof(Camera)).tag = "MainCamera";
        Obj("GameTools", null, typeof(GameTools));
        GameObject video = Obj("VideoManager", null, typeof(VideoPlayer), typeof(VideoManager));
        Set(video.GetComponent<VideoManager>(), "videos", new[] { new VideoClip("intro", 2) });

        Transform canvas = Ui("Canvas", null, typeof(Canvas)).transform;
        GameObject preMenu = Panel("PreMenuPanel", canvas, true, typeof(PreMenuPanel));
        Tmp("Press any key", preMenu.transform, "Pulsa cualquier tecla");

        MenuPanel menu = Panel("MenuPanel", canvas, false, typeof(MenuPanel)).GetComponent<MenuPanel>();
        GameObject mainRow = Panel("Main row", menu.transform, true);
        GameObject secondRow = Panel("Second row", menu.transform, false);
        var menuButtons = new List<MainMenuButton>
        {
            MenuButton("Campaña", mainRow.transform, menu.PlayCampaign, true),
            MenuButton("Ajustes", mainRow.transform, menu.Settings, false),
            MenuButton("Salir", mainRow.transform, menu.Quit, false),
            MenuButton("Continuar", secondRow.transform, menu.ContinueGame, false),
            MenuButton("Nueva partida", secondRow.transform, menu.ShowProfilesPanel, false),
            MenuButton("Cargar partida", secondRow.transform, menu.ShowLoadsPanel, false),
            MenuButton("Volver", secondRow.transform, menu.ReturnToMainRow, true),
        };
        Set(menu, "mainRow", mainRow.GetComponent<Fadeable>());
        Set(menu, "secondRow", secondRow.GetComponent<Fadeable>());
        Set(menu, "continueButton", menuButtons[3].GetComponent<Button>());
        Set(menu, "buttons", menuButtons);

        ProfilePanel profiles = Panel("ProfilePanel", canvas, false, typeof(ProfilePanel)).GetComponent<ProfilePanel>();
        var profileButtons = new List<MainMenuButton>();
        for (int id = 1; id <= 3; id++)
        {
            SaveProfileButton slot = ProfileSlot<SaveProfileButton>("Perfil " + id, profiles.transform, id);
            GameObject delete = Button("Borrar " + id, slot.transform.Find("Existent"), null, typeof(MainMenuButton));
            delete.GetComponent<Button>().onClick.AddListener(slot.ConfirmToDelete);
            profileButtons.Add(slot);
            profileButtons.Add(delete.GetComponent<MainMenuButton>());
        }
        profileButtons.Add(BackButton("Volver perfiles", profiles));
        Set(profiles, "buttons", profileButtons);

        LoadPanel loads = Panel("LoadPanel", canvas, false, typeof(LoadPanel)).GetComponent<LoadPanel>();
        var loadButtons = new List<MainMenuButton>();
        for (int id = 1; id <= 3; id++)
        {
            LoadProfileButton slot = ProfileSlot<LoadProfileButton>("Carga " + id, loads.transform, id);
            slot.dontDisable = true;
            loadButtons.Add(slot);
        }
        loadButtons.Add(BackButton("Volver cargas", loads));
        Set(loads, "buttons", loadButtons);

        DifficultyPanel difficulties = Panel("DifficultyPanel", canvas, false, typeof(DifficultyPanel)).GetComponent<DifficultyPanel>();
        var difficultyButtons = new List<MainMenuButton>
        {
            Difficulty("Facil", difficulties.transform, "Para disfrutar de la historia", "+50", "50", "150", "+50", false),
            Difficulty("Normal", difficulties.transform, "La experiencia pensada", "", "", "", "", false),
            Difficulty("Dificil", difficulties.transform, "Para los que buscan un reto", "-25", "150", "75", "-25", false),
            Difficulty("Pesadilla", difficulties.transform, "Solo para los mas valientes", "-50", "200", "50", "-50", true),
        };
        GameObject tooltip = Panel("DifficultyTooltip", difficulties.transform, false, typeof(DifficultyTooltip));
        DifficultyTooltip texts = tooltip.GetComponent<DifficultyTooltip>();
        texts.description = Tmp("Description", tooltip.transform);
        texts.gold = Tmp("Gold", tooltip.transform);
        texts.dmgTaken = Tmp("Damage taken", tooltip.transform);
        texts.dmgDealt = Tmp("Damage dealt", tooltip.transform);
        texts.items = Tmp("Items", tooltip.transform);
        texts.locked = Tmp("Locked", tooltip.transform);
        difficulties.difficultyToolip = tooltip;
        Set(difficulties, "buttons", difficultyButtons);
        BackButton("Volver dificultad", difficulties);

        ConfirmProfilePanel confirm = Panel("ConfirmProfilePanel", canvas, false, typeof(ConfirmProfilePanel)).GetComponent<ConfirmProfilePanel>();
        Set(confirm, "title", Tmp("Title", confirm.transform));
        Set(confirm, "yesButton", Button("Si", confirm.transform, null).GetComponent<Button>());
        Set(confirm, "noButton", Button("No", confirm.transform, null).GetComponent<Button>());

        MenuManager manager = Obj("MenuManager", null, typeof(MenuManager)).GetComponent<MenuManager>();
        manager.preMenuPanel = preMenu.GetComponent<PreMenuPanel>();
        manager.menuPanel = menu;
        manager.loadsPanel = loads;
        manager.profilePanel = profiles;
        manager.difficultyPanel = difficulties;
        Set(manager, "musicName", "menu");
    }

    /// <summary>What the game keeps across scenes from the menu on: scene changer and transitions, sounds,
    /// game and save managers, lighting.</summary>
    static void Managers()
    {
        GameObject managers = Obj("Managers", null, typeof(MenuDontDestroyOnLoad), typeof(SceneChanger),
            typeof(GameManager), typeof(SaveManager), typeof(SFXManager), typeof(LightningManager));
        Set(managers.GetComponent<SaveManager>(), "ids", new[] { "profile1", "profile2", "profile3" });
        managers.GetComponent<GameManager>().menuStarted = false;

        Animator fade = Obj("Fade transition", managers.transform, typeof(Animator), typeof(SceneTransition)).GetComponent<Animator>();
        fade.runtimeAnimatorController = new RuntimeAnimatorController("Fade")
            .OnEntry("OnFadeStart", 0).OnBool("Started", true, "OnFadeComplete", 1).OnBool("Started", false, "OnFadeStart", 0);
        Animator instant = Obj("Instant transition", managers.transform, typeof(Animator), typeof(SceneTransition)).GetComponent<Animator>();
        instant.runtimeAnimatorController = new RuntimeAnimatorController("Instant")
            .OnBool("Started", true, "OnFadeComplete", 0).OnBool("Started", false, "OnFadeStart", 0);
        Set(managers.GetComponent<SceneChanger>(), "transitions", new[] { fade, instant });

        SFXManager sfx = managers.GetComponent<SFXManager>();
        Set(sfx, "musicAudioSource", Obj("Music", managers.transform, typeof(AudioSource)).GetComponent<AudioSource>());
        Set(sfx, "effectsAudioSource", Obj("Effects", managers.transform, typeof(AudioSource)).GetComponent<AudioSource>());
        sfx.voiceAudioSource = Obj("Voice", managers.transform, typeof(AudioSource)).GetComponent<AudioSource>();
        sfx.names = SoundNames;
        sfx.audios = Array.ConvertAll(SoundNames, n => new AudioClip(n));

        GameObject postProcess = Obj("Post Processing", managers.transform, typeof(PostProcessVolume));
        postProcess.GetComponent<PostProcessVolume>().profile = new PostProcessProfile { settings = { new PostProcessEffectSettings() } };
        Set(managers.GetComponent<LightningManager>(), "postProcessObj", postProcess);
    }

    /// <summary>A panel that fades: CanvasGroup and Fadeable, shown or hidden at the start.</summary>
    static GameObject Panel(string name, Transform parent, bool shown, params Type[] components)
    {
        GameObject panel = Ui(name, parent, typeof(Fadeable));
        Group(panel, shown);
        foreach (Type type in components)
        {
            panel.AddComponent(type);
        }
        return panel;
    }

    static MainMenuButton MenuButton(string name, Transform parent, UnityEngine.Events.UnityAction onClick, bool dontDisable)
    {
        GameObject go = Button(name, parent, onClick, typeof(MenuButton));
        GameObject pointer = Image("Pointer", go.transform, "pointer").gameObject;
        pointer.SetActive(false);
        Set(go.GetComponent<MenuButton>(), "pointer", pointer);
        go.GetComponent<MenuButton>().dontDisable = dontDisable;
        return go.GetComponent<MenuButton>();
    }

    static MainMenuButton BackButton(string name, MainMenuPanel panel) =>
        Button(name, panel.transform, panel.ReturnToPreviousPanel, typeof(MainMenuButton)).GetComponent<MainMenuButton>();

    static T ProfileSlot<T>(string name, Transform parent, int id) where T : ProfileButton
    {
        T slot = Button(name, parent, null, typeof(T)).GetComponent<T>();
        slot.ID = id.ToString();
        GameObject empty = Ui("New", slot.transform);
        Label("Empty", empty.transform, "Nueva partida");
        GameObject existent = Ui("Existent", slot.transform);
        Set(slot, "newContent", Group(empty, true));
        Set(slot, "existentContent", Group(existent, false));
        Set(slot, "title", Label("Title", existent.transform));
        Set(slot, "date", Label("Date", existent.transform));
        Set(slot, "difficulty", Label("Difficulty", existent.transform));
        return slot;
    }

    static MainMenuButton Difficulty(string name, Transform parent, string description, string gold, string dmgTaken,
        string dmgDealt, string items, bool locked)
    {
        DifficultyButton button = Button(name, parent, null, typeof(GlitchEffect), typeof(DifficultyButton)).GetComponent<DifficultyButton>();
        Set(button, "description", description);
        Set(button, "gold", gold);
        Set(button, "dmgTaken", dmgTaken);
        Set(button, "dmgDealt", dmgDealt);
        Set(button, "itemsRate", items);
        Set(button, "isLocked", locked);
        return button;
    }
}
