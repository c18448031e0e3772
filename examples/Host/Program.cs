// The host: does what Unity's player does for the game's scripts on the stand-in engine. It registers the
// scenes, loads "Main Menu", then reads one command a line from standard input; each runs at least one frame.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

static class Program
{
    static bool quit;

    static void Main()
    {
        // Both the thread default and the current culture are set to invariant, so every parse
        // that passes no culture (the int.TryParse calls for mouse buttons and dropdown indexes)
        // and all of Look's number and vector formatting read and write '.' decimals whatever the
        // machine's locale is.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Registration has to come before the first LoadScene, because both the load and the load
        // command's HasScene check look scenes up by the name given here.
        Scenes.Register();
        SceneManager.LoadScene("Main Menu");
        // The menu gets one frame before the first command is read.
        Engine.Frame();
        string line;
        // The loop ends on the quit command, on the engine's own quit request, or at the end of
        // input, where ReadLine returns null.
        while (!quit && !Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with '#' are skipped before the echo, so they print
            // nothing and run no frame.
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line);
            Run(line);
        }
    }

    static void Run(string line)
    {
        // Only the first space splits, so the rest can hold spaces: "set Pantalla completa off"
        // gives the command "set" and the rest "Pantalla completa off".
        string[] words = line.Split(' ', 2);
        string command = words[0].ToLowerInvariant();
        string rest = words.Length > 1 ? words[1].Trim() : "";
        switch (command)
        {
            case "wait":
                // The value is parsed as a float in the invariant culture, so "0.5" is accepted
                // and "0,5" is rejected; a rejected value breaks to the single trailing frame.
                if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                {
                    Console.WriteLine("wait takes a number of seconds: " + rest);
                    break;
                }
                // The frame count is rounded and never drops below 1. At a frame time of 0.02,
                // "wait 0.5" runs 25 frames, and "wait 0" or a negative value still runs 1.
                int frames = Math.Max(1, (int)Math.Round(seconds / Engine.FrameTime));
                for (int i = 0; i < frames && !Engine.QuitRequested; i++)
                {
                    Engine.Frame();
                }
                // The return skips the trailing frame, so a wait runs exactly the counted frames,
                // or fewer if the engine asks to quit.
                return;
            case "press":
                // The key name is matched ignoring case, and a numeric string also parses as a
                // KeyCode value.
                if (Enum.TryParse(rest, true, out KeyCode key))
                {
                    Input.Press(key);
                }
                else
                {
                    Console.WriteLine("no key named " + rest);
                }
                break;
            case "mousedown":
                if (int.TryParse(rest, out int button) && button >= 0 && button <= 2)
                {
                    // This relies on Mouse0, Mouse1 and Mouse2 being consecutive KeyCode values,
                    // which is why the button is kept within 0 to 2.
                    Input.Press(KeyCode.Mouse0 + button);
                }
                else
                {
                    Console.WriteLine("no mouse button " + rest);
                }
                break;
            case "hold":
                // The split is on single spaces and needs exactly two parts, so an axis name with
                // a space in it, or a doubled space, is rejected.
                string[] axis = rest.Split(' ');
                if (axis.Length == 2 && float.TryParse(axis[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
                {
                    Input.Hold(axis[0], value);
                }
                else
                {
                    Console.WriteLine("hold takes an axis and a value: " + rest);
                }
                break;
            case "mouse":
                string[] xy = rest.Split(' ');
                if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x) &&
                    float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
                {
                    Input.mousePosition = new Vector3(x, y, 0);
                }
                else
                {
                    Console.WriteLine("mouse takes X and Y: " + rest);
                }
                break;
            case "click":
                Click(rest);
                break;
            case "hover":
            case "leave":
                // No usable test is passed, so the first matching active object is used even when
                // a CanvasGroup blocks it. When nothing matches, the loop runs over an empty
                // array.
                GameObject target = FindObject(rest, null);
                foreach (Component c in target == null ? new Component[0] : target.GetComponents<Component>())
                {
                    // Each handler on the object gets its own fresh PointerEventData.
                    if (command == "hover" && c is IPointerEnterHandler enter) enter.OnPointerEnter(new PointerEventData());
                    if (command == "leave" && c is IPointerExitHandler exit) exit.OnPointerExit(new PointerEventData());
                }
                break;
            case "set":
                Set(rest);
                break;
            case "load":
                // The scene is checked first, so an unknown name prints a message instead of being
                // handed to the loader; a frame still follows either way.
                if (Engine.HasScene(rest))
                {
                    SceneManager.LoadScene(rest);
                }
                else
                {
                    Console.WriteLine("no scene named " + rest);
                }
                break;
            case "look":
                // Look runs its frame before printing and then returns, so no frame runs after the
                // printout.
                Engine.Frame();
                Look.Print();
                return;
            case "quit":
                // Quit runs no frame; Main checks the flag before reading the next line.
                quit = true;
                return;
            default:
                Console.WriteLine("unknown command: " + command);
                break;
        }
        // Every command that reaches this point ends with one frame, including unknown commands
        // and rejected arguments.
        Engine.Frame();
    }

    /// <summary>The active object NAME (its name or the end of its path); the one that <paramref name="usable"/> accepts first.</summary>
    static GameObject FindObject(string name, Func<GameObject, string> usable)
    {
        // Only active objects are searched, depth-first from each root in order. A match is an
        // exact name, a full path, or a path ending in "/" plus the name, so "Sonido/Musica" finds
        // "Canvas/Sonido/Musica".
        GameObject[] found = Engine.Roots().SelectMany(Look.Tree)
            .Where(go => go.name == name || Look.PathOf(go) == name || Look.PathOf(go).EndsWith("/" + name)).ToArray();
        if (found.Length == 0)
        {
            Console.WriteLine("no active object named " + name);
            return null;
        }
        // Without a test, the first match in tree order is returned.
        if (usable == null)
        {
            return found[0];
        }
        // The test returns null for an object that can be used and a reason for one that can't, so
        // this takes the first match with no reason.
        GameObject ready = found.FirstOrDefault(go => usable(go) == null);
        if (ready == null)
        {
            // When no match is usable, the reason printed is recomputed for the first match only,
            // and null is returned.
            Console.WriteLine("cannot use " + name + ": " + usable(found[0]));
        }
        return ready;
    }

    /// <summary>Why a person could not use the object now, or null.</summary>
    static string Blocked(GameObject go)
    {
        // The walk goes from the object itself up to the root, and any CanvasGroup on the way that
        // is not interactable or does not block raycasts blocks it. Alpha is not checked here.
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            if (group != null && (!group.interactable || !group.blocksRaycasts))
            {
                return "hidden or blocked by " + t.name;
            }
        }
        return null;
    }

    static void Click(string name)
    {
        // A candidate must have a Button that is both enabled and interactable, and must not be
        // blocked by a CanvasGroup above it.
        GameObject go = FindObject(name, candidate =>
        {
            Button b = candidate.GetComponent<Button>();
            if (b == null) return "it is not a button";
            if (!b.enabled || !b.interactable) return "the button is disabled";
            return Blocked(candidate);
        });
        // onClick is invoked directly, without pointer events. When no usable object was found,
        // the null-conditional skips the call; a returned object always passed the Button check.
        go?.GetComponent<Button>().onClick.Invoke();
    }

    static void Set(string rest)
    {
        // The last space splits the text, so the name may contain spaces but the value can't.
        int space = rest.LastIndexOf(' ');
        if (space < 0)
        {
            Console.WriteLine("set takes a name and a value: " + rest);
            return;
        }
        string value = rest.Substring(space + 1);
        // A candidate must carry a Slider, a Toggle or a TMP_Dropdown and must not be blocked.
        GameObject go = FindObject(rest.Substring(0, space), candidate =>
            candidate.GetComponent<Slider>() == null && candidate.GetComponent<Toggle>() == null && candidate.GetComponent<TMP_Dropdown>() == null
                ? "it is not a slider, toggle or dropdown" : Blocked(candidate));
        if (go == null)
        {
            return;
        }
        // If the object has a Slider but the value is not a float, the Toggle and Dropdown checks
        // are tried next, and failing those it reports that it cannot set the value.
        if (go.GetComponent<Slider>() is Slider slider && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
        {
            slider.value = f;
        }
        else if (go.GetComponent<Toggle>() is Toggle toggle && bool.TryParse(value.Replace("on", "true").Replace("off", "false"), out bool on))
        {
            toggle.isOn = on;
        }
        else if (go.GetComponent<TMP_Dropdown>() is TMP_Dropdown dropdown)
        {
            // Option text is tried first, then an integer index, and otherwise the value stays as
            // it was. With the quality options, "Alto" gives 3, and "5" gives 5 when no option is
            // named "5".
            int index = dropdown.options.FindIndex(o => o.text == value);
            dropdown.value = index >= 0 ? index : int.TryParse(value, out int i) ? i : dropdown.value;
        }
        else
        {
            Console.WriteLine("cannot set " + go.name + " to " + value);
        }
    }
}

/// <summary>What `look` prints: the active scene, then each active object that shows something.</summary>
static class Look
{
    /// <summary>
    /// The walk is pre-order and stops at an inactive object, so its whole subtree is left out;
    /// FindObject searches through this.
    /// </summary>
    public static IEnumerable<GameObject> Tree(GameObject go) =>
        go.activeInHierarchy
            ? new[] { go }.Concat(go.transform.Cast<Transform>().SelectMany(child => Tree(child.gameObject)))
            : Enumerable.Empty<GameObject>();

    /// <summary>What shows: the active objects, less what a hidden CanvasGroup (alpha 0) holds.</summary>
    static IEnumerable<GameObject> Shown(GameObject go) =>
        !go.activeInHierarchy ? Enumerable.Empty<GameObject>()
        : go.GetComponent<CanvasGroup>()?.alpha == 0 ? new[] { go }
        : new[] { go }.Concat(go.transform.Cast<Transform>().SelectMany(child => Shown(child.gameObject)));

    /// <summary>
    /// Names are joined with "/" from the root down, as in "Canvas/Sonido/Musica", which is the
    /// form FindObject matches against.
    /// </summary>
    public static string PathOf(GameObject go) =>
        go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;

    public static void Print()
    {
        Console.WriteLine($"Scene: {SceneManager.GetActiveScene().name} | screen {Screen.width}x{Screen.height}" +
            $"{(Screen.fullScreen ? " full screen" : " windowed")} | quality {QualitySettings.GetQualityLevel()}" +
            $" | time scale {Time.timeScale:0.##}{(Cursor.visible ? "" : " | cursor hidden")}");
        // Each root is walked through Shown, and an object is printed only when at least one of
        // its components describes itself.
        foreach (GameObject go in Engine.Roots().SelectMany(Shown))
        {
            List<string> parts = go.GetComponents<Component>().SelectMany(Describe).ToList();
            if (parts.Count > 0)
            {
                Console.WriteLine("  " + PathOf(go) + ": " + string.Join("; ", parts));
            }
        }
    }

    /// <summary>
    /// White is left out, so only tinted sprites and images mention a colour.
    /// </summary>
    static string Colour(Color c) => c == Color.white ? "" : $" colour {c}";

    /// <summary>
    /// Each component matches at most one case, and every case yields a single part. When a guard
    /// fails the component falls through to nothing, so an enabled, interactable Button or an
    /// unscaled Transform adds no part.
    /// </summary>
    static IEnumerable<string> Describe(Component c)
    {
        switch (c)
        {
            case CanvasGroup group:
                // Alpha is printed whatever its value; a group at alpha 0 is still listed, because
                // Shown keeps the group and drops only its children.
                yield return $"alpha {group.alpha:0.##}";
                break;
            case Text text when text.enabled && text.text != "":
                yield return $"text \"{text.text}\"";
                break;
            case TMP_Text text when text.enabled && text.text != "":
                yield return $"text \"{text.text}\"";
                break;
            // An enabled image with no sprite and a white colour is left out.
            case Image image when image.enabled && (image.sprite != null || image.color != Color.white):
                yield return $"image {image.sprite?.name ?? "blank"}{Colour(image.color)}";
                break;
            case SpriteRenderer sprite:
                // The position is printed here only when there is no Rigidbody2D, since the
                // Rigidbody2D case prints it already; this keeps it from appearing twice.
                yield return !sprite.enabled ? "sprite hidden" : $"sprite {sprite.sprite?.name ?? "blank"}{Colour(sprite.color)}" +
                    (sprite.GetComponent<Rigidbody2D>() == null ? $" at {(Vector2)sprite.transform.position}" : "");
                break;
            case Button button when !button.enabled || !button.interactable:
                yield return "button disabled";
                break;
            case Slider slider:
                yield return $"slider {slider.value:0.##}/{slider.maxValue:0.##}";
                break;
            case Toggle toggle:
                yield return $"toggle {(toggle.isOn ? "on" : "off")}";
                break;
            case TMP_Dropdown dropdown:
                // A value at or past the option count prints empty quotes.
                yield return $"dropdown \"{(dropdown.options.Count > dropdown.value ? dropdown.options[dropdown.value].text : "")}\"";
                break;
            case Rigidbody2D body:
                yield return $"at {(Vector2)body.transform.position}";
                break;
            case Animator animator when animator.Parameters.Any():
                yield return "animator " + string.Join(" ", animator.Parameters.Select(p => p.Key + "=" + p.Value));
                break;
            case AudioSource audio:
                yield return $"volume {audio.volume:0.##}{(audio.isPlaying ? $" playing \"{audio.clip?.name}\"" : "")}";
                break;
            case VideoPlayer video when video.isPlaying:
                yield return $"video playing \"{video.clip?.name}\"";
                break;
            case PostProcessVolume volume when volume.profile != null:
                // Post-processing reads as "on" when any of the profile's settings is active.
                yield return "post-processing " + (volume.profile.settings.Any(s => s.active) ? "on" : "off");
                break;
            case Camera camera:
                yield return $"camera at {(Vector2)camera.transform.position}";
                break;
            case ParticleSystem particles when particles.isPlaying:
                yield return "particles playing";
                break;
            // The cast to Vector2 drops z, and only a change in x or y counts as scaled.
            case Transform transform when transform.localScale.x != 1 || transform.localScale.y != 1:
                yield return $"scale {(Vector2)transform.localScale}";
                break;
        }
    }
}
