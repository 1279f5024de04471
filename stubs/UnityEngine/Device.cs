// Stand-in for the Unity engine's device and app state: not the engine. The host sets these fields
// to what the device reports.
namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended }

    /// <summary>A finger in screen pixels, y up from the bottom.</summary>
    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public float deltaTime;
        public TouchPhase phase;
    }

    public sealed class Gyroscope
    {
        public bool enabled;
        private Quaternion m_attitude = Quaternion.identity;

        /// <summary>What the sensor reads; identity until a script enables the gyroscope.</summary>
        public Quaternion attitude { get { return enabled ? m_attitude : Quaternion.identity; } set { m_attitude = value; } }
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 acceleration;
        public static Gyroscope gyro = new Gyroscope();
        /// <summary>The mouse axes for this frame, "Mouse X" and "Mouse Y".</summary>
        public static Vector2 mouse;

        public static int touchCount { get { return touches.Length; } }

        public static Touch GetTouch(int index) { return touches[index]; }

        public static float GetAxis(string axisName)
        {
            return axisName == "Mouse X" ? mouse.x : axisName == "Mouse Y" ? mouse.y : 0f;
        }
    }

    public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }

    public static class Screen
    {
        public static int width = 1024, height = 768;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
    }

    public static class SystemInfo
    {
        public static bool supportsGyroscope = true;
    }

    public static class Application
    {
        public static bool isEditor;
        /// <summary>The level that LoadLevel asked for, for the host to load after the frame.</summary>
        public static string levelToLoad;

        public static void LoadLevel(string name) { levelToLoad = name; }
    }

    public static class Time
    {
        public static float deltaTime = 1f / 30f;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
    }
}
