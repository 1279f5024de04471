// Stand-in for the Unity engine's immediate-mode GUI: not the engine. It records what each frame
// draws, and a tap set by the host fires the first button of the frame that holds it.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GUIStyle
    {
        public static readonly GUIStyle none = new GUIStyle();
    }

    public static class GUI
    {
        /// <summary>A tap for this frame, in GUI pixels with y down from the top; a button that takes it uses it up.</summary>
        public static Vector2? tap;
        /// <summary>What this frame drew: kind, rect, and label or texture name.</summary>
        public static readonly List<(string kind, Rect rect, string label)> drawn = new List<(string kind, Rect rect, string label)>();

        public static bool Button(Rect position, string text) { return Button(position, text, null); }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            drawn.Add(("Button", position, text));
            if (tap == null || !position.Contains(tap.Value)) return false;
            tap = null;
            return true;
        }

        public static void Box(Rect position, string text) { drawn.Add(("Box", position, text)); }

        public static void DrawTexture(Rect position, Texture image) { drawn.Add(("Texture", position, image ? image.name : null)); }
    }
}
