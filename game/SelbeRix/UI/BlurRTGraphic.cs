/*
 * UI graphic that shows a snapshot of the main camera and blurs it in place over several frames.
 * CaptureTexture renders Camera.main into a fresh texture and makes it the graphic's texture.
 * ZoomOut then starts a coroutine that blits that texture through the blur shader and back, one
 * iteration per frame. CaptureTexture must run first, since the coroutine uses the material and
 * texture it creates. The graphic draws one quad over its rect that samples the whole texture.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SelbeRix.UI
{
    public class BlurRTGraphic : MaskableGraphic
    {
        [SerializeField]
        Camera m_CaptureCamera;
        public Shader blurShader
        {
            get { return m_BlurShader; }
            set { m_BlurShader = value; }
        }
        [SerializeField]
        Shader m_BlurShader;

        /// <summary>
        /// Capture and blur size used for every texture here.
        /// </summary>
        Vector2 m_TextureSize = new Vector2(540, 960);
        Rect m_UVRect = new Rect(0, 0, 1, 1);

        [SerializeField]
        RenderTexture m_SourceTexture;
        [SerializeField]
        RenderTexture m_OutputTexture;
        Material blurMaterial;

        /// <summary>
        /// Pass count and overall spread. With radius 0.6, the widest offset is 0.6 / 300 = 0.002
        /// in UV units.
        /// </summary>
        int iterations = 15;
        float radius = 0.6f;

        public void ZoomOut(int iterations = 15)
        {
            // A value of zero or less makes the coroutine do no passes. Each call starts a further
            // coroutine.
            this.iterations = iterations;
            StartCoroutine(AnimBlurIn());
        }

        public void CaptureTexture()
        {
            // Each capture builds a new material and new textures at the fixed 540x960 size,
            // whatever the screen size is. The previous capture's texture and material are freed.
            if (m_OutputTexture != null)
                m_OutputTexture.Release();
            if (blurMaterial != null)
                Destroy(blurMaterial);
            blurMaterial = new Material(m_BlurShader);
            m_OutputTexture = new RenderTexture((int)m_TextureSize.x, (int)m_TextureSize.y, 0, RenderTextureFormat.ARGB32);
            m_OutputTexture.autoGenerateMips = false;
            m_OutputTexture.filterMode = FilterMode.Bilinear;
            m_OutputTexture.Create();

            m_SourceTexture = new RenderTexture((int)m_TextureSize.x, (int)m_TextureSize.y, 0, RenderTextureFormat.ARGB32);
            m_SourceTexture.autoGenerateMips = false;
            m_SourceTexture.filterMode = FilterMode.Bilinear;
            m_SourceTexture.Create();

            // The graphic is disabled during the render so it does not draw itself into the
            // captured frame.
            enabled = false;
            m_CaptureCamera = Camera.main;
            m_CaptureCamera.targetTexture = m_SourceTexture;
            RenderTexture.active = m_SourceTexture;
            m_CaptureCamera.Render();
            m_CaptureCamera.targetTexture = null;
            enabled = true;
            // After the swap both texture fields point to the one texture that holds the camera
            // image, and later passes blur it in place.
            m_OutputTexture.Release();
            m_OutputTexture = m_SourceTexture;
            // Marks the material dirty so the canvas picks up the new mainTexture.
            SetMaterialDirty();
        }

        IEnumerator AnimBlurIn()
        {
            // Waits one frame before the first pass.
            yield return null;
            if (iterations > 0 && radius > 0)
            {
                RenderTexture blurRT = new RenderTexture((int)m_TextureSize.x, (int)m_TextureSize.y, 0, RenderTextureFormat.ARGB32);
                blurRT.autoGenerateMips = false;
                blurRT.filterMode = FilterMode.Bilinear;
                blurRT.Create();

                for (int i = 0; i < iterations; i++)
                {
                    // The offset triples each pass and reaches radius/300 on the last. With 15
                    // passes, pass 14 gives 0.002 and pass 13 a third of that. The angle u turns
                    // from 0 toward π/4 across the passes.
                    float offset = radius / 300.0f * Mathf.Pow(3, i) / Mathf.Pow(3, iterations - 1);
                    float u = i * Mathf.PI / 4.0f / iterations;
                    Vector2 offsetUnit = new Vector2(Mathf.Sin(u), Mathf.Cos(u)) * offset;

                    // Stretches the offset along the shorter side. For 540x960 the scale is
                    // (960/540, 1), about (1.78, 1).
                    Vector2 scale = m_TextureSize.x > m_TextureSize.y ? new Vector2(1.0f, 1.0f / m_TextureSize.y * m_TextureSize.x) : new Vector2(1.0f / m_TextureSize.x * m_TextureSize.y, 1);

                    // The z and w components mirror x and y so the shader samples on both sides.
                    // The second blit uses the perpendicular direction (y, -x), so each pass blurs
                    // in two crossed directions, ping-ponging through blurRT back into
                    // m_OutputTexture.
                    Vector4 param = new Vector4(offsetUnit.x * scale.x, offsetUnit.y * scale.y, 0, 0);
                    param.z = -param.x;
                    param.w = -param.y;
                    blurMaterial.SetVector("_Parameter", param);
                    Graphics.Blit(m_OutputTexture, blurRT, blurMaterial, 0);

                    param = new Vector4(offsetUnit.y * scale.x, -offsetUnit.x * scale.y, 0, 0);
                    param.z = -param.x;
                    param.w = -param.y;
                    blurMaterial.SetVector("_Parameter", param);
                    Graphics.Blit(blurRT, m_OutputTexture, blurMaterial, 0);
                    blurRT.DiscardContents();
                    SetMaterialDirty();
                    // Only one iteration runs per frame, so the blur visibly deepens over one
                    // frame per iteration.
                    yield return null;
                }
                blurRT.Release();
            }
        }

        /// <summary>
        /// After a capture, m_OutputTexture is the source texture, so this frees the captured image
        /// along with the material.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (m_OutputTexture != null)
                m_OutputTexture.Release();
            if (blurMaterial != null)
                Destroy(blurMaterial);
        }

        public override Texture mainTexture
        {
            get
            {
                return m_OutputTexture;
            }
        }

        /// <summary>
        /// Builds one quad from the pixel-adjusted rect. The vertices go bottom-left, top-left,
        /// top-right, bottom-right with UVs from m_UVRect (the whole texture), and triangles 0-1-2
        /// and 2-3-0 cover it, tinted by color.
        /// </summary>
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            var rect = GetPixelAdjustedRect();
            var _rect = new Vector4(rect.x, rect.y, rect.x + rect.width, rect.y + rect.height);
            var _color = color;
            vh.AddVert(new Vector3(_rect.x, _rect.y), _color, new Vector2(m_UVRect.xMin, m_UVRect.yMin));
            vh.AddVert(new Vector3(_rect.x, _rect.w), _color, new Vector2(m_UVRect.xMin, m_UVRect.yMax));
            vh.AddVert(new Vector3(_rect.z, _rect.w), _color, new Vector2(m_UVRect.xMax, m_UVRect.yMax));
            vh.AddVert(new Vector3(_rect.z, _rect.y), _color, new Vector2(m_UVRect.xMax, m_UVRect.yMin));

            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
        }
    }
}
