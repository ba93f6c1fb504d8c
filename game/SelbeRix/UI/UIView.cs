using System;
using System.Collections;
using UnityEngine;

namespace SelbeRix.UI
{
    /// <summary>
    /// Base of the views ViewManager puts on its layers. OnLoad hands a view the arguments it was
    /// shown with; OnAndroidBack runs when the back key reaches the view.
    /// </summary>
    public class UIView : MonoBehaviour
    {
        /// <summary>
        /// The name the view is known by; the object's name unless set.
        /// </summary>
        public string viewName;

        RectTransform _rectTransform;
        public RectTransform rectTransform
        {
            get
            {
                if (_rectTransform == null)
                {
                    _rectTransform = GetComponent<RectTransform>();
                }
                return _rectTransform;
            }
        }

        /// <summary>
        /// Added on first use, so every view can be faded.
        /// </summary>
        public CanvasGroup canvasGroup
        {
            get { return gameObject.GetAddCanvasGroup(); }
        }

        protected virtual void Awake()
        {
            if (string.IsNullOrEmpty(viewName))
            {
                viewName = name;
            }
        }

        public virtual void OnLoad(object args)
        {
        }

        protected virtual void OnAndroidBack()
        {
        }

        /// <summary>
        /// ViewManager's way in to OnAndroidBack when the back key comes to this view.
        /// </summary>
        internal void AndroidBack()
        {
            OnAndroidBack();
        }

        /// <summary>
        /// Runs the action after the delay on this view's coroutine, so it is dropped if the view
        /// goes first.
        /// </summary>
        public Coroutine WaitForSecondsDo(float seconds, Action action)
        {
            return StartCoroutine(DoAfter(seconds, action));
        }

        IEnumerator DoAfter(float seconds, Action action)
        {
            yield return new WaitForSeconds(seconds);
            if (action != null)
            {
                action();
            }
        }
    }
}
