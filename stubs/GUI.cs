// Stand-in for Unity's immediate-mode GUI: nothing is rasterized; DrawTexture and Label record
// what was drawn this frame (GUI.drawn) so the host's part can read a screen. Not Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    [Serializable]
    public class GUIStyleState { public Color textColor; }

    [Serializable]
    public class GUIStyle
    {
        public Font font;
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState();
        public int fontSize;
        public Vector2 contentOffset;
    }

    // One DrawTexture or Label call: texture or text, where, and the GUI state at the time.
    public class GUIDrawn
    {
        public Rect rect;
        public Texture texture;
        public string text;
        public GUIStyle style;
        public Color color;
        public int depth;
        public Matrix4x4 matrix;
    }

    public static class GUI
    {
        public static int depth;
        public static Color color = Color.white;
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static readonly List<GUIDrawn> drawn = new List<GUIDrawn>();

        static void Record(Rect r, Texture t, string s, GUIStyle st) =>
            drawn.Add(new GUIDrawn { rect = r, texture = t, text = s, style = st, color = color, depth = depth, matrix = matrix });

        public static void DrawTexture(Rect position, Texture image) => Record(position, image, null, null);
        public static void Label(Rect position, string text) => Record(position, null, text, null);
        /// <summary>
        /// The style is only stored with the record; it never changes the rect or places the text,
        /// as Unity's style would.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => Record(position, null, text, style);
    }

    public static class GUIUtility
    {
        static Matrix4x4 Around(Vector2 pivot, Matrix4x4 m)
        {
            var t = Matrix4x4.identity; t.m03 = pivot.x; t.m13 = pivot.y;
            var back = Matrix4x4.identity; back.m03 = -pivot.x; back.m13 = -pivot.y;
            return t * m * back;
        }

        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot) =>
            GUI.matrix = Around(pivot, new Matrix4x4 { m00 = scale.x, m11 = scale.y }) * GUI.matrix;

        public static void RotateAroundPivot(float angle, Vector2 pivot)
        {
            float c = Mathf.Cos(angle * Mathf.Deg2Rad), s = Mathf.Sin(angle * Mathf.Deg2Rad);
            GUI.matrix = Around(pivot, new Matrix4x4 { m00 = c, m01 = -s, m10 = s, m11 = c }) * GUI.matrix;
        }
    }
}
