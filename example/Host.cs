// The host's command runner: builds scenes from the scene table (Scenes.cs) when the game loads
// them, runs the player loop, turns a player's commands into taps, presses and waits, and prints
// what a player would see change on screen: the scene, location, close-up views, text and items.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Host
{
    readonly SceneBuilder builder = new SceneBuilder();
    string seen_location, seen_views, seen_text;
    List<string> seen_items = new List<string>();
    List<GameObject> seen_marks = new List<GameObject>();

    public Host()
    {
        // Routes SceneManager.LoadScene to Build, so every load rebuilds the scene from
        // Scenes.Table.
        SceneManager.Loader = Build;
    }

    public GameManager Manager => Player.FindComponent<GameManager>();

    /// <summary>Loads a scene and plays its first frame.</summary>
    public void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Frame();
    }

    bool Build(string scene)
    {
        if (!Scenes.Table.TryGetValue(scene, out var build))
        {
            Console.WriteLine($"scene {scene} is not in this build");
            // Returns before Player.Clear, so the objects of the current scene stay as they were.
            return false;
        }
        Player.Clear();
        builder.Reset();
        build(builder);
        // Null marks the first report after a build: it records views and text without printing
        // them, while a location still prints once.
        seen_location = seen_views = seen_text = null;
        // Fresh lists: on that first report every item already in the bar prints as "item got" and
        // every active mark as "shown".
        seen_items = new List<string>();
        seen_marks = new List<GameObject>();
        Console.WriteLine("scene: " + scene);
        // Awake runs only once the whole scene is built, so the fields set above are in place;
        // Start waits for the first Frame.
        Player.AwakeAll();
        return true;
    }

    /// <summary>Runs one command; false on quit.</summary>
    public bool Command(string line)
    {
        // At most two parts, so an argument with spaces stays whole: "move loc 2" gives "move" and
        // "loc 2".
        var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        var arg = words.Length > 1 ? words[1].Trim() : "";
        var m = Manager;
        switch (words[0])
        {
            case "quit": return false;
            case "tap": Tap(arg); break;
            case "press": Press(builder.Buttons.FirstOrDefault(b => b.name == arg), arg); break;
            case "move": Press(builder.Buttons.FirstOrDefault(b => b.location == arg), "the move to " + arg); break;
            case "next":
                if (m == null || m.btn.all_limiter || m.ui.text.Current == null) Say("the text box can't be tapped now");
                else { m.TapBtnAction(); Frame(); }
                break;
            case "back":
                if (m == null || Blocked(m)) Say("the back button can't be pressed now");
                else { m.BackBtnAction(); Frame(); }
                break;
            case "item":
                if (m == null || !m.item.item_state.Contains(arg)) Say(arg + " isn't in the item bar");
                else if (m.event_mode || Blocked(m)) Say("the item bar can't be tapped now");
                else { m.ItemTap(arg); Frame(); }
                break;
            case "tilt":
                // Only the y axis is set. With the invariant culture "0.5" parses the same under
                // any locale; a non-number throws FormatException out of Command.
                Input.acceleration = new Vector3(0f, float.Parse(arg, CultureInfo.InvariantCulture), 0f);
                Frame();
                break;
            case "wait":
                // Waits in whole frames; the microsecond of slack keeps rounding in Player.Now
                // from adding a frame past the target. A zero or negative wait runs no frame.
                for (var end = Player.Now + double.Parse(arg, CultureInfo.InvariantCulture) - 1e-6; Player.Now < end;) Frame();
                break;
            case "show": Show(); break;
            default: Say("unknown command: " + words[0]); break;
        }
        return true;
    }

    void Tap(string name)
    {
        var m = Manager;
        // Only objects with a 2D or 3D collider count; several may share a name, and the first
        // tappable one gets the tap.
        var targets = Player.Objects.Where(o => o.name == name && (o.GetComponent<Collider>() != null || o.GetComponent<Collider2D>() != null)).ToList();
        if (targets.Count == 0) { Say("there is no " + name + " to tap"); return; }
        var target = targets.FirstOrDefault(o => Tappable(o, m));
        if (target == null) { Say(name + " can't be tapped now"); return; }
        Input.Tap(target);
        Frame();
    }

    void Press(SceneBuilder.Button button, string name)
    {
        if (button == null) { Say("there is no " + name + " button"); return; }
        var m = Manager;
        if (!Tappable(button.obj, m) || m.btn.all_limiter) { Say(name + " can't be pressed now"); return; }
        // An exception from the action is printed and the frame still runs, so the command loop
        // keeps going.
        try { button.action(); }
        catch (Exception e) { Console.Error.WriteLine("error: " + e); }
        Frame();
    }

    /// <summary>Whether the system buttons are locked or a blocker is up.</summary>
    static bool Blocked(GameManager m) => m.btn.all_limiter || m.screen.blocker.activeSelf || m.up_screen.blocker.activeSelf;

    /// <summary>What the raycast and the scene's blockers let through: active, collider on, reachable, no event running.</summary>
    static bool Tappable(GameObject obj, GameManager m)
    {
        var c3 = obj.GetComponent<Collider>();
        var c2 = obj.GetComponent<Collider2D>();
        // An object with no collider at all counts as on; with both kinds, either one enabled is
        // enough.
        var on = (c3 == null && c2 == null) || c3?.enabled == true || c2?.enabled == true;
        // Without a GameManager only activity and colliders decide.
        return obj.activeInHierarchy && on && (m == null || (!m.event_mode && m.Reachable(obj.transform)));
    }

    /// <summary>One frame; then, as in Unity before the next input, the scripts of a newly loaded scene or newly shown objects start.</summary>
    void Frame()
    {
        // The frame, then Start of new scripts, then the report, so what Start changes is printed
        // with this command.
        Player.Frame();
        Player.StartAll();
        Report();
    }

    /// <summary>Prints what changed on screen since the last frame.</summary>
    void Report()
    {
        var m = Manager;
        if (m == null) return;
        // A scene without locations reports no location.
        var location = m.screen.locations.Length == 0 ? "" : m.screen.now_location.ToString();
        if (location != seen_location && location != "") Say("location: " + location);
        seen_location = location;
        var views = string.Join(" > ", m.up_screen.shown);
        if (views != seen_views && seen_views != null) Say(views == "" ? "views closed" : "view: " + views);
        seen_views = views;
        var t = m.ui.text;
        // Only the first tag is printed.
        var text = t.Current == null ? "" : $"text: [{t.key} {t.entry}.{t.line}] {t.Current.text}" + (t.Current.tags.Count > 0 ? " #" + t.Current.tags[0].tag_code : "");
        if (text != seen_text && seen_text != null) Say(text == "" ? "text closed" : text);
        seen_text = text;
        // Except compares as sets: a second copy of an item already held prints nothing, nor does
        // using one copy while another remains.
        foreach (var got in m.item.item_state.Except(seen_items)) Say("item got: " + got);
        foreach (var used in seen_items.Except(m.item.item_state)) Say("item used: " + used);
        seen_items = m.item.item_state.ToList();
        // A mark hidden and shown again prints again.
        var marks = builder.Marks.Where(o => o.activeInHierarchy).ToList();
        foreach (var shown in marks.Except(seen_marks)) Say("shown: " + shown.name);
        seen_marks = marks;
    }

    void Show()
    {
        var m = Manager;
        if (m == null) return;
        Say("items: " + string.Join(", ", m.item.item_state));
        Say("views: " + string.Join(" > ", m.up_screen.shown));
        Say("text: " + (m.ui.text.Current?.text ?? ""));
        // Buttons are left out here and listed under "can press"; a name shared by several objects
        // is listed once.
        Say("can tap: " + string.Join(", ", Player.Objects.Where(o => (o.GetComponent<Collider>() != null || o.GetComponent<Collider2D>() != null) && !builder.Buttons.Any(b => b.obj == o) && Tappable(o, m)).Select(o => o.name).Distinct()));
        Say("can press: " + string.Join(", ", builder.Buttons.Where(b => Tappable(b.obj, m)).Select(b => b.location == null ? b.name : "move " + b.location)));
    }

    static void Say(string line) => Console.WriteLine(line);
}
