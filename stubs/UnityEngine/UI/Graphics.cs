// Stand-in for Unity's UI (UnityEngine.UI / EventSystems / Events): Graphic, MaskableGraphic, Image, Text, VertexHelper and their enums.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary>
    /// Only MiddleCenter is declared; Unity's enum has all nine anchors, from UpperLeft = 0 to
    /// LowerRight = 8.
    /// </summary>
    public enum TextAnchor { MiddleCenter = 4 }
    public enum SpriteMeshType { FullRect = 0, Tight = 1 }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
        public Vector2 uv0;
    }
}

namespace UnityEngine.UI
{
    public interface ILayoutElement
    {
        float preferredWidth { get; }
        float preferredHeight { get; }
    }

    public class VertexHelper
    {
        readonly List<UIVertex> m_Verts = new List<UIVertex>();
        readonly List<int> m_Indices = new List<int>();

        public void Clear() { m_Verts.Clear(); m_Indices.Clear(); }
        public void AddVert(Vector3 position, Color32 color, Vector2 uv0) { m_Verts.Add(new UIVertex { position = position, color = color, uv0 = uv0 }); }
        public void AddTriangle(int idx0, int idx1, int idx2) { m_Indices.Add(idx0); m_Indices.Add(idx1); m_Indices.Add(idx2); }
    }

    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        public bool raycastTarget = true;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        /// <summary>
        /// Null here, and Image does not override it; Unity's Graphic gives its shared white
        /// texture.
        /// </summary>
        public virtual Texture mainTexture { get { return null; } }
        public RectTransform rectTransform { get { return transform as RectTransform; } }

        public virtual void SetMaterialDirty() { }
        public virtual void SetNativeSize() { }
        public Rect GetPixelAdjustedRect() { return rectTransform.rect; }
        protected virtual void OnPopulateMesh(VertexHelper vh) { vh.Clear(); }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic, ILayoutElement
    {
        [SerializeField] Sprite m_Sprite;
        Sprite m_OverrideSprite;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Sprite overrideSprite { get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; } set { m_OverrideSprite = value; } }
        public float preferredWidth { get { return overrideSprite != null ? overrideSprite.rect.width : 0; } }
        public float preferredHeight { get { return overrideSprite != null ? overrideSprite.rect.height : 0; } }
        public override void SetNativeSize()
        {
            // Unlike Unity, anchorMax is not set to anchorMin first, so on stretched anchors the
            // parent's share still adds to the rect's size.
            if (overrideSprite != null && overrideSprite.rect.width > 0) rectTransform.sizeDelta = new Vector2(preferredWidth, preferredHeight);
        }
    }

    // No font rendering: the preferred size is an estimate, half the font size a character, lines 1.2 font sizes tall.
    public class Text : MaskableGraphic, ILayoutElement
    {
        [SerializeField] string m_Text = "";
        public int fontSize = 14;

        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public float preferredWidth
        {
            get
            {
                float w = 0;
                foreach (var line in m_Text.Split('\n')) w = Mathf.Max(w, line.Length * fontSize * 0.5f);
                return w;
            }
        }
        public float preferredHeight { get { return m_Text.Split('\n').Length * fontSize * 1.2f; } }
        public override void SetNativeSize() { rectTransform.sizeDelta = new Vector2(preferredWidth, preferredHeight); }
    }
}
