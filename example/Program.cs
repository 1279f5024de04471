/*
 * Drives the scenes from a text script. Main sets up the device, loads the scene named by the
 * first argument that is not a flag, then reads standard input line by line until it ends. RunLine
 * parses a line into events, applies them as the engine's input for each frame it steps through
 * Scenes.Step, and Print then writes what the last of those frames drew and where each scene
 * object stands. Acceleration, attitude, orientation and screen size stay set across lines;
 * touches, taps, mouse axes and messages apply only to the frames of their own line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The example host: runs a scene of Scenes on input read from standard input, one line a frame, and
/// prints what the scripts computed. Start: dotnet run --project example -- [SCENE] [editor] [nogyro] [retina]
/// </summary>
public static class Program
{
    /// <summary>
    /// Counts every frame stepped since start, across scene loads.
    /// </summary>
    private static int m_frame;

    public static void Main(string[] p_args)
    {
        // Makes float.Parse in N and the number formats in Print use '.' as the decimal point
        // whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        string[] flags = { "editor", "nogyro", "retina" };
        Scenes.Reset(p_args.Contains("editor"), !p_args.Contains("nogyro"), p_args.Contains("retina"));
        try
        {
            // Flags may come in any order, and the first other argument names the scene, so
            // "editor scene2" loads scene2 and no scene argument loads LoaderScene; an unknown
            // name ends the program here.
            Scenes.Load(p_args.FirstOrDefault(a => !flags.Contains(a)) ?? "LoaderScene");
        }
        catch (ArgumentException e)
        {
            Console.WriteLine(e.Message);
            return;
        }
        Console.WriteLine("Scene " + Scenes.Current + ": one line of input a frame, events separated by ';'");

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                // Any of these exception types ends the line, whether it comes from parsing or
                // from a script during a frame; frames the line already stepped stay stepped, and
                // the next line starts fresh.
                RunLine(line);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine("Bad input, line skipped: " + e.Message);
            }
        }
    }

    private static void RunLine(string p_line)
    {
        // All events are parsed first and then applied once per frame, so "touch 10 20 Moved 3 0;
        // repeat 4" steps four frames, each with the same touch and a delta of (3, 0).
        int repeat = 1;
        List<Touch> touches = new List<Touch>();
        List<string[]> sends = new List<string[]>();
        Vector2? tap = null;
        // Zero unless this line sets it, so mouse movement never carries into later lines.
        Vector2 mouse = Vector2.zero;
        foreach (string part in p_line.Split(';'))
        {
            string[] w = part.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0)
            {
                continue;
            }
            switch (w[0])
            {
                case "touch":
                    // The delta is read only when both of its words are given; with just one it
                    // stays zero. Positions count y up from the bottom, unlike a tap.
                    touches.Add(new Touch { position = new Vector2(N(w, 1), N(w, 2)), phase = Enum.Parse<TouchPhase>(w[3]), deltaPosition = w.Length > 5 ? new Vector2(N(w, 4), N(w, 5)) : Vector2.zero, deltaTime = Time.deltaTime });
                    break;
                case "tap":
                    // In GUI pixels with y down from the top; only the last tap of a line is kept.
                    tap = new Vector2(N(w, 1), N(w, 2));
                    break;
                case "accel":
                    // This and the next three events set engine state directly, so they hold until
                    // a later line changes them.
                    Input.acceleration = new Vector3(N(w, 1), N(w, 2), N(w, 3));
                    break;
                case "gyro":
                    Input.gyro.attitude = new Quaternion(N(w, 1), N(w, 2), N(w, 3), N(w, 4));
                    break;
                case "orientation":
                    Screen.orientation = Enum.Parse<ScreenOrientation>(w[1]);
                    break;
                case "screen":
                    Screen.width = (int)N(w, 1);
                    Screen.height = (int)N(w, 2);
                    break;
                case "mouse":
                    mouse = new Vector2(N(w, 1), N(w, 2));
                    break;
                case "send":
                    sends.Add(w);
                    break;
                case "repeat":
                    // The number is truncated, so "repeat 2.5" steps two frames; zero or less
                    // steps none but still prints.
                    repeat = (int)N(w, 1);
                    break;
                default:
                    throw new FormatException("unknown event " + w[0]);
            }
        }

        for (int i = 0; i < repeat; i++)
        {
            Input.touches = touches.ToArray();
            Input.mouse = mouse;
            GUI.tap = tap;
            foreach (string[] send in sends)
            {
                // A missing object is skipped; the optional fourth word is passed as the one
                // string argument, else an empty string.
                GameObject target = GameObject.Find(send[1]);
                if (target)
                {
                    target.SendMessage(send[2], send.Length > 3 ? send[3] : "");
                }
            }
            // GUI.tap is set again before each frame and cleared by it, so a tap fires once in
            // every repeated frame.
            Scenes.Step();
            m_frame++;
        }
        // Only the state after the last frame is printed.
        Print();
    }

    private static void Print()
    {
        Console.WriteLine("-- frame " + m_frame + ", scene " + Scenes.Current);
        // drawn holds only the last frame's GUI calls, since Frame clears it before OnGUI.
        foreach ((string kind, Rect rect, string label) in GUI.drawn)
        {
            Console.WriteLine($"  draw {kind} ({rect.x:0.#}, {rect.y:0.#}, {rect.width:0.#}, {rect.height:0.#}) {label}");
        }
        foreach (GameObject gameObject in Scenes.Objects)
        {
            string text = "  " + gameObject.name + " position " + Format(gameObject.transform.position) + " rotation " + Format(gameObject.transform.eulerAngles);
            Renderer renderer = gameObject.renderer;
            if (renderer)
            {
                // Reads the array rather than material, so printing clones nothing; an empty slot
                // prints as "none".
                text += " material " + string.Join(", ", renderer.materials.Select(m => m ? m.name + " colour (" + m.color.r.ToString("0.00") + ", " + m.color.g.ToString("0.00") + ", " + m.color.b.ToString("0.00") + ")" : "none"));
            }
            Camera camera = gameObject.GetComponent<Camera>();
            if (camera)
            {
                text += " fieldOfView " + camera.fieldOfView;
            }
            LensFlare flare = gameObject.GetComponent<LensFlare>();
            if (flare)
            {
                text += " flare " + (flare.enabled ? "on" : "off");
            }
            Console.WriteLine(text);
        }
    }

    private static float N(string[] p_words, int p_index)
    {
        // A missing word throws IndexOutOfRangeException and a bad number FormatException; Main
        // catches both and skips the line.
        return float.Parse(p_words[p_index]);
    }

    private static string Format(Vector3 p_vector)
    {
        return "(" + p_vector.x.ToString("0.00") + ", " + p_vector.y.ToString("0.00") + ", " + p_vector.z.ToString("0.00") + ")";
    }
}
