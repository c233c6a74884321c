// The Unity player's part: loads the boot scene (the GameEnviroment and Match3Application
// objects, with the Inspector values given by --set), runs frames, and takes the player's input
// from standard input:
//   click PATH     clicks the button of the active object at PATH, e.g. UIActivityDraw/DrawTrans/DrawBtn
//   wait SECONDS   runs frames for that long, at real-time pace
//   screen         prints every active node of the scene with what its components show
//   pause, resume  sends the app to the background and brings it back (OnApplicationPause)
//   quit           ends the program
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Builds the boot objects in a fixed order, runs one frame, then carries out one command per
    /// input line until quit, end of input, or the application quitting.
    /// </summary>
    public static void Main(string[] args)
    {
        GameObject environmentObject = new GameObject("GameEnviroment");
        // The object stays inactive, so GameEnviroment's Awake waits until activation below, when
        // the --set values are already in its fields.
        environmentObject.SetActive(false);
        GameEnviroment environment = environmentObject.AddComponent<GameEnviroment>();
        // Options come in pairs, so a trailing lone argument is ignored: for "--data d --meta",
        // only i = 0 runs, since 3 < 3 fails at i = 2.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            // At most two parts, so a value may itself hold '=': "k=a=b" gives "k" and "a=b".
            string[] pair = args[i + 1].Split(new[] { '=' }, 2);
            switch (args[i])
            {
                case "--platform":
                    Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[i + 1]);
                    break;
                case "--data":
                    Application.persistentDataPath = args[i + 1];
                    break;
                case "--meta":
                    UnityPlayer.MetaData[pair[0]] = pair[1];
                    break;
                case "--set":
                    SetField(environment, pair[0], pair[1]);
                    break;
                default:
                    // An unknown option ends the program before any object is activated or any
                    // frame runs.
                    Console.Error.WriteLine("unknown option " + args[i]);
                    return;
            }
        }
        // Activation runs GameEnviroment's Awake with the values set above.
        environmentObject.SetActive(true);
        // The Windows Phone app takes the game's purchases of the WP_MG channel.
        WP_MGBinding.GetInstance().OnWPPay = new GameObject("WindowsPhoneStore").AddComponent<WindowsPhoneStore>().Pay;
        GameObject applicationObject = new GameObject("Match3Application");
        applicationObject.AddComponent<Match3Application>();
        // A first frame runs before the first command is read.
        PlayerLoop.RunFrame();

        string line;
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            // The command word and the rest; an empty or blank line gives "", which the empty case
            // ignores.
            string[] command = line.Trim().Split(new[] { ' ' }, 2);
            switch (command[0])
            {
                case "click":
                    Click(command.Length > 1 ? command[1].Trim() : string.Empty);
                    break;
                case "wait":
                    // Parsed with the invariant culture, so "wait 0.5" takes a '.' whatever the
                    // machine's locale.
                    Wait(float.Parse(command[1], CultureInfo.InvariantCulture));
                    break;
                case "screen":
                    // Inactive roots and the roots holding GameEnviroment or a BaseApplication are
                    // left out; the rest are printed with their active children.
                    foreach (GameObject root in GameObject.Roots.Where(r => r.activeInHierarchy && r.GetComponent<GameEnviroment>() == null && r.GetComponent<BaseApplication>() == null))
                    {
                        Print(root.transform, 0);
                    }
                    break;
                case "pause":
                case "resume":
                    PlayerLoop.Pause(command[0] == "pause");
                    break;
                case "quit":
                    return;
                case "":
                    break;
                default:
                    Console.WriteLine("commands: click PATH, wait SECONDS, screen, pause, resume, quit");
                    break;
            }
        }
    }

    private static void SetField(GameEnviroment environment, string name, string value)
    {
        // Only a public field of GameEnviroment can be set.
        FieldInfo field = typeof(GameEnviroment).GetField(name);
        Type type = field.FieldType;
        // Enums by member name, strings as given, a List<string> from a comma list ("a,b" gives
        // two entries), any other type through Convert.ChangeType, e.g. "true" for a bool.
        object parsed = type.IsEnum ? Enum.Parse(type, value)
            : type == typeof(string) ? value
            : type == typeof(System.Collections.Generic.List<string>) ? value.Split(',').ToList()
            : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        field.SetValue(environment, parsed);
    }

    private static void Click(string path)
    {
        GameObject target = GameObject.Find(path);
        if (target == null)
        {
            Console.WriteLine("no active object " + path);
            return;
        }
        // SendMessage calls OnClick on each component of the target; the frame after it lets the
        // click's results show before the next command.
        target.SendMessage("OnClick");
        PlayerLoop.RunFrame();
    }

    private static void Wait(float seconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        // Frames rounded up, less a small slack against float error: with a frame time of 0.1 s,
        // "wait 0.25" gives ceil(2.499) = 3 frames.
        int frames = (int)Math.Ceiling(seconds / PlayerLoop.FrameTime - 0.001f);
        for (int i = 0; i < frames && !Application.isQuitting; i++)
        {
            PlayerLoop.RunFrame();
            // Milliseconds until frame i + 1 is due; with 0.1 s frames and 30 ms spent, it sleeps
            // 70. When frames run late, none sleeps and they catch up.
            int ahead = (int)((i + 1) * PlayerLoop.FrameTime * 1000 - clock.ElapsedMilliseconds);
            if (ahead > 0)
            {
                Thread.Sleep(ahead);
            }
        }
    }

    private static void Print(Transform node, int depth)
    {
        // Two spaces of indent per level.
        string text = new string(' ', depth * 2) + node.name;
        // Position and rotation are printed only when they differ from the default.
        if (node.localPosition != Vector3.zero)
        {
            text += " pos=" + node.localPosition;
        }
        if (node.localRotation.eulerAngles != Vector3.zero)
        {
            text += " rot=" + node.localRotation;
        }
        // The Transform is skipped, since every node has one.
        foreach (Component component in node.gameObject.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            text += " " + component.GetType().Name;
            if (component is Behaviour && !((Behaviour)component).enabled)
            {
                text += "(off)";
            }
            foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object value = field.GetValue(component);
                // Only non-empty strings and bool, int, float or enum public fields are printed;
                // e.g. a FractionNumber3D with text "3/5" adds " text=3/5".
                if (value is string ? ((string)value).Length > 0 : value is bool || value is int || value is float || value is Enum)
                {
                    text += " " + field.Name + "=" + value;
                }
            }
        }
        Console.WriteLine(text);
        foreach (Transform child in node)
        {
            // A child inactive itself is skipped with its whole subtree.
            if (child.gameObject.activeSelf)
            {
                Print(child, depth + 1);
            }
        }
    }
}
