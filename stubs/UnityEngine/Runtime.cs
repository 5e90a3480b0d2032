// Stand-in for the Unity engine: time, keys, the log, quitting, coroutine waits and the inspector
// attributes.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        internal static int frameCount;
        public static float deltaTime { get; internal set; }
        public static float time => (float)now;
        public static float timeScale = 1;
    }

    public enum KeyCode { Space, A, D, S, M, Escape, LeftShift, LeftArrow, RightArrow }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
        /// <summary>
        /// Draws nothing here, unlike Unity, whose DrawLine shows the line in the Scene view while
        /// gizmos are on.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Application
    {
        internal static bool quit;
        /// <summary>
        /// Only sets a flag here; Unity's Quit closes the running player.
        /// </summary>
        public static void Quit() => quit = true;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}
