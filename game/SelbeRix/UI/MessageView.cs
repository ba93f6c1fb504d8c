/*
 * Shows a message view that fades in, stays for three seconds, fades out, then passes its view
 * name to the close callback.
 */
using UnityEngine;
using UnityEngine.UI;
using SelbeRix.UI;
using DG.Tweening;

namespace SelbeRix.UI
{
    public class MessageView : UIView
    {
        public virtual void Show(string msg, string title = null, object args = null, System.Action<string> closeCallback = null)
        {
            rectTransform.anchoredPosition = Vector2.zero;
            // From makes the first fade run from 0 up to the current alpha.
            canvasGroup.DOFade(0, 0.3f).From().OnComplete(()=>{
                WaitForSecondsDo(3f, ()=>{
                    canvasGroup.DOFade(0f, 0.3f).OnComplete(()=>{
                        if (closeCallback != null)
                        {
                            closeCallback(viewName);
                        }
                    });
                });
            });
        }
    }
}
