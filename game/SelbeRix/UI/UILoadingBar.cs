/*
 * Full-screen loading view that the user can cancel. OnLoad reads optional "cancelTime" and
 * "allowAdrbackCancelDirectly" entries, restarts the timer and hooks the click of the required
 * UIButton. A click cancels only after cancelTime seconds, and never when cancelTime is zero. The
 * back button cancels at once unless direct cancelling is turned off, in which case it follows the
 * click rule.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace SelbeRix.UI
{
    [RequireComponent(typeof(UIButton))]
    public class UILoadingBar : UIView
    {
        float _cancelTime = 8f;
        bool _allowAdrbackCancelDirectly = true;
        bool _cancelled = false;
        float _beginTime = 0;

        public UnityEvent onCanceled;

        public bool IsCancelled()
        {
            return _cancelled;
        }

        protected override void Awake()
        {
            base.Awake();
            rectTransform.localScale = Vector3.one;
            rectTransform.ToFull();
        }

        public override void OnLoad(object args)
        {
            base.OnLoad(args);
            // args must be a string-keyed dictionary holding a boxed float and a boxed bool. A
            // boxed double for cancelTime, for example, fails to unbox and throws.
            IDictionary<string, object> argsDic = (IDictionary<string, object>)args;
            if (argsDic.ContainsKey("cancelTime"))
            {
                _cancelTime = (float)argsDic["cancelTime"];
            }
            if (argsDic.ContainsKey("allowAdrbackCancelDirectly"))
            {
                _allowAdrbackCancelDirectly = (bool)argsDic["allowAdrbackCancelDirectly"];
            }

            _beginTime = Time.time;

            _cancelled = false;
            GetComponent<UIButton>().onClick.AddListener(OnBtnCloseClick);
        }

        void OnBtnCloseClick(UIButton btn)
        {
            // With cancelTime 8, a click 5 seconds after OnLoad is ignored, and one at 9 seconds
            // cancels.
            if (_cancelTime == 0f || Time.time - _beginTime < _cancelTime)
            {   
                return;
            }
            CancelLoading();
        }

        protected override void OnAndroidBack()
        {
            if (!_allowAdrbackCancelDirectly)
            {
                OnBtnCloseClick(null);
                return;
            }
            CancelLoading();
        }

        void CancelLoading()
        {
            _cancelled = true;
            // Sets the cancelled flag, hides the loading bar through ViewManager, then raises
            // onCanceled.
            ViewManager.SetLoadingBar(false, 8f, false);
            if (onCanceled != null)
            {
                onCanceled.Invoke();
            }
        }
    }
}
