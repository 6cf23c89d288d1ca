/*
 * Turns text commands into engine input and frames for the game's scripts. Do splits a line, and
 * Act parses every number it needs before it sets input, sends events or calls a script method,
 * then steps frames. Print writes only the state lines that are new or changed. Step adds a second
 * frame whenever a scene was loaded or unloaded, so a fresh scene has started before the next
 * command. The shown dictionary carries the last printed lines between calls, while State rebuilds
 * them all from the objects Scenes keeps; Program calls Start once, before any Do.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The player's side of the engine's part: turns one action line into input, events and frames,
/// then prints the state lines that changed.
/// </summary>
public static class Play
{
    const string Usage = "usage: click NAME | drag X0 Y0 X1 Y1 | axis NAME VALUE | key NAME | pan DX DY | frames N | hit X Y SPEED | enter K | type Digit|PhoneNumber TEXT";
    /// <summary>
    /// Holds the last printed value of each state line; Print compares against it and keeps it in
    /// step with State.
    /// </summary>
    static readonly Dictionary<string, string> shown = new Dictionary<string, string>();

    // Loads the game scene and runs its first frame.
    public static void Start()
    {
        // Invariant culture makes the numbers in the state lines print with a dot, whatever the
        // machine's culture.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        // Build index 1 is the game scene that Scenes.Register maps to Game. The Frame call then
        // steps and prints every state line, since shown is still empty.
        SceneManager.LoadScene(1);
        Frame();
    }

    public static void Do(string line)
    {
        try
        {
            if (!Act(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
                Console.WriteLine(Usage);
        }
        catch (Exception e) when (e is FormatException || e is OverflowException)
        {
            Console.WriteLine(Usage);
        }
    }

    // Every number is read before anything is done, so a bad one changes nothing.
    static bool Act(string[] w)
    {
        // An empty line becomes an empty word, which matches no case. A case whose when-guard
        // fails also falls to default, so Do prints the usage line.
        switch (w.Length == 0 ? "" : w[0])
        {
            case "click" when w.Length == 2:
                // Finds scripts that declare a public, parameterless instance method of that name
                // themselves, so inherited methods do not count, and takes the last match in
                // FindObjectsOfType's order.
                MonoBehaviour script = Object.FindObjectsOfType<MonoBehaviour>().LastOrDefault(s =>
                    s.GetType().GetMethod(w[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, System.Type.EmptyTypes) != null);
                if (script == null)
                    return false;
                // MoveCurve is reached through the toggle, so isOn is flipped first and the script
                // reads the value a click would have set.
                if (w[1] == "MoveCurve")
                {
                    Toggle toggle = Scenes.MoveToggle.GetComponent<Toggle>();
                    toggle.isOn = !toggle.isOn;
                }
                Host.Call(script, w[1]);
                Frame();
                return true;
            case "drag" when w.Length == 5:
                Vector3 from = new Vector3(F(w[1]), F(w[2])), to = new Vector3(F(w[3]), F(w[4]));
                // Picks the nearest draggable by x, y distance. Anything farther than 0.5 units is
                // reported as a miss, not a usage error: a point at (1.3, 9) is grabbed from (1,
                // 9), but one at (1.6, 9) is not.
                Mouse_ObjectMoving grabbed = Object.FindObjectsOfType<Mouse_ObjectMoving>().OrderBy(m => Distance(m, from)).FirstOrDefault();
                if (grabbed == null || Distance(grabbed, from) > 0.5f)
                {
                    Console.WriteLine($"nothing to drag at {(Vector2)from}");
                    return true;
                }
                // World points become screen points through the main camera. With the camera
                // Scenes builds (at (0, 0, -10), size 10, 54 pixels a unit), world (1, 9) becomes
                // screen (1014, 1026). The events then run over three frames, with a single
                // OnMouseDrag at the end point.
                Host.MousePosition = Camera.main.WorldToScreenPoint(from);
                Host.Send(grabbed.gameObject, "OnMouseEnter");
                Frame();
                Host.Send(grabbed.gameObject, "OnMouseDown");
                Host.MousePosition = Camera.main.WorldToScreenPoint(to);
                Host.Send(grabbed.gameObject, "OnMouseDrag");
                Frame();
                Host.Send(grabbed.gameObject, "OnMouseUp");
                Host.Send(grabbed.gameObject, "OnMouseExit");
                Frame();
                return true;
            case "axis" when w.Length >= 3:
                // Every word between the command and the value forms the axis name. The value
                // stays set for later frames until another axis command changes it.
                Host.Axes[string.Join(" ", w[1..^1])] = F(w[^1]);
                Frame();
                return true;
            // TryParse is case-sensitive and also accepts a number, so "key 0" passes the guard
            // too. The key counts as pressed for one frame only.
            case "key" when w.Length == 2 && Enum.TryParse(w[1], out KeyCode key):
                Host.KeysDown.Add(key);
                Frame();
                return true;
            case "pan" when w.Length == 3:
                Vector3 move = new Vector3(F(w[1]), F(w[2]));
                // Button 1 goes down in one frame, the mouse moves by DX, DY screen pixels in the
                // next, and the button comes up in a third, each frame printing.
                Host.ButtonsDown.Add(1);
                Frame();
                Host.MousePosition += move;
                Frame();
                Host.ButtonsUp.Add(1);
                Frame();
                return true;
            case "frames" when w.Length == 2:
                // A zero or negative count runs no frame. Stepping stops early once a script asks
                // to quit, and the state prints once at the end, not after each frame.
                int frames = int.Parse(w[1], CultureInfo.InvariantCulture);
                for (int i = 0; i < frames && !Host.QuitAsked; i++)
                    Step();
                Print();
                return true;
            // The guard uses the object's truth test, which fails once the game scene is unloaded,
            // so hit then prints the usage line.
            case "hit" when w.Length == 4 && Scenes.Cart:
                Vector3 at = new Vector3(F(w[1]), F(w[2]));
                float speed = F(w[3]);
                Scenes.Ball.transform.position = at;
                Scenes.Ball.GetComponent<Rigidbody2D>().velocity = new Vector2(speed, 0);
                Host.Send(Scenes.Cart, "OnCollisionEnter2D", new Collision2D(Scenes.Ball));
                Frame();
                return true;
            case "enter" when w.Length == 2 && Scenes.Car:
                int k = int.Parse(w[1], CultureInfo.InvariantCulture);
                // K is a child index of the curves holder; out of range is a usage error.
                if (k < 0 || k >= Scenes.Curves.transform.childCount)
                    return false;
                Host.Send(Scenes.Car, "OnTriggerEnter2D", Scenes.Curves.transform.GetChild(k).GetComponent<Collider2D>());
                Frame();
                return true;
            case "type" when w.Length == 3 && (w[1] == "Digit" || w[1] == "PhoneNumber"):
                Console.WriteLine($"{w[1]} field: " + Type(w[1] == "Digit" ? new TMP_DigitValidator() : new TMP_PhoneNumberValidator(), w[2]));
                Frame();
                return true;
            default:
                return false;
        }
    }

    // Types one character at a time, as the text field calls its validator.
    public static string Type(TMP_InputValidator validator, string typed)
    {
        // Starts from an empty field with the caret at 0. Each Validate call may change both
        // through ref, and whatever the validator leaves is the result.
        string text = "";
        int pos = 0;
        foreach (char ch in typed)
            validator.Validate(ref text, ref pos, ch);
        return text;
    }

    static float F(string number) => float.Parse(number, CultureInfo.InvariantCulture);

    static float Distance(Component c, Vector3 point) => ((Vector2)(c.transform.position - point)).magnitude;

    // A scene loaded at the end of a frame starts on the next one, before the player can act.
    static void Step()
    {
        // Only one extra frame runs: a scene loaded at the end of that second frame starts only
        // when the next command steps.
        if (Host.Frame())
            Host.Frame();
    }

    static void Frame()
    {
        Step();
        Print();
    }

    static void Print()
    {
        Dictionary<string, string> state = State();
        // Lines that no longer exist are dropped without printing, so one that comes back later
        // prints again as new.
        foreach (string gone in shown.Keys.Except(state.Keys).ToList())
            shown.Remove(gone);
        foreach (KeyValuePair<string, string> line in state)
            if (!shown.TryGetValue(line.Key, out string old) || old != line.Value)
            {
                shown[line.Key] = line.Value;
                Console.WriteLine($"{line.Key}: {line.Value}");
            }
    }

    static Dictionary<string, string> State()
    {
        var s = new Dictionary<string, string> { ["scenes"] = string.Join(", ", Host.LoadedScenes) };
        if (Host.QuitAsked)
            s["quit"] = "asked";
        if (Host.Cursor)
            s["cursor"] = Host.Cursor.name;
        s["best score"] = PlayerPrefs.GetInt("HighScore", 0).ToString();
        if (Scenes.BoardScore)
            s["score board"] = ScoreLine(Scenes.BoardScore);
        // Without the game scene's Beizier object, only the lines above are returned.
        if (!Scenes.Beizier)
            return s;

        Buttons buttons = Scenes.Beizier.GetComponent<Buttons>();
        Transform curves = Scenes.Curves.transform;
        s["curves"] = curves.childCount.ToString();
        for (int i = 0; i < curves.childCount; i++)
            s[$"curve {i}"] = (curves.GetChild(i).gameObject == buttons.Target ? "selected " : "") + Places(Children(curves.GetChild(i)));
        List<Transform> path = Children(Scenes.PathContainer.transform);
        List<LineRenderer> lines = path.Select(t => t.GetComponent<LineRenderer>()).Where(l => l != null).ToList();
        s["editor view"] = $"{path.Count - lines.Count} dots, handle lines {Count(lines, Scenes.Green)} green {Count(lines, Color.red)} red"
            + (Scenes.PathContainer.activeSelf && Scenes.Curves.activeSelf ? "" : ", hidden");
        s["move toggle"] = (Scenes.MoveToggle.GetComponent<Toggle>().isOn ? "on" : "off")
            + ", box " + ColorName(Scenes.MoveToggle.transform.GetChild(0).GetComponent<Image>().color);
        s["move arrows"] = buttons.Cordinates ? Place(buttons.Cordinates.transform) : "none";
        s["point arrow"] = Places(Object.FindObjectsOfType<Transform>().Where(t => t.name == "PointArrow"));
        s["simulate"] = Scenes.Beizier.GetComponent<LineRender>().Simulate ? "on" : "off";
        string tracks = string.Join(", ", Children(Scenes.Lines.transform).Select(l =>
            $"{l.GetComponent<LineRenderer>().positionCount} points, collider {l.GetComponent<EdgeCollider2D>().points.Length}"));
        s["track lines"] = tracks == "" ? "none" : tracks;
        s["ball"] = $"{(Vector2)Scenes.Ball.transform.position} {Scenes.Ball.GetComponent<Rigidbody2D>().bodyType}";
        Animator cart = Scenes.Cart.GetComponent<Animator>();
        // Animator bools that were never set read false.
        s["cart"] = $"{(Vector2)Scenes.Cart.transform.position} {(Scenes.Cart.activeSelf ? "shown" : "hidden")}, Hit {cart.GetBool("Hit")}, Moving {cart.GetBool("Moving")}";
        s["score"] = ScoreLine(Scenes.Score);
        s["light"] = Scenes.Light.GetComponent<Light2D>().intensity.ToString();
        s["canvas"] = Scenes.Canvas.activeSelf ? "shown" : "hidden";
        s["simulation button"] = Scenes.SimulationButton.activeSelf ? "shown" : "hidden";
        s["main camera"] = $"{Scenes.MainCamera.transform.position} size {Scenes.MainCamera.GetComponent<Camera>().orthographicSize:0.###}";
        s["car"] = $"{(Vector2)Scenes.Car.transform.position} angle {Scenes.Car.transform.eulerAngles.z:0.#}";
        s["player"] = $"{(Vector2)Scenes.Player.transform.position} angle {Scenes.Player.transform.eulerAngles.z:0.#}, speed {Scenes.Player.GetComponent<Animator>().GetFloat("speed")}";
        s["follow camera"] = Scenes.FollowCamera.transform.position.ToString();
        return s;
    }

    static List<Transform> Children(Transform parent) => Enumerable.Range(0, parent.childCount).Select(parent.GetChild).ToList();

    static int Count(List<LineRenderer> lines, Color color) => lines.Count(l => l.material != null && l.material.color.Equals(color));

    static string ColorName(Color c) =>
        c.Equals(Color.red) ? "red" : c.Equals(Color.white) ? "white" : c.Equals(Color.gray) ? "gray" : c.Equals(Scenes.Green) ? "green" : $"({c.r}, {c.g}, {c.b})";

    // Position, with the tint when it is not white.
    static string Place(Transform t)
    {
        Renderer r = t.GetComponent<Renderer>();
        return ((Vector2)t.position).ToString() + (r?.material != null && !r.material.color.Equals(Color.white) ? " " + ColorName(r.material.color) : "");
    }

    /// <summary>
    /// An empty set prints none, so the line is never blank.
    /// </summary>
    static string Places(IEnumerable<Transform> ts) => ts.Any() ? string.Join(" ", ts.Select(Place)) : "none";

    /// <summary>
    /// Reads the H, VH and Best texts by child index 0, 1 and 2, the order in which ScoreText
    /// builds them.
    /// </summary>
    static string ScoreLine(TextMeshProUGUI score) =>
        $"{score.text} (h {score.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text}, vh {score.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text}, best {score.transform.GetChild(2).GetComponent<TextMeshProUGUI>().text})";
}
