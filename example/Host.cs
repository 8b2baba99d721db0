// The example host: it does the Unity host's part. It registers the game's scenes (Scenes.cs), starts in
// Main_Menu and turns typed lines into mouse and key input for the engine stand-in's frames.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Key names that "key NAME SECONDS" accepts; they go into Input.keysHeld as typed, and
    /// GetKeyDown lowercases a KeyCode's name, so "escape" answers KeyCode.Escape.
    /// </summary>
    static readonly string[] keys = { "z", "s", "q", "d", "escape" };

    public static void Main()
    {
        Start();
        string line;
        // The quit flag is checked before each read, so the loop ends after the line during which
        // a script called Application.Quit, when input runs out, or on a line "quit".
        while (!Player.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Run(line);
        }
    }

    public static void Start()
    {
        Scenes.Register();
        // Input and the quit flag are static and outlive a scene, so Start clears them before
        // loading; the mouse starts mid-screen, at (400, 300) on the 800 by 600 screen.
        Player.quit = false;
        Input.mouseHeld = false;
        Input.keysHeld.Clear();
        Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2);
        Player.Load("Main_Menu");
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Every word after the command becomes a number, or NaN when it does not parse, so Numbers
        // can reject bad input; for "key z 1" the key name gives NaN in n[0] and the seconds sit
        // in n[1].
        float[] n = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
        switch (words.FirstOrDefault())
        {
            case "click" when Numbers(n, 2):
                Press(n[0], n[1]);
                Release();
                break;
            case "drag" when Numbers(n, 4):
                Press(n[0], n[1]);
                // Ten frames move the held mouse in even steps: dragging from (100, 100) to (200,
                // 300), step 5 puts it at (150, 200); Press and Release add one frame each, so
                // scripts see the button go down and come up.
                for (int i = 1; i <= 10; i++)
                {
                    Input.mousePosition = new Vector3(n[0] + (n[2] - n[0]) * i / 10, n[1] + (n[3] - n[1]) * i / 10);
                    Player.Frame();
                }
                Release();
                break;
            // words.Length is checked first, so n is known to have two entries before n[1] is
            // read.
            case "key" when words.Length == 3 && keys.Contains(words[1]) && !float.IsNaN(n[1]):
                Input.keysHeld.Add(words[1]);
                Wait(n[1]);
                Input.keysHeld.Remove(words[1]);
                // One more frame after the release lets scripts see the key no longer held.
                Player.Frame();
                break;
            case "wait" when Numbers(n, 1):
                Wait(n[0]);
                break;
            case "button" when words.Length == 2:
                // GameObject.Find only returns live objects, so a button under an inactive parent,
                // such as one in the hidden build menu, cannot be pressed.
                Button button = GameObject.Find(words[1])?.GetComponent<Button>();
                if (button == null)
                {
                    Console.WriteLine("no button " + words[1] + " is shown");
                    break;
                }
                // onClick runs outside the frame loop; the frame after it lets scripts react to
                // what it changed.
                button.onClick();
                Player.Frame();
                break;
            case "show":
                Console.WriteLine(Player.scene);
                // Each live collider is listed by the name of its topmost parent, its world
                // position and the screen pixel above it, which "click" and "drag" take as
                // coordinates.
                foreach (Collider c in UnityEngine.Object.FindObjectsOfType<Collider>())
                {
                    Transform root = c.transform;
                    while (root.parent != null) { root = root.parent; }
                    Vector3 screen = ToScreen(c.transform.position);
                    Console.WriteLine($"{root.gameObject.name} {c.transform.position} screen {screen.x:F0} {screen.y:F0}");
                }
                break;
            default:
                Console.WriteLine("cannot read: " + line);
                break;
        }
    }

    // The screen pixel over a world point: the inverse of the camera's ScreenToWorldPoint.
    public static Vector3 ToScreen(Vector3 world)
    {
        Camera eye = Camera.main;
        // With a 600-pixel screen and orthographicSize 20, pixelsPerUnit is 15, so world x 10
        // under a camera at x 0 maps to screen x 400 + 150 = 550; screen y follows world z the
        // same way.
        float pixelsPerUnit = Screen.height / (2 * eye.orthographicSize);
        return new Vector3(Screen.width / 2f + (world.x - eye.transform.position.x) * pixelsPerUnit,
            Screen.height / 2f + (world.z - eye.transform.position.z) * pixelsPerUnit);
    }

    /// <summary>
    /// Exactly count numbers, none NaN: "click 10 20 30" fails the click case and falls through to
    /// "cannot read".
    /// </summary>
    static bool Numbers(float[] n, int count) => n.Length == count && !n.Any(float.IsNaN);

    static void Press(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y);
        Input.mouseHeld = true;
        Player.Frame();
    }

    static void Release()
    {
        Input.mouseHeld = false;
        Player.Frame();
    }

    static void Wait(float seconds)
    {
        // The seconds are rounded to whole frames of Time.deltaTime: one second at 0.02 gives 50
        // frames.
        for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
        {
            Player.Frame();
        }
    }
}

// An on-screen button of Unity's UI: "button NAME" presses it while it is shown.
public class Button : MonoBehaviour
{
    public Action onClick;
}
