// Stands in for the Unity engine: Application, Input and KeyCode.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>The folder the game saves in; the host or a test sets it.</summary>
        public static string persistentDataPath { get; set; }

        /// <summary>Stand-in: set by Quit, read by the host.</summary>
        public static bool QuitRequested { get; internal set; }

        public static void Quit()
        {
            QuitRequested = true;
        }
    }

    public static class Input
    {
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>Stand-in: the key is down during the next frame.</summary>
        public static void Press(KeyCode key)
        {
            pressed.Add(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        internal static void BeginFrame()
        {
            down = pressed;
            pressed = new HashSet<KeyCode>();
        }

        internal static void EndFrame()
        {
            down.Clear();
        }

        internal static void Reset()
        {
            pressed.Clear();
            down.Clear();
        }
    }

    public enum KeyCode
    {
        None,
        Return,
        Escape,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow,
    }
}
