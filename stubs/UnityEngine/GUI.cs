// Stand-in for the Unity engine (UnityEngine): OnGUI's GUI and GUILayout, and GUIInput (the labels drawn, a button clicked by its text).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>The host's side of OnGUI: labels of the last pass, and clicks asked for the next one.</summary>
    public static class GUIInput
    {
        static readonly List<string> s_Requested = new List<string>();
        static List<string> s_Building = new List<string>();

        /// <summary>Texts of every Label/Button drawn during the last OnGUI pass.</summary>
        public static List<string> LastFrameLabels { get; private set; } = new List<string>();

        /// <summary>The next OnGUI pass's button with this text returns true, once.</summary>
        public static void RequestClick(string label) { s_Requested.Add(label); }

        internal static void BeginPass() { s_Building = new List<string>(); }
        internal static void EndPass() { LastFrameLabels = s_Building; s_Requested.Clear(); }
        internal static void ResetState() { s_Requested.Clear(); s_Building = new List<string>(); LastFrameLabels = new List<string>(); }

        internal static void Record(string text) { s_Building.Add(text ?? ""); }
        internal static bool Clicked(string text)
        {
            Record(text);
            return s_Requested.Remove(text ?? "");
        }
    }

    public sealed class GUILayoutOption
    {
        internal readonly string m_Kind;
        internal readonly float m_Value;
        internal GUILayoutOption(string kind, float value) { m_Kind = kind; m_Value = value; }
    }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
    }

    public static class GUILayout
    {
        public static bool Button(string text, params GUILayoutOption[] options) { return GUIInput.Clicked(text); }
        public static void Label(string text, params GUILayoutOption[] options) { GUIInput.Record(text); }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static GUILayoutOption Width(float width) { return new GUILayoutOption("Width", width); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption("Height", height); }
    }
}
