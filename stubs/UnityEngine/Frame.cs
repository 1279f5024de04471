// Stand-in for the Unity engine's player loop: not the engine. The host steps frames with it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Frame
    {
        /// <summary>Start once for each script before its first Update, then Update for every script, then OnGUI.</summary>
        public static void Step()
        {
            List<MonoBehaviour> scripts = GameObject.scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            foreach (MonoBehaviour script in scripts.Where(s => s.enabled)) script.Call("Update");
            GUI.drawn.Clear();
            foreach (MonoBehaviour script in scripts.Where(s => s.enabled)) script.Call("OnGUI");
            GUI.tap = null;
        }

        /// <summary>Unloads every object, as loading another scene does.</summary>
        public static void Clear() { GameObject.scene.Clear(); }
    }
}
