// Does the engine's part for the game's scripts: builds the scenes in code (Scenes.cs), starts the start
// scene, and turns typed commands, one a line, into the player's taps, the car's triggers and time passing.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Reads commands until input ends or a line reads quit, echoing each first; the scores URL
    /// comes from LEVEL_SCORES_API_URL or a local default, and the first argument picks the start
    /// scene.
    /// </summary>
    public static void Main(string[] args)
    {
        Start(Environment.GetEnvironmentVariable("LEVEL_SCORES_API_URL") ?? "http://127.0.0.1:5080", args.Length > 0 ? args[0] : "Policy");
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine("> " + line);
            Command(line);
        }
    }

    /// <summary>
    /// Scenes.Register hands the engine the builders by scene name, so it comes before LoadLevel
    /// asks for one by name.
    /// </summary>
    public static void Start(string levelScoresApiUrl, string scene)
    {
        Engine.Clear();
        Scenes.Register(levelScoresApiUrl);
        Application.LoadLevel(scene);
        Engine.Frame();
        Engine.Frame();
    }

    public static void Command(string line)
    {
        // Splits into at most three parts, so the third keeps its spaces: "set Timer speed 2"
        // gives set, Timer and "speed 2", which Set splits again into field and value.
        var words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        var verbs = new[] { "wait", "show", "click", "type", "enter", "set" };
        // The object is the word after a known verb, else the first word: "GameController Reset"
        // falls to the default case and calls Reset; wait takes no object.
        var named = words.Length < 2 || words[0] == "wait" ? null : verbs.Contains(words[0]) ? words[1] : words[0];
        var target = named == null ? null : Find(named);
        // A lone word other than wait or show has no object and is refused; show alone prints the
        // whole screen.
        if (words.Length == 0 || (named == null && words[0] != "wait" && words[0] != "show")) Console.WriteLine("unknown command: " + line);
        else if (named != null && target == null) Console.WriteLine("no such object in the scene: " + named);
        else
        {
            try
            {
                switch (words[0])
                {
                    // Invariant culture, so "0.5" reads as 0.5 whatever the machine's locale.
                    case "wait": Engine.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture)); break;
                    case "show": Console.WriteLine(target != null ? Describe(target) : Screen()); break;
                    case "click": Click(target); break;
                    case "type": Type(target, words.Length > 2 ? words[2] : ""); break;
                    // The collider comes from the first object tagged Car, active ones first; with
                    // none found the null lookup throws and is reported below.
                    case "enter": Engine.SendMessage(target, "OnTriggerEnter", Find("Car", true).GetComponent<Collider>()); break;
                    case "set": Set(target, words[2].Split(' ')[0], words[2].Split(' ')[1]); break;
                    default: Call(target, words[1], words.Length > 2 ? words[2] : null); break;
                }
            }
            catch (Exception e)
            {
                // Methods invoked by reflection wrap their exception in a
                // TargetInvocationException, so the inner one carries the useful message.
                Console.WriteLine("Exception: " + (e.InnerException ?? e).Message);
            }
        }
        // A frame runs after every line, refused or failed ones included.
        Engine.Frame();
    }

    /// <summary>An active object by name or by the end of its path (a/b/c); else an inactive one; or by tag.</summary>
    public static GameObject Find(string name, bool byTag = false)
    {
        // Matching "/" plus the path keeps whole names: "Top/Name" matches Panel/Top/Name, but
        // "Name" does not match Panel/TrackName.
        var found = Engine.AliveObjects().Where(o => byTag ? o.tag == name : o.name == name || ("/" + Path(o)).EndsWith("/" + name)).ToList();
        return found.FirstOrDefault(o => o.activeInHierarchy) ?? found.FirstOrDefault();
    }

    static string Path(GameObject o) { return o.transform.parent == null ? o.name : Path(o.transform.parent.gameObject) + "/" + o.name; }

    static void Click(GameObject target)
    {
        // A Toggle flips; anything else must carry a Button, or the null component throws and
        // Command prints the exception.
        var toggle = target.GetComponent<Toggle>();
        if (toggle != null) toggle.isOn = !toggle.isOn;
        else target.GetComponent<Button>().onClick.Invoke();
    }

    static void Type(GameObject target, string text)
    {
        var input = target.GetComponent<InputField>();
        if (input != null) input.text = text;
        else target.GetComponent<Text>().text = text;
    }

    static void Set(GameObject target, string field, string value)
    {
        // Sets the first component's public field of that name, converting the text in invariant
        // culture, so "2" becomes 2 for an int field.
        foreach (var c in target.GetComponents<Component>())
        {
            var f = c.GetType().GetField(field);
            if (f == null) continue;
            f.SetValue(c, Convert.ChangeType(value, f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
            return;
        }
        Console.WriteLine("no field " + field + " on " + target.name);
    }

    static void Call(GameObject target, string method, string argument)
    {
        // Only methods with exactly this many parameters match, none without an argument and one
        // with it; overloads of other arity are passed over.
        var count = argument == null ? 0 : 1;
        foreach (var c in target.GetComponents<Component>())
        {
            var m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == count);
            if (m == null) continue;
            var args = count == 0 ? new object[0] : new[] { Convert.ChangeType(argument, m.GetParameters()[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) };
            m.Invoke(c, args);
            return;
        }
        Console.WriteLine("no method " + method + " on " + target.name);
    }

    static bool Visible(GameObject o)
    {
        // Walks from the object up to the root; any SlideAppearPanel on the way that is not shown
        // hides it, even when active.
        for (var t = o.transform; t != null; t = t.parent)
        {
            var panel = t.GetComponent<SlideAppearPanel>();
            if (panel != null && !Shown(panel)) return false;
        }
        return o.activeInHierarchy;
    }

    static bool Shown(SlideAppearPanel panel)
    {
        // Compared as the same Transform; a panel whose target is already its inactive position
        // counts as hidden even while still sliding out.
        return panel._panelSmothMovement.target == panel.PanelActivePosition || panel._panelSmothMovement.target == panel.PanelOnKeyboardVisiblePosition;
    }

    static string Screen()
    {
        var lines = new List<string>();
        foreach (var o in Engine.AliveObjects().Where(Visible))
        {
            // Panels and windows are listed by name; texts only when enabled and non-empty, with
            // their path to tell same-named ones apart.
            if (o.GetComponent<SlideAppearPanel>() != null || Scenes.Windows.Contains(o)) lines.Add("[on] " + o.name);
            var text = o.GetComponent<Text>();
            if (text != null && text.enabled && text.text != "") lines.Add(Path(o) + ": " + text.text);
        }
        return string.Join(Environment.NewLine, lines);
    }

    static string Describe(GameObject o)
    {
        var text = o.GetComponent<Text>();
        var image = o.GetComponent<Image>();
        // Appends every public primitive field of each MonoBehaviour, such as int, float and bool;
        // strings and references are left out.
        return Path(o) + (o.activeInHierarchy ? " (active)" : " (inactive)") + " at " + o.transform.position + " rotation " + o.transform.eulerAngles
            + (text != null ? " text \"" + text.text + "\" colour " + text.color : "") + (image != null && image.sprite != null ? " sprite " + image.sprite.name : "")
            + string.Concat(o.GetComponents<MonoBehaviour>().SelectMany(c => c.GetType().GetFields().Where(f => f.FieldType.IsPrimitive)
                .Select(f => " " + f.Name + " " + f.GetValue(c))));
    }
}
