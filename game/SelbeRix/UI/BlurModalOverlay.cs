/*
 * Builds a modal backdrop that freezes the current screen into a blurred picture, dims it, and
 * animates it in and out. Start must run before Enter or Exit. It adds three full-size layers: an
 * opaque background Image on this object, a child BlurRTGraphic that shows the captured frame, and
 * a child tint Image whose alpha starts at zero. Enter shrinks the Screen layer and captures the
 * main camera with the Popup layer hidden. It then scales the blurred picture down to normal size
 * while the tint fades up and the blur deepens. Exit reverses the scale and fade, then restores
 * the Screen layer and destroys this object.
 */
using UnityEngine;
using DG.Tweening;
using System;
using UnityEngine.UI;

namespace SelbeRix.UI
{
    public class BlurModalOverlay : ModalOverlay
    {
        /// <summary>
        /// Scale applied to the Screen layer while the overlay is up. Its inverse is the blurred
        /// picture's enlarged scale: 0.95 gives about 1.053.
        /// </summary>
        [SerializeField]
        Vector2 m_ZoomOutScale = new Vector2(0.95f, 0.95f);

        [SerializeField]
        Sprite m_backgroundSprite;
        [SerializeField]
        Color m_OverlayColor = new Color(0f, 0f, 0f, 0.3f);

        [SerializeField]
        float m_EnterDuration = 0.3f;

        [SerializeField]
        float m_ExitDuration = 0.3f;

        [SerializeField]
        Shader m_BlurShader;

        protected override void Start()
        {
            base.Start();
            transform.localScale = Vector3.one;
            (transform as RectTransform).ToFull();
            // Cached so Enter can shrink this layer and OnExitComplete can restore it.
            screenLayer = viewManager.GetLayer(LayerName.Screen);

            var blurGraphic = new GameObject("blurGraphic");
            var sRt = blurGraphic.AddComponent<RectTransform>();
            sRt.SetParent(transform);
            sRt.localScale = Vector3.one;
            sRt.ToFull();
            blurRTGraphic = blurGraphic.AddComponent<BlurRTGraphic>();
            blurRTGraphic.blurShader = m_BlurShader;
            // Stays hidden until Enter has captured a texture for it to show.
            blurRTGraphic.enabled = false;

            bgImage = gameObject.AddComponent<Image>();
            if (m_backgroundSprite != null)
            {
                bgImage.sprite = m_backgroundSprite;
            }
            else
            {
                // With no sprite, the fill takes the main camera's clear colour at full alpha.
                bgImage.color = Camera.main.backgroundColor;
                bgImage.SetColorAlpha(1);
            }
            bgImage.enabled = false;

            var gOverlayMask = new GameObject("overlayMask");
            var mRt = gOverlayMask.AddComponent<RectTransform>();
            mRt.SetParent(transform);
            mRt.localScale = Vector3.one;
            mRt.ToFull();

            overlayImage = gOverlayMask.AddComponent<Image>();
            overlayImage.color = m_OverlayColor;
            // The tint keeps m_OverlayColor's RGB but starts transparent, and Enter fades it up to
            // m_OverlayColor.a.
            overlayImage.SetColorAlpha(0f);
        }

        private Action<ModalOverlay> _enterCmplCallback;
        private Action<ModalOverlay> _exitCmplCallback;
        private BlurRTGraphic blurRTGraphic;
        private RectTransform screenLayer;
        private Image overlayImage;
        private Image bgImage;

        /// <summary>
        /// Shared end point of the Exit tween and ExitNow. It resets the Screen layer before the
        /// callback runs, then destroys this overlay.
        /// </summary>
        private void OnExitComplete()
        {
            screenLayer.localScale = Vector3.one;
            if (_exitCmplCallback != null)
                _exitCmplCallback(this);
            Destroy(gameObject);
        }

        public override void Exit(Action<ModalOverlay> callback = null)
        {
            _exitCmplCallback = callback;
            // Only the scale tween carries the completion handler. The fade runs for the same
            // duration alongside it.
            blurRTGraphic.GetComponent<RectTransform>()
                .DOScale(new Vector3(1 / m_ZoomOutScale.x, 1 / m_ZoomOutScale.y, 1), m_ExitDuration)
                .OnComplete(OnExitComplete);
            overlayImage.DOFade(0f, m_ExitDuration);
        }

        public override void ExitNow()
        {
            OnExitComplete();
        }

        void OnEnterComplete()
        {
            if (_enterCmplCallback != null)
                _enterCmplCallback(this);
        }

        public override void Enter(Action<ModalOverlay> callback = null)
        {
            _enterCmplCallback = callback;           
            screenLayer.localScale = new Vector3(m_ZoomOutScale.x, m_ZoomOutScale.y, 1);
            RectTransform popLayer = viewManager.GetLayer(LayerName.Popup);
            // The Popup layer is made invisible only for the synchronous camera render in
            // CaptureTexture, so popups are left out of the snapshot. It is shown again right
            // after.
            popLayer.GetAddCanvasGroup().alpha = 0;
            blurRTGraphic.CaptureTexture();
            popLayer.GetAddCanvasGroup().alpha = 1;
            bgImage.enabled = true;
            blurRTGraphic.enabled = true;
            RectTransform blurRect = blurRTGraphic.GetComponent<RectTransform>();
            // The capture already shows the shrunken Screen layer, so enlarging the picture by
            // 1/0.95 ≈ 1.053 makes it look full size at first. Tweening it down to 1 then shows
            // the zoom-out.
            blurRect.localScale = new Vector3(1 / m_ZoomOutScale.x, 1 / m_ZoomOutScale.y, 1);
            overlayImage.DOFade(m_OverlayColor.a, m_EnterDuration);
            blurRect.DOScale(Vector3.one, m_EnterDuration)
                .OnComplete(OnEnterComplete);
            // Blur pass count is the enter duration over the fixed timestep, e.g. 0.3 / 0.02 = 15.
            // Passes run one per rendered frame.
            blurRTGraphic.ZoomOut((int)(m_EnterDuration / Time.fixedDeltaTime));
        }
    }
}
