/*
 * Reads commands from standard input, one per line, until a "quit" line, the end of input or
 * EngineLoop.QuitRequested. Each line is split into words and handled by Run, and then exactly one
 * frame is run, whether the command worked or not. Taps are found by reflection: the first
 * component whose class or object name matches is searched for a public method of that name,
 * looking at active objects first and then at hidden ones. If neither has it, a SetActive fallback
 * is tried. The "screen" command prints the active object tree.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The console host: plays Unity's part for the scripts. It registers the scenes, starts on
/// "Splash", runs the stand-in's player loop in simulated time and reads one command a line.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        EngineLoop.RegisterScene("Splash", Scenes.BuildSplash);
        EngineLoop.RegisterScene("Menu", Scenes.BuildMenu);
        EngineLoop.RegisterScene("Game", GameScene.Build);
        EngineLoop.LoadScene("Splash");
        string line;
        // QuitRequested is checked before reading, so a quit raised by a script during a frame
        // ends the loop without waiting for another line.
        while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit")
                break;
            try
            {
                // RemoveEmptyEntries stops repeated spaces from making empty words; a blank line
                // gives no words, but its frame still runs.
                Run(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine("bad command: " + line);
            }
            EngineLoop.Frame();
        }
        // Unity writes the preferences when the program quits.
        PlayerPrefs.Save();
        return 0;
    }

    private static float Number(string s)
    {
        // InvariantCulture makes "1.5" parse the same on every machine; "1,5" throws
        // FormatException and is reported as a bad command.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    private static void Run(string[] words)
    {
        if (words.Length == 0)
            return;
        switch (words[0])
        {
            case "wait":
                EngineLoop.Run(Number(words[1]));
                break;
            case "tap":
                // The optional third word is an integer argument, as in "tap Target.SetActive 0".
                Tap(words[1], words.Length > 2 ? int.Parse(words[2]) : (int?)null);
                break;
            case "touch":
                // Any phase word other than "began" or "moved" counts as Ended.
                var phase = words[1] == "began" ? TouchPhase.Began : words[1] == "moved" ? TouchPhase.Moved : TouchPhase.Ended;
                EngineLoop.QueueTouch(phase, new Vector2(Number(words[2]), Number(words[3])));
                break;
            case "swipe":
                // The three phases are one frame apart; the Ended touch is handled by the frame
                // Main runs after Run returns, so a swipe spans three frames.
                EngineLoop.QueueTouch(TouchPhase.Began, new Vector2(Number(words[1]), Number(words[2])));
                EngineLoop.Frame();
                EngineLoop.QueueTouch(TouchPhase.Moved, new Vector2(Number(words[3]), Number(words[4])));
                EngineLoop.Frame();
                EngineLoop.QueueTouch(TouchPhase.Ended, new Vector2(Number(words[3]), Number(words[4])));
                break;
            case "key":
                // Any words after "key" are ignored; it always queues an Escape key-up.
                EngineLoop.QueueKeyUp(KeyCode.Escape);
                break;
            case "screen":
                foreach (GameObject root in EngineLoop.SceneRoots())
                    Print(root, "");
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    /// <summary>
    /// A button press: the public method on the first active component whose type name or object
    /// name is the target, with the int argument where given. Where no active one has it, a hidden
    /// one is pressed, as a Unity button reaches its target whatever the target's state.
    /// </summary>
    private static void Tap(string button, int? arg)
    {
        // LastIndexOf lets the target contain dots, so "A.B.Show" targets "A.B". Without a dot,
        // Substring(0, -1) throws and the line is reported as a bad command.
        int dot = button.LastIndexOf('.');
        string target = button.Substring(0, dot), method = button.Substring(dot + 1);
        // A component that has its own public SetActive method is used before the fallback; a
        // nonzero argument means show.
        if (!Tap(target, method, arg, false) && !Tap(target, method, arg, true)
            && !(method == "SetActive" && arg.HasValue && SetActive(target, arg.Value != 0)))
            Console.WriteLine("no button " + button);
    }

    /// <summary>A button's inspector event that hides or shows an object found by its name.</summary>
    private static bool SetActive(string name, bool active)
    {
        foreach (GameObject root in EngineLoop.AllRoots())
        {
            foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
            {
                // Only the first object with this name, in tree order, changes, even when names
                // repeat.
                if (t.gameObject.name != name)
                    continue;
                t.gameObject.SetActive(active);
                return true;
            }
        }
        return false;
    }

    private static bool Tap(string target, string method, int? arg, bool includeInactive)
    {
        foreach (GameObject root in EngineLoop.AllRoots())
        {
            foreach (MonoBehaviour c in root.GetComponentsInChildren<MonoBehaviour>(includeInactive))
            {
                // Either name can match, so a script on a differently named object can be reached
                // by its class name or its object name.
                if (c.GetType().Name != target && c.gameObject.name != target)
                    continue;
                foreach (MethodInfo m in c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    // Overloads are told apart by parameter count only, and the first one matching
                    // by name and count is invoked.
                    if (m.Name != method || ps.Length != (arg.HasValue ? 1 : 0))
                        continue;
                    // An enum parameter gets the integer converted to that enum; any other
                    // parameter gets the boxed int. A type mismatch makes Invoke throw
                    // ArgumentException, which Main reports as a bad command.
                    object[] values = arg.HasValue ? new[] { ps[0].ParameterType.IsEnum ? Enum.ToObject(ps[0].ParameterType, arg.Value) : (object)arg.Value } : null;
                    try
                    {
                        m.Invoke(c, values);
                    }
                    catch (TargetInvocationException e)
                    {
                        // Exceptions inside the pressed method come wrapped and are unwrapped
                        // here. The tap still counts as done, so no fallback is tried.
                        EngineLoop.OnException(e.InnerException);
                    }
                    return true;
                }
            }
        }
        return false;
    }

    private static void Print(GameObject go, string path)
    {
        // Skipping inactive objects also skips their whole subtree.
        if (!go.activeSelf)
            return;
        path = path.Length == 0 ? go.name : path + "/" + go.name;
        var line = new StringBuilder(path);
        Text text = go.GetComponent<Text>();
        // Newlines are escaped so that every object stays on one output line.
        if (text != null)
            line.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
        Image image = go.GetComponent<Image>();
        if (image != null && image.sprite != null)
            line.Append(" [").Append(image.sprite.name).Append(']');
        // A fill is shown only when below 1, for example 0.333 prints as "0.33" and 0.5 as "0.5".
        if (image != null && image.fillAmount < 1f)
            line.Append(" fill ").Append(image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
        Button button = go.GetComponent<Button>();
        if (button != null && !button.interactable)
            line.Append(" (not interactable)");
        Console.WriteLine(line);
        for (int i = 0; i < go.transform.childCount; i++)
            Print(go.transform.GetChild(i).gameObject, path);
    }
}
