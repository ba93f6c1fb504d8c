/*
 * Modal backdrop that is a single full-size Image fading between transparent and m_InAlpha. Start
 * stretches this object over its parent. When no Image is assigned, it fetches or adds one and
 * clears it to transparent black. Enter fades to m_InAlpha. Exit fades to zero, then calls back
 * and destroys the object, and ExitNow does that teardown at once.
 */
using UnityEngine;
using DG.Tweening;
using System;
using UnityEngine.UI;

namespace SelbeRix.UI
{
    public class SolidColorModalOverlay : ModalOverlay
    {
        [SerializeField]
        Image m_Image;

        [SerializeField]
        float m_InAlpha = 0.3f;

        [SerializeField]
        float m_EnterDuration = 0.3f;

        [SerializeField]
        float m_ExitDuration = 0.3f;

        protected override void Start()
        {
            base.Start();
            transform.localScale = Vector3.one;
            (transform as RectTransform).ToFull();
            if(m_Image == null)
            {
                m_Image = gameObject.GetAddComponent<Image>();
                m_Image.SetColor(new Color(0, 0, 0, 0));
            }
        }

        private Action<ModalOverlay> _enterCmplCallback;
        private Action<ModalOverlay> _exitCmplCallback;

        /// <summary>
        /// Destroy takes effect at the end of the frame, so the callback can still use this
        /// overlay.
        /// </summary>
        private void OnExitComplete()
        {
            if (_exitCmplCallback != null)
                _exitCmplCallback(this);
            Destroy(gameObject);
        }

        public override void Exit(Action<ModalOverlay> callback = null)
        {
            _exitCmplCallback = callback;
            m_Image.DOFade(0, m_ExitDuration)
                .OnComplete(OnExitComplete);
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
            m_Image.DOFade(m_InAlpha, m_EnterDuration)
                .OnComplete(OnEnterComplete);
        }
    }
}
