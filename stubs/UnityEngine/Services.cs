// Stand-in for the Unity engine's resources, preferences, log and Android bridge: not the engine.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Resources
    {
        /// <summary>A Texture2D read from Resources/&lt;path&gt;.png beside the program, sized from its PNG header; null where there is none.</summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            if (!File.Exists(file)) return null;
            byte[] header = new byte[24];
            using (FileStream stream = File.OpenRead(file)) stream.ReadExactly(header);
            return new Texture2D(BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(20))) { name = path };
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) { m_values[key] = value; }
        public static void SetString(string key, string value) { m_values[key] = value; }
        public static int GetInt(string key) { return m_values.TryGetValue(key, out object value) ? (int)value : 0; }
        public static string GetString(string key) { return m_values.TryGetValue(key, out object value) ? (string)value : ""; }
    }

    /// <summary>Stands in for the Android activity that hosts the app: a call is logged with its class and method.</summary>
    public sealed class AndroidJavaClass
    {
        private readonly string m_className;

        public AndroidJavaClass(string className) { m_className = className; }

        public void CallStatic(string methodName) { Debug.Log("AndroidJavaClass " + m_className + "." + methodName); }
    }
}
