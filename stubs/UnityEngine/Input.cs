// Stand-in for the Unity engine's input device and GL drawing: the renderer is not rebuilt, GL only
// counts the lines drawn in the current frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { LeftArrow, RightArrow, UpArrow, DownArrow, E, D }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> last = new HashSet<KeyCode>();
        static float wheel;

        internal static void NextFrame(IEnumerable<KeyCode> keys, float scroll)
        {
            last = held;
            held = new HashSet<KeyCode>(keys);
            wheel = scroll;
        }
        internal static void Clear()
        {
            held.Clear();
            last.Clear();
        }
        public static bool GetKey(KeyCode key) => held.Contains(key);
        // True in the frame the key is released: held in the last frame, not in this one.
        public static bool GetKeyUp(KeyCode key) => last.Contains(key) && !held.Contains(key);
        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? wheel : 0;
    }

    public static class GL
    {
        public const int LINES = 1;
        static int vertices;

        // The lines drawn in the current frame.
        public static int lines => vertices / 2;
        internal static void NextFrame() { vertices = 0; }
        public static void Begin(int mode) { }
        public static void Vertex(Vector3 v) { vertices++; }
        public static void End() { }
    }
}
