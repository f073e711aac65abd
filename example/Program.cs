// The example: plays the Unity player's part for the game's scripts. It points Resources at src/Resources,
// keeps PlayerPrefs in playerprefs.txt in the working folder, builds the scenes (Scenes.cs), loads Cover and
// then answers typed commands, one a line, from the console or a piped file ("help" lists them).
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Holds the console writer, the caught game log and the command loop. Most commands run one engine
/// frame after they act. "show", "wait", "load", "help" and "quit" return before that frame. Any
/// command that fails to parse or to find its objects returns without running a frame.
/// </summary>
public static class Program
{
    /// <summary>
    /// The field initializer runs before Main swaps Console.Out, so this keeps the terminal and Say
    /// still reaches it afterwards.
    /// </summary>
    static TextWriter output = Console.Out;           // the real console; Console.Out itself is caught
    /// <summary>
    /// Once Main redirects them, Console.Out and Console.Error both write here. Only Show empties
    /// it, so it grows until the next "show".
    /// </summary>
    static readonly StringWriter log = new StringWriter(); // what the game logs between two "show"s

    const string Help =
@"commands:
  load <scene>                   load a scene (Cover, SceneSelect, Garage, Loading, ingame) as its button does
  click <object> <method> [args] call a public method of the object's components, as a button wired to it
                                 (not the SDK's callbacks BuySucceeded and OnRewardAdCompleted)
  mode career|free|mission       choose the game mode (ModeInfo.NowModeInfo)
  key <KeyCode>                  press a key for one frame (Mouse0 = left mouse button)
  button <name>                  press an input button (e.g. Jump) for one frame
  axis <name> <value>            hold an input axis (e.g. Horizontal, Vertical) for one frame
  enter <trigger> <other>        the physics engine reports <other> entering <trigger>
  exit <trigger> <other>         ... and leaving it
  move <object> <x> <y> <z>      put an object (a body) at a position
  stop <object>                  zero the velocity of the object's Rigidbody
  wait <seconds>                 run frames for that long
  show [object]                  the user, mode, active panels and log since the last show; or one object
  help, quit
objects are named by name or by path (Parent/Child) among the active objects; Name#2 is the second
of that name; ""quotes"" hold a name with spaces; a line starting with # is a comment.";

    public static int Main(string[] args)
    {
        // With the invariant culture, "0.5" parses as one half for axis, move and wait, and
        // numbers print with a point, whatever the machine's locale.
        System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        // The redirection comes first so that everything later goes to the log instead of the
        // terminal, including FindResources' "not found" line and the scene's start-up output.
        Console.SetOut(log);
        Console.SetError(log);
        // This must be set before Scenes.Register, which reads the Car and LevelData records to
        // decide which prefabs exist.
        EngineHost.ResourcesFolder = FindResources();
        EngineHost.PlayerPrefsFile = Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.txt");
        Scenes.Register();
        Application.LoadLevel("Cover");
        // Half a second of frames lets Cover's start-up run before the first prompt appears.
        Run(() => EngineHost.Step(0.5f));
        Say("scene " + Application.loadedLevelName + " - type help for the commands");
        // When input is piped from a file, each command is echoed so that the transcript shows it
        // above its output.
        bool echo = Console.IsInputRedirected;
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            if (echo) Say("> " + line);
            // Words are split at spaces; "a name with spaces" is one word.
            var words = System.Text.RegularExpressions.Regex.Matches(line, "\"([^\"]*)\"|\\S+").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
            // Command returns false only for "quit". The end of input also ends the loop.
            if (words.Length > 0 && !Command(words)) break;
        }
        // The exit code is 0 whether the input ran out or "quit" was typed.
        return 0;
    }

    /// <summary>
    /// The flush makes each line appear at once even when stdout is a pipe.
    /// </summary>
    static void Say(string text) { output.WriteLine(text); output.Flush(); }

    public static string FindResources()
    {
        // The working folder, the binaries' folder (which may be outside the tree), then the folder this was built from.
        foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory, Path.GetDirectoryName(SourceFile()) })
            for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
            {
                // From a working folder of /a/b/example, this tries /a/b/example/src/Resources,
                // then /a/b/src/Resources, then /a/src/Resources, and so on up to the root, before
                // moving to the next start folder.
                string path = Path.Combine(dir.FullName, "src", "Resources");
                if (Directory.Exists(path)) return path;
            }
        // Console is already redirected here, so this message lands in the log and appears at the
        // first "show". The fallback is a relative folder under the working folder.
        Console.WriteLine("src/Resources not found");
        return "Resources";
    }

    /// <summary>
    /// The compiler fills in this source file's own path at the call site, so FindResources can
    /// start from the folder the code was built from.
    /// </summary>
    static string SourceFile([System.Runtime.CompilerServices.CallerFilePath] string path = "") => path;

    // Runs game frames; an exception thrown out of them is reported and the example goes on.
    static void Run(Action frames)
    {
        // Reflection wraps a method's exception in an outer exception, so the inner one is
        // reported when there is one. Only one level is unwrapped.
        try { frames(); }
        catch (Exception e) { Say("error: " + (e.InnerException ?? e).GetType().Name + ": " + (e.InnerException ?? e).Message); }
    }

    static bool Command(string[] w)
    {
        // Only the command word is lowercased. Object names, methods and arguments keep their
        // case.
        string c = w[0].ToLowerInvariant();
        GameObject a = null, b = null;
        float x = 0, y = 0, z = 0;
        // This first pass checks only word counts. For axis and move it also parses the numbers
        // into x, y and z, which are used later. "move Bus 1 2" fails here because move needs five
        // words.
        bool ok = c switch
        {
            "load" or "mode" or "key" or "button" or "wait" or "stop" => w.Length == 2,
            "click" => w.Length >= 3,
            "axis" => w.Length == 3 && float.TryParse(w[2], out x),
            "enter" or "exit" => w.Length == 3,
            "move" => w.Length == 5 && float.TryParse(w[2], out x) && float.TryParse(w[3], out y) && float.TryParse(w[4], out z),
            "show" => w.Length <= 2,
            "help" or "quit" => w.Length == 1,
            _ => false,
        };
        // Returning true keeps the loop reading lines.
        if (!ok) { Say("can't read '" + string.Join(" ", w) + "' (help lists the commands)"); return true; }
        // Objects are resolved before anything acts. Find prints its own message and the command
        // then ends without a frame.
        if (c is "click" or "move" or "stop" or "enter" or "exit" || (c == "show" && w.Length == 2))
        {
            if ((a = Find(w[1])) == null) return true;
            if (c is "enter" or "exit" && (b = Find(w[2])) == null) return true;
        }
        switch (c)
        {
            case "help": Say(Help); return true;
            case "quit": return false;
            case "show": Run(() => { if (a != null) ShowObject(a); else Show(); }); return true;
            case "wait":
                // x is reused for the seconds. A negative or non-numeric value is refused before
                // any frames run.
                if (!float.TryParse(w[1], out x) || x < 0) { Say("can't read the seconds '" + w[1] + "'"); return true; }
                Run(() => EngineHost.Step(x));
                return true;
            case "load":
                // Only the registered scene names are accepted. A load then runs a tenth of a
                // second of frames instead of the single frame at the end.
                if (!Scenes.Names.Contains(w[1])) { Say("no scene '" + w[1] + "' (" + string.Join(", ", Scenes.Names) + ")"); return true; }
                Application.LoadLevel(w[1]);
                Run(() => EngineHost.Step(0.1f));
                return true;
            case "mode":
                // Enum.TryParse also accepts numeric text such as "7", so IsDefined is needed to
                // refuse numbers that are not a named mode.
                if (!Enum.TryParse(w[1], true, out ModeInfo.ModeType mode) || !Enum.IsDefined(mode)) { Say("no mode '" + w[1] + "' (career, free, mission)"); return true; }
                ModeInfo.GetSington().NowModeInfo = mode;
                break;
            case "key":
                if (!Enum.TryParse(w[1], true, out KeyCode key) || !Enum.IsDefined(key)) { Say("no KeyCode '" + w[1] + "'"); return true; }
                EngineHost.PressKey(key);
                // Mouse0 through Mouse6 are consecutive KeyCodes, so Mouse2 becomes mouse button
                // 2. Both the key and the mouse button are pressed for that frame.
                if (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse6) EngineHost.PressMouseButton(key - KeyCode.Mouse0);
                break;
            case "button": EngineHost.PressButton(w[1]); break;
            case "axis": EngineHost.SetAxis(w[1], x); break;
            case "enter": EngineHost.TriggerEnter(a, b); break;
            case "exit": EngineHost.TriggerExit(a, b); break;
            case "move": a.transform.position = new Vector3(x, y, z); break;
            case "stop":
                var body = a.GetComponent<Rigidbody>();
                if (body == null) { Say(a.name + " has no Rigidbody"); return true; }
                body.velocity = Vector3.zero;
                body.angularVelocity = Vector3.zero;
                break;
            case "click":
                if (!Click(a, w[2], w.Skip(3).ToArray())) return true;
                break;
        }
        // This single frame is what lets the game react to a key, trigger, move or click.
        Run(EngineHost.Frame);
        return true;
    }

    // Active objects only, as a scene's buttons and colliders are: by full path, path end or name, or a
    // mission node by its node name (it is renamed "<name>--Running..."); "#2" takes the second match.
    static GameObject Find(string name)
    {
        // "Bus#2" becomes name "Bus" with nth 2. "#2" alone keeps its whole text because the hash
        // must come after the first character. In "Bus#0" or "Bus#x" the suffix does not yield a
        // positive number, so the whole text is the name and nth is reset to 1.
        int nth = 1, hash = name.LastIndexOf('#');
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out nth) && nth > 0) name = name.Substring(0, hash);
        else nth = 1;
        // Going through Transform reaches every active GameObject, since each one has a Transform.
        var all = UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).ToList();
        var rules = new Func<GameObject, bool>[] { g => PathOf(g) == name, g => name.Contains('/') && PathOf(g).EndsWith("/" + name),
            g => g.name == name, g => g.name.StartsWith(name + "--") };
        foreach (var rule in rules)
        {
            var found = all.Where(rule).ToList();
            // nth counts within one rule only. When a stricter rule has fewer matches than nth,
            // the next rule is counted from the start.
            if (found.Count >= nth) return found[nth - 1];
        }
        Say("no active object '" + name + (nth > 1 ? "#" + nth : "") + "'");
        return null;
    }

    static string PathOf(GameObject g)
    {
        string path = g.name;
        // Walks up the parents, so CloseHelp under Help under Canvas gives
        // "Canvas/Help/CloseHelp".
        for (var t = g.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
        return path;
    }

    // A button wired to a method of one of the object's components, with its static arguments if any
    // (an event argument the method takes is left null). A button reaches public methods only, and
    // never the SDK's own callbacks (BuySucceeded, OnRewardAdCompleted): only the SDK calls those; nor
    // one on a panel scaled to nothing (hidden), as a pointer can't hit it.
    public static bool Click(GameObject target, string method, string[] args)
    {
        // Non-public methods are looked up too, so a private match can be reported as refused
        // rather than as missing.
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        bool refused = false;
        // lossyScale includes every ancestor's scale, so a child of a panel scaled to zero is
        // refused as well.
        if (target.transform.lossyScale == Vector3.zero) { Say(target.name + " is not on show (a hidden panel's)"); return false; }
        // Each class in a component's chain is searched with DeclaredOnly, so every declaration is
        // seen once and a subclass's override is found before its base.
        foreach (var comp in target.GetComponents<Component>())
            for (var type = comp.GetType(); type != null && type != typeof(Component); type = type.BaseType)
                foreach (var m in type.GetMethods(flags | BindingFlags.DeclaredOnly).Where(m => m.Name == method))
                {
                    // GetBaseDefinition also catches subclass overrides of SDKComponent's
                    // callbacks. The search goes on after a refusal, so another public overload
                    // can still match.
                    if (!m.IsPublic || m.GetBaseDefinition().DeclaringType == typeof(SDKComponent)) { refused = true; continue; }
                    var ps = m.GetParameters();
                    // The counts must match, with one exception: no arguments is allowed when
                    // every parameter is a reference type. For example, a method taking one
                    // event-data argument is then called with null.
                    if (ps.Length != args.Length && !(args.Length == 0 && ps.All(p => !p.ParameterType.IsValueType))) continue;
                    var values = new object[ps.Length];
                    for (int i = 0; i < args.Length; i++)
                    {
                        var t = ps[i].ParameterType;
                        // Enums are parsed by name, ignoring case. Other types go through
                        // Convert.ChangeType with the invariant culture, so "3" fills an int
                        // parameter and "1.5" a float.
                        try { values[i] = t.IsEnum ? Enum.Parse(t, args[i], true) : Convert.ChangeType(args[i], t, System.Globalization.CultureInfo.InvariantCulture); }
                        catch { Say("can't read '" + args[i] + "' as " + t.Name); return false; }
                    }
                    // Only the first usable match is called. True is returned even if the method
                    // threw, because Run has already reported the exception.
                    Run(() => m.Invoke(comp, ps.Length == 0 ? null : values));
                    return true;
                }
        Say(refused ? target.name + "'s " + method + " is not a button's to call (private, or the SDK's own callback)"
            : target.name + " has no " + method + " taking " + args.Length + " argument(s) on its components");
        return false;
    }

    static void Show()
    {
        // The game's Main class is written with global:: because inside Program the name Main
        // means this class's own entry method.
        var user = global::Main.Sington().GetUserData();
        Say("money " + user.money + "  diamond " + user.diamond + "  exp " + user.exp + "  level " + user.nowlevel + "  car " + user.nowcar);
        Say("mode " + ModeInfo.GetSington().NowModeInfo + "  scene " + Application.loadedLevelName + "  time scale " + Time.timeScale);
        // The panels are the UITweens on show; each lists the texts that are its own (not a nested panel's).
        foreach (var panel in UnityEngine.Object.FindObjectsOfType<UITween>().Where(p => p.transform.lossyScale != Vector3.zero).OrderBy(p => PathOf(p.gameObject)))
        {
            // A text is listed only when its nearest UITween ancestor is this panel. Disabled
            // texts and empty ones are dropped.
            var texts = panel.GetComponentsInChildren<UnityEngine.UI.Text>().Where(t => t.enabled && t.text.Length > 0 && t.GetComponentInParent<UITween>() == panel);
            // Each text is labelled with its path relative to the panel. Panel Canvas/Win with
            // text Canvas/Win/Diamond gives "[Diamond]".
            Say("panel " + PathOf(panel.gameObject) + string.Concat(texts.Select(t => "  [" + PathOf(t.gameObject).Substring(PathOf(panel.gameObject).Length + 1) + "] " + t.text.Replace("\n", " "))));
        }
        // The log is read and then cleared, so the next "show" lists only what was logged after
        // this one.
        string text = log.ToString();
        log.GetStringBuilder().Clear();
        if (text.Length > 0) Say("log:\n" + text.TrimEnd());
    }

    static void ShowObject(GameObject g)
    {
        Say(PathOf(g) + "  tag " + g.tag + "  position " + g.transform.position + "  rotation " + g.transform.eulerAngles + "  scale " + g.transform.localScale);
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        // Transform is skipped because its position, rotation and scale are already on the first
        // line.
        foreach (var comp in g.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            Say("  " + comp.GetType().Name);
            // The walk stops at Component, Behaviour and MonoBehaviour. For engine types it lists
            // their public indexless properties. For game types it lists public fields and
            // [SerializeField] fields.
            for (var type = comp.GetType(); type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                if (type.Assembly == typeof(Component).Assembly) // an engine holder: its public properties
                    foreach (var p in type.GetProperties(flags).Where(p => p.GetMethod != null && p.GetMethod.IsPublic && p.GetIndexParameters().Length == 0))
                        Say("    " + p.Name + " = " + Value(p.GetValue(comp), 0));
                else
                    foreach (var f in type.GetFields(flags).Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                        Say("    " + f.Name + " = " + Value(f.GetValue(comp), 0));
            }
        }
        Say("  children: " + string.Join(", ", Enumerable.Range(0, g.transform.childCount).Select(i => g.transform.GetChild(i).name)));
    }

    static string Value(object v, int depth)
    {
        // Unity's overloaded == makes a destroyed Text compare equal to null, so a destroyed Text
        // falls through to the next check and prints "null".
        if (v is UnityEngine.UI.Text text && text != null) return text.name + " \"" + text.text + "\"";
        if (v is UnityEngine.Object o) return o == null ? "null" : o.name + " (" + o.GetType().Name + ")";
        if (v == null) return "null";
        if (v is string s) return "\"" + s + "\"";
        // Only a top-level collection is expanded, because items are printed at depth 1. A
        // twelve-item list prints eight items and then ", ... 12". A string never gets here
        // because it was handled above.
        if (v is IEnumerable list && depth == 0)
        {
            var items = list.Cast<object>().ToList();
            return "[" + string.Join(", ", items.Take(8).Select(i => Value(i, 1))) + (items.Count > 8 ? ", ... " + items.Count : "") + "]";
        }
        // Any value with a string Key property prints as its type name and key instead of
        // ToString.
        var key = v.GetType().GetProperty("Key");
        if (key != null && key.PropertyType == typeof(string)) return v.GetType().Name + " " + key.GetValue(v);
        return v.ToString();
    }
}
