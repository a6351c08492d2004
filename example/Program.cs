/*
 * Runs the examples as a console program: Main starts a scene, then replays each input line as one
 * command on the live scene. Command splits the line into words and checks the word count and any
 * numeric or key argument. It then resolves object names through Find, dispatches to a Host call
 * or SendMessage, and runs one frame. Parse and lookup failures print one line and exceptions are
 * caught per line, so only quit or the end of input stops the loop.
 */
using System;
using System.Globalization;
using EnhancedUI.EnhancedScroller;
using UnityEngine;

/// <summary>
/// The host's part: registers the scenes and resources, loads a scene and plays commands on it.
/// </summary>
public static class Example
{
    public static void Setup()
    {
        // Start calls this every time, so each start resets the host and registers every scene
        // before any scene is loaded by name.
        Host.Reset();
        SharedResources.Register();
        CoverScene.Register();
        LoadingScene.Register();
        GarageScene.Register();
        LevelSelectScene.Register();
        IngameScene.Register();
        ControlsScene.Register();
    }

    public static void Start(string scene)
    {
        Setup();
        Host.LoadScene(scene);
        Host.Frame();
    }

    // Finds an object by name or Root/Child path: an active one first, else any object of the scene, inactive ones too.
    public static GameObject Find(string name)
    {
        // Because slash must be above 0, a leading slash is not read as a path; Transform.Find
        // follows any further slashes below the root found by name.
        int slash = name.IndexOf('/');
        if (slash > 0)
        {
            GameObject root = Find(name.Substring(0, slash));
            Transform child = root == null ? null : root.transform.Find(name.Substring(slash + 1));
            return child == null ? null : child.gameObject;
        }
        GameObject go = GameObject.Find(name);
        if (go != null)
        {
            return go;
        }
        // GameObject.Find returns only active objects, so this walks the hierarchy under the root
        // of every active transform, inactive descendants included, and returns the first name
        // match.
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            foreach (Transform c in t.root.GetComponentsInChildren<Transform>(true))
            {
                if (c.name == name)
                {
                    return c.gameObject;
                }
            }
        }
        return null;
    }

    static object Arg(string s)
    {
        int i;
        float f;
        // Integers are tried before floats, so "3" is sent as an int and "2.5" as a float;
        // anything else stays a string.
        if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
        {
            return i;
        }
        if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
        {
            return f;
        }
        return s;
    }

    static bool Num(string s, out float f)
    {
        return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);
    }

    // Only a paid purchase runs these: the message form refuses them, so the start gets no further than billing.
    static readonly string[] PaidOnly = { "BuySucceeded", "CashReward", "CarReward", "MapReward", "GiveFirstPurchaseReward" };

    static readonly string[] Commands = { "click", "key", "tilt", "press", "release", "drag", "enter", "exit", "wait", "screen", "quit" };

    /// <summary>
    /// Plays one command line, then one frame (a wait runs its own); false on quit.
    /// A bad command or an unknown object prints one line.
    /// </summary>
    public static bool Command(string line)
    {
        string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
        {
            return true;
        }
        string cmd = w[0].ToLowerInvariant();
        if (Array.IndexOf(Commands, cmd) < 0)
        {
            Console.WriteLine("unknown command: " + w[0]);
            return true;
        }
        // The count includes the command word itself: press and release need 4 (object, x, y);
        // drag, enter and exit need 3; click, key, tilt and wait need 2; screen and quit need 1.
        // Only click may run to 4 words, adding a message name and its argument.
        int need = cmd == "press" || cmd == "release" ? 4 : cmd == "drag" || cmd == "enter" || cmd == "exit" ? 3
            : cmd == "click" || cmd == "key" || cmd == "tilt" || cmd == "wait" ? 2 : 1;
        float x, y = 0f;
        int cells = 0;
        KeyCode key = KeyCode.None;
        // These parses only reject bad lines. y starts at 0 and keeps the value parsed from w[3],
        // while x is parsed again in the switch because the short-circuit leaves it not definitely
        // assigned.
        if (w.Length < need || w.Length > (cmd == "click" ? 4 : need)
            || (cmd == "tilt" || cmd == "wait") && !Num(w[1], out x)
            || (cmd == "press" || cmd == "release") && !(Num(w[2], out x) && Num(w[3], out y))
            || cmd == "drag" && !int.TryParse(w[2], out cells)
            || cmd == "key" && !Enum.TryParse(w[1], true, out key))
        {
            Console.WriteLine("bad command: " + line.Trim());
            return true;
        }
        GameObject go = null, other = null;
        // key, tilt and wait take no object, and screen and quit have no second word. Enter and
        // exit need both names to resolve, and the printed name is whichever lookup failed first.
        if (cmd != "key" && cmd != "tilt" && cmd != "wait" && w.Length > 1 && (go = Find(w[1])) == null
            || (cmd == "enter" || cmd == "exit") && (other = Find(w[2])) == null)
        {
            Console.WriteLine("no object: " + (go == null ? w[1] : w[2]));
            return true;
        }
        switch (cmd)
        {
            case "quit":
                return false;
            case "screen":
                Console.Write(Host.Screen());
                return true;
            case "wait":
                Num(w[1], out x);
                Host.Run(x);
                return true;
            case "click":
                // With only an object name, click goes through the host's button press. With a
                // message name it calls SendMessage on that object with the parsed argument or
                // null, so "click Garage Play" calls Garage.Play directly.
                if (w.Length == 2 && !Host.Click(go))
                {
                    Console.WriteLine("no active interactable Button on " + w[1]);
                }
                else if (w.Length > 2 && Array.Exists(PaidOnly, m => m.Equals(w[2], StringComparison.OrdinalIgnoreCase)))
                {
                    Console.WriteLine("refused: " + w[2] + " runs only after a paid purchase");
                }
                else if (w.Length > 2)
                {
                    go.SendMessage(w[2], w.Length > 3 ? Arg(w[3]) : null);
                }
                break;
            case "key":
                Host.PressKey(key);
                break;
            case "tilt":
                Num(w[1], out x);
                Host.Tilt(new Vector3(x, 0f, 0f));
                break;
            case "press":
            case "release":
                Num(w[2], out x);
                if (cmd == "press")
                {
                    Host.PointerDown(go, new Vector2(x, y), 0);
                }
                else
                {
                    Host.PointerUp(go, new Vector2(x, y), 0);
                }
                break;
            case "drag":
                EnhancedScroller scroller = go.GetComponent<EnhancedScroller>();
                if (scroller == null)
                {
                    Console.WriteLine("no EnhancedScroller on " + w[1]);
                    return true;
                }
                scroller.Drag(cells);
                break;
            case "enter":
            case "exit":
                Host.Trigger(go, other, cmd == "enter");
                break;
        }
        // Commands that break out of the switch run one frame here; quit, screen, wait and a drag
        // without a scroller return before this point.
        Host.Frame();
        return true;
    }

    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "Cover");
        Host.Run(0.1f);
        Console.Write(Host.Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Each line is echoed so the output reads as a transcript; an exception from one
            // command is printed and the loop goes on to the next line.
            Console.WriteLine("> " + line);
            try
            {
                if (!Command(line))
                {
                    break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e);
            }
        }
    }
}
