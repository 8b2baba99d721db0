// Stand-in for the Unity engine: input, time, screen, cursor, sound, animation, navigation and scene loading.
// What a player would see or hear is printed, a line each.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public enum KeyCode { Escape }
    public enum CursorMode { Auto }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    // The host sets the mouse and the held keys; Down and Up hold for the one frame in which they change.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseHeld;
        public static readonly HashSet<string> keysHeld = new HashSet<string>();
        static bool mouseWasHeld;
        static HashSet<string> keysWereHeld = new HashSet<string>();

        public static bool GetKey(string name) => keysHeld.Contains(name);
        public static bool GetKeyDown(KeyCode key)
        {
            string name = key.ToString().ToLowerInvariant();
            return keysHeld.Contains(name) && !keysWereHeld.Contains(name);
        }
        /// <summary>
        /// Only button 0 ever reports in this stub; Unity's also reports the right and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseHeld && !mouseWasHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && !mouseHeld && mouseWasHeld;

        internal static void EndFrame()
        {
            mouseWasHeld = mouseHeld;
            keysWereHeld = new HashSet<string>(keysHeld);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts a fixed 0.02 seconds here; Unity's deltaTime is the measured time of
        /// the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Screen
    {
        public static int width = 800;
        public static int height = 600;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("log: " + message);
    }

    public static class Application
    {
        public static void Quit()
        {
            Player.quit = true;
            Console.WriteLine("quit");
        }
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { }
    }

    public static class Cursor
    {
        /// <summary>
        /// Only prints the texture's name, ignoring hotspot and mode; Unity changes the hardware
        /// cursor.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) =>
            Console.WriteLine("cursor: " + texture?.name);
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Only the name is kept; Unity allocates a clip of the given length, channels and
        /// frequency.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name };
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip, float volumeScale) =>
            Console.WriteLine("sound: " + clip.name + " " + volumeScale.ToString(CultureInfo.InvariantCulture));
    }

    // Keeps the values it is given; a trigger stays set.
    public class Animator : Component
    {
        readonly Dictionary<string, bool> values = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => values[name] = value;
        public void SetTrigger(string name) => values[name] = true;
        public bool GetBool(string name) => values.TryGetValue(name, out bool value) && value;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}

namespace UnityEngine.AI
{
    // Walks its object straight toward the destination on the ground plane, at its speed.
    public class NavMeshAgent : Component
    {
        public float speed = 3.5f;
        public Vector3 velocity;
        Vector3 destination;
        bool hasDestination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasDestination = true;
            return true;
        }

        internal void Walk()
        {
            if (!hasDestination)
            {
                return;
            }
            Vector3 here = transform.position;
            Vector3 way = new Vector3(destination.x - here.x, 0, destination.z - here.z);
            float left = Vector3.Distance(way, new Vector3(0, 0, 0));
            if (left <= speed * Time.deltaTime)
            {
                velocity = new Vector3(0, 0, 0);
                transform.position = new Vector3(destination.x, here.y, destination.z);
                return;
            }
            velocity = way * (speed / left);
            transform.position = here + velocity * Time.deltaTime;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene loads at the end of the frame.
        public static void LoadScene(string sceneName) => Player.nextScene = sceneName;
    }
}
