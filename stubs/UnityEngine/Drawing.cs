// Stand-in for the Unity engine: GUI labels and Gizmos, recorded instead of drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public static class GUI
    {
        /// <summary>Stand-in only: the labels drawn in the last frame.</summary>
        public static readonly List<string> labels = new List<string>();

        public static void Label(Rect position, string text, GUIStyle style) => labels.Add(text);
    }

    public static class Gizmos
    {
        public static Color color = Color.white;

        /// <summary>Stand-in only: the shapes of the last Engine.DrawGizmos, each with its colour.</summary>
        public static readonly List<(string shape, Color color, Vector3 from, Vector3 to, float radius)> drawn =
            new List<(string, Color, Vector3, Vector3, float)>();

        public static void DrawLine(Vector3 from, Vector3 to) => drawn.Add(("line", color, from, to, 0));
        public static void DrawWireSphere(Vector3 center, float radius) => drawn.Add(("sphere", color, center, center, radius));
    }
}
