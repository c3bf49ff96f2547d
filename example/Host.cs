/*
 * Drives the game without a player, from standard input. MakeScene builds "UI Root" with its child
 * "Manager" and sets SetPrefabValues as the engine's BeforeAwake hook before any object exists.
 * Main then reads one command per line, passes it to Execute, and runs frames after it. Execute
 * turns each command into an engine call: Find and Call resolve object paths, Print walks the
 * active hierarchy, and open and send go through AssetManager and ApplicationFacade. Execute reads
 * root and manager, so MakeScene must run before any command. A failing command prints its error
 * and the loop reads the next line.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;

// The host's part: makes the scene, fills the two prefabs' values, runs frames and reads commands from standard input.
public static class Host
{
    const string Help =
        "show                          print the active objects under UI Root\n" +
        "click PATH                    click an object: click /UI Root/Manager/Login(Clone)/Button\n" +
        "drag PATH DX DY               drag on an object: drag /UI Root/Manager/NewCreateRoleContent(Clone)/bgObjBtn 5 0\n" +
        "call PATH Method [args]       PATH ends before the first word naming a public method (with that many args)\n" +
        "                              of one of its components; an arg with spaces is quoted: \"two words\"\n" +
        "open PrefabPath               instantiate a prefab under Manager: open Prefabs/SkillUIContent\n" +
        "wait [frames]                 run frames (default 30, 10 ms each)\n" +
        "send Notification [k=v ...]   send a facade notification with Params: send ShowTipPanel text=hello\n" +
        "help, quit";

    /// <summary>
    /// Set by MakeScene; show prints from root, and open puts new copies under manager.
    /// </summary>
    static GameObject root, manager;

    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        MakeScene();
        // Gives the scene five frames before the first command is read.
        Run(5);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with '#' are skipped without echo, so a script file
            // can hold comments.
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            Console.WriteLine("> " + line);
            // The command is the text before the first space; the trimmed remainder is its
            // argument string, or empty when there is no space.
            int sp = line.IndexOf(' ');
            string cmd = sp < 0 ? line : line.Substring(0, sp);
            string rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
            if (cmd == "quit")
                break;
            try
            {
                Execute(cmd, rest);
                // Frames run only if Execute succeeds. "wait" with no number runs 30, "wait 100"
                // runs 100 (about one second at 10 ms each), and every other command runs 5. A
                // non-numeric count throws FormatException, which is printed below.
                Run(cmd == "wait" ? (rest.Length > 0 ? int.Parse(rest) : 30) : 5);
            }
            catch (Exception e)
            {
                // Call reaches methods through MethodInfo.Invoke, which wraps their exceptions;
                // unwrapping prints the invoked method's own exception type and message.
                if (e is TargetInvocationException && e.InnerException != null)
                    e = e.InnerException;
                Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
            }
        }
        Environment.Exit(0);
    }

    // The scene: "UI Root" with its child "Manager", which carries the start component.
    public static void MakeScene()
    {
        // The hook is assigned before any GameObject is created, so it is already in place when
        // GameStart and later prefab copies are made.
        Engine.BeforeAwake = SetPrefabValues;
        root = new GameObject("UI Root");
        root.AddComponent<UIRoot>();
        manager = new GameObject("Manager");
        manager.transform.parent = root.transform;
        manager.AddComponent<GameStart>();
    }

    /// <summary>
    /// Each frame is one Engine.Frame followed by a 10 ms sleep.
    /// </summary>
    static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
            Thread.Sleep(10);
        }
    }

    // The prefabs' own values, which a blank placeholder lacks: the carousel sprites are named by role id
    // (centre "2"), and the skill screen's three tabs are each a sprite and a button.
    static void SetPrefabValues(GameObject copy)
    {
        foreach (NewCreateRoleContent c in copy.GetComponents<NewCreateRoleContent>())
        {
            c.leftRole.name = "1";
            c.selectedRole.name = "2";
            c.rightRole.name = "3";
        }
        foreach (SkillUIContent c in copy.GetComponents<SkillUIContent>())
        {
            c.btnMenuS = new UISprite[3];
            c.btnMenuB = new UIButton[3];
            for (int i = 0; i < 3; i++)
            {
                // Looks up the children "btnMenu/1" to "btnMenu/3" and adds a sprite and a button
                // to each, filling the two arrays in tab order.
                GameObject tab = c.transform.Find("btnMenu/" + (i + 1)).gameObject;
                c.btnMenuS[i] = tab.AddComponent<UISprite>();
                c.btnMenuB[i] = tab.AddComponent<UIButton>();
            }
        }
    }

    static void Execute(string cmd, string rest)
    {
        switch (cmd)
        {
            case "show":
                Print(root.transform, 0);
                break;
            case "click":
                Engine.Click(Find(rest));
                break;
            case "drag":
                // Splits on single spaces and uses the last two tokens as DX and DY, so the path
                // may contain spaces. Example: "/UI Root/Manager/X 5 0" gives the path "/UI
                // Root/Manager/X" with dx 5 and dy 0.
                string[] d = rest.Split(' ');
                GameObject target = Find(string.Join(" ", d, 0, d.Length - 2));
                // Parses with the invariant culture so "0.5" works under any locale. The drag
                // handler is called directly, without going through the engine.
                UIEventListener.Get(target).onDrag(target, new Vector2(float.Parse(d[d.Length - 2], CultureInfo.InvariantCulture), float.Parse(d[d.Length - 1], CultureInfo.InvariantCulture)));
                break;
            case "call":
                // Each token is either a quoted run or a run of non-spaces, with its quotes
                // stripped: /UI Root/Manager Foo "two words" gives /UI, Root/Manager, Foo and "two
                // words" without quotes.
                Call(Regex.Matches(rest, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray());
                break;
            case "open":
                // fresh is true, so every open makes a new copy even if one already exists.
                GameObject go = AssetManager.GetInstances().GetGameObject(rest, true);
                go.transform.parent = manager.transform;
                Console.WriteLine("opened /UI Root/Manager/" + go.name);
                break;
            case "send":
                Params p = new Params();
                // Skips the first token, which is the notification name. Each later token is split
                // at its first '=' only, so a value may contain '='. A token without '=' throws,
                // and Main prints the error.
                foreach (string pair in rest.Split(' ', StringSplitOptions.RemoveEmptyEntries).Skip(1))
                {
                    string[] kv = pair.Split('=', 2);
                    int n;
                    // Values that parse as int are stored as boxed ints, and all others as
                    // strings.
                    p.Set(kv[0], int.TryParse(kv[1], out n) ? (object)n : kv[1]);
                }
                ApplicationFacade.GetInstance().SendNotification(rest.Split(' ')[0], p);
                break;
            case "wait":
                break;
            case "help":
                Console.WriteLine(Help);
                break;
            default:
                Console.WriteLine("unknown command (try help)");
                break;
        }
    }

    static GameObject Find(string path)
    {
        // GameObject.Find only returns active objects, hence the "no active object" message.
        GameObject go = GameObject.Find(path);
        if (go == null)
            throw new ArgumentException("no active object " + path);
        return go;
    }

    /// <summary>
    /// Tries ever longer path prefixes, from words[0] alone up to all but the last word. At each
    /// prefix i, words[i] is the method name and the rest are its arguments. With /UI,
    /// Root/Manager, Foo, x: "/UI" is not found; "/UI Root/Manager" is found, and Foo is called
    /// with one argument "x". An object that lacks the method lets the search go on to longer
    /// prefixes.
    /// </summary>
    static void Call(string[] words)
    {
        for (int i = 1; i < words.Length; i++)
        {
            GameObject go = GameObject.Find(string.Join(" ", words, 0, i));
            if (go == null)
                continue;
            string[] args = words.Skip(i + 1).ToArray();
            foreach (Component c in go.GetComponents<Component>())
            {
                // Takes the first public instance method with that name and argument count;
                // overloads that differ only in parameter types are not told apart.
                MethodInfo m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                    .FirstOrDefault(x => x.Name == words[i] && x.GetParameters().Length == args.Length);
                if (m == null)
                    continue;
                ParameterInfo[] ps = m.GetParameters();
                object[] values = new object[args.Length];
                for (int j = 0; j < args.Length; j++)
                {
                    Type t = ps[j].ParameterType;
                    // Enum arguments are matched by name, ignoring case; all others go through
                    // Convert.ChangeType with the invariant culture.
                    values[j] = t.IsEnum ? Enum.Parse(t, args[j], true) : Convert.ChangeType(args[j], t, CultureInfo.InvariantCulture);
                }
                object result = m.Invoke(c, values);
                if (m.ReturnType != typeof(void))
                    Console.WriteLine("= " + result);
                return;
            }
        }
        Console.WriteLine("no object with such a method (try help)");
    }

    static void Print(Transform t, int depth)
    {
        // An inactive object is skipped together with its whole subtree.
        if (!t.gameObject.activeInHierarchy)
            return;
        // Each line is indented two spaces per depth, then shows the object's name and the state
        // of its widgets.
        StringBuilder sb = new StringBuilder(new string(' ', depth * 2) + t.name);
        foreach (UILabel l in t.gameObject.GetComponents<UILabel>())
            if (!string.IsNullOrEmpty(l.text))
                sb.Append(" \"" + (l.text ?? "").Replace("\n", "\\n") + "\"");
        foreach (UISprite s in t.gameObject.GetComponents<UISprite>())
            sb.Append(" sprite=" + s.spriteName);
        foreach (UISlider v in t.gameObject.GetComponents<UISlider>())
            sb.Append(" slider=" + v.value);
        foreach (UIToggle g in t.gameObject.GetComponents<UIToggle>())
            sb.Append(" toggle=" + (g.value ? "on" : "off"));
        Console.WriteLine(sb);
        for (int i = 0; i < t.childCount; i++)
            Print(t.GetChild(i), depth + 1);
    }
}
