// Stand-in for the Unity engine (UnityEngine): art, audio and rendering objects that hold values and draw nothing (Sprite, Texture2D, Material, Camera, Animator, AudioSource...).
using System;
using System.Globalization;

namespace UnityEngine
{
    [Serializable]
    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color32(Color c)
        {
            byte B(float v) { return (byte)Math.Round(Mathf.Clamp01(v) * 255f); }
            return new Color32(B(c.r), B(c.g), B(c.b), B(c.a));
        }
    }

    public enum FilterMode { Bilinear = 1 }
    public enum RenderTextureFormat { ARGB32 = 0 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public bool autoGenerateMips { get; set; } = true;
        public RenderTextureFormat format { get; set; }
        public RenderTexture() { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width; this.height = height; this.format = format;
        }
        /// <summary>Render textures created and not yet released, to show a leak.</summary>
        public static int createdCount { get; private set; }
        bool m_Created;
        /// <summary>
        /// Allocates nothing and always returns true, while Unity's Create builds the texture on
        /// the GPU.
        /// </summary>
        public bool Create() { if (!m_Created) { m_Created = true; createdCount++; } return true; }
        public void Release() { if (m_Created) { m_Created = false; createdCount--; } }
        public void DiscardContents() { }
    }

    public sealed class Sprite : Object
    {
        public Rect rect { get; private set; }
    }

    public class Shader : Object
    {
    }

    public class Material : Object
    {
        public Shader shader { get; set; }
        public Material() { }
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public void SetVector(string name, Vector4 value) { }
    }

    public class AudioClip : Object { }

    public static class Graphics
    {
        /// <summary>
        /// Copies nothing, so dest keeps its contents; Unity draws source into dest through the
        /// material.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1) { }
    }

    public class Camera : Behaviour
    {
        internal static Camera s_Fallback;

        /// <summary>The first enabled camera in the scene; else a blank one outside the scene.</summary>
        public static Camera main
        {
            get
            {
                // Ignores the MainCamera tag that Unity requires, and where Unity gives null for
                // want of such a camera, this builds a blank one.
                foreach (var go in EngineLoop.SceneObjects)
                {
                    var cam = go.GetComponent<Camera>();
                    if (cam != null && cam.isActiveAndEnabled) return cam;
                }
                if (s_Fallback == null)
                    using (EngineLoop.AssetScope()) s_Fallback = new GameObject("Main Camera").AddComponent<Camera>();
                return s_Fallback;
            }
        }
        public RenderTexture targetTexture { get; set; }
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public void Render() { }
        /// <summary>
        /// Returns the point unchanged, while Unity projects it through the camera's view and
        /// projection.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public class Renderer : Component
    {
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
    }

    public class Animator : Behaviour
    {
        /// <summary>The last state asked for by Play (nothing animates).</summary>
        public string currentState { get; private set; }
        public void Play(string stateName) { currentState = stateName; }
    }

    public class Animation : Behaviour
    {
        public void CrossFade(string animation) { }
    }

    public class AudioSource : Behaviour
    {
        bool m_Playing;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }
        int m_PlayFrame;
        public void Play() { m_Playing = true; m_PlayFrame = Time.frameCount; }
        public void PlayOneShot(AudioClip clip) { }
    }
}
