// The "Minigame" scene: the attack system with its panel, countdown, slots and points, and its slot prefab.
using System;
using UnityEngine;
using UnityEngine.UI;
using static Kit;

static partial class Scenes
{
    static void Minigame()
    {
        Obj("GameTools", null, typeof(GameTools));
        Transform canvas = Ui("Canvas", null, typeof(Canvas)).transform;
        GameObject panel = Panel("AttackPanel", canvas, false);
        AttackSystem attack = Obj("AttackSystem", null, typeof(AttackSystem)).GetComponent<AttackSystem>();
        // The round lasts 5 seconds and has 4 slots.
        Set(attack, "maxTime", 5f);
        Set(attack, "n_slots", 4);
        // The key sprites take indexes 0 to 3 in the order down, up, left, right.
        attack.keyboardSprites = Array.ConvertAll(new[] { "down", "up", "left", "right" }, key => new Sprite(key + " arrow key"));
        Set(attack, "attackSlotPf", Engine.Prefab("AttackSlot", root => root.AddComponent<AttackSlot>()));
        // The Fadeable is taken from the attack panel itself.
        Set(attack, "panel", panel.GetComponent<Fadeable>());
        // The countdown slider and the slots container are children of the panel; the points text
        // sits directly on the canvas.
        Set(attack, "countdownSlider", Ui("Countdown", panel.transform, typeof(Slider)).GetComponent<Slider>());
        Set(attack, "slotsObj", Ui("Slots", panel.transform));
        Set(attack, "points", Tmp("Points", canvas));
    }
}
