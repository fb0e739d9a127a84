/*
 * The host: Unity's part in a few lines. It registers the Main scene, loads it, and turns the
 * player's typed commands into button presses, clicks, contacts and frames.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Only these names can be pressed, and each must be a public method declared on a scene
    /// behaviour's own class.
    /// </summary>
    static readonly string[] buttons = { "StartButton", "KickButton", "RestartButton", "GiftButton", "OpenURLButton", "AudioButton",
        "NextSoundButton", "PreviousSoundButton", "OpenStor", "Buy", "SelectTool", "RateUsIsShow" };

    public static void Main(string[] args)
    {
        // Flag and value pairs are read before the scene loads; a flag in last place, with no
        // value after it, is ignored.
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "-screen-width") Screen.width = int.Parse(args[i + 1]);
            else if (args[i] == "-screen-height") Screen.height = int.Parse(args[i + 1]);
        Load();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Run(line);
            // The labels and blits are those of the last Frame, so after a click or a press they
            // still show the frame before that command.
            Console.WriteLine($"  GUI: {string.Join("; ", GUI.labels)}; {Graphics.LastFrame}");
        }
    }

    public static void Load()
    {
        Engine.Register("Main", MainScene.Build);
        UnityEngine.SceneManagement.SceneManager.LoadScene("Main");
    }

    public static void Run(string line)
    {
        // The line splits into at most two parts, the command word and the rest as one argument,
        // so "wait 1.5" gives "wait" and "1.5".
        var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string arg = words.Length > 1 ? words[1] : null;
        try
        {
            // Runs frames of 0.02 s, 50 per second, so "wait 1.5" runs 75 frames; with no
            // argument, float.Parse throws ArgumentNullException, which is an ArgumentException,
            // and the line is skipped.
            if (words[0] == "wait")
                for (int i = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) * 50); i > 0; i--) Engine.Frame(0.02f);
            else if (words[0] == "click")
                Engine.Send(Engine.Find(arg) ?? throw new ArgumentException("no object " + arg), "OnMouseDown");
            else if (words[0] == "hit")
                Touch(GameManager.Instanse.toolController.gameObject);
            else if (words[0] == "miss")
                Touch(GameManager.Instanse.gameOverZone.activeInHierarchy ? GameManager.Instanse.gameOverZone : throw new ArgumentException("the zone is hidden"));
            else Press(words[0], arg);
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is NullReferenceException || e is InvalidOperationException)
        {
            Console.WriteLine($"  skipped \"{line}\": {e.Message}");
        }
    }

    static void Touch(GameObject by)
    {
        // Scene order decides which thrown object is hit; prefabs are out of Engine.Objects, so
        // only spawned copies match.
        var thrown = Engine.Objects.FirstOrDefault(g => g.GetComponent<DestroyController>() != null && g.GetComponent<Collider>().enabled)
            ?? throw new ArgumentException("nothing thrown");
        Engine.Send(thrown, "OnTriggerEnter", by.GetComponent<Collider>());
    }

    static void Press(string method, string arg)
    {
        var args = arg == null ? new object[0] : new object[] { arg };
        // The first behaviour in scene order, inactive ones included, that has a matching public
        // method with as many parameters as arguments is used.
        var found = buttons.Contains(method) ? Engine.Objects.SelectMany(g => g.GetComponents<MonoBehaviour>())
            .Select(b => (b, m: b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)))
            .FirstOrDefault(x => x.m != null && x.m.GetParameters().Length == args.Length) : default;
        if (found.m == null) throw new ArgumentException("no button " + method + (arg == null ? "" : " with an argument"));
        var p = found.m.GetParameters();
        // The text argument is converted to the parameter's type, so "SelectTool 3" passes int 3;
        // a FormatException from this reaches Run, while an exception thrown inside the method is
        // printed here.
        try { found.m.Invoke(found.b, args.Select((a, i) => Convert.ChangeType(a, p[i].ParameterType, CultureInfo.InvariantCulture)).ToArray()); }
        catch (TargetInvocationException e) { Console.WriteLine($"  error in {method}: {e.InnerException}"); }
    }
}
