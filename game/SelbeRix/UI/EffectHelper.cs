/*
 * Turns an EffectClip into DOTween tweens on its target: a slide, a scale or a fade, optionally
 * with a fade alongside. Play matches on the lowercase name of the clip's type ("from" or "to"
 * plus a side, "zoomin", "zoomout", "fadein", "fadeout") and builds the main tween. It adds a fade
 * tween for combined types, applies the clip's easing to both, and fires the callback when the
 * main tween completes.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

namespace SelbeRix.UI
{
    public class EffectHelper
    {
        /// <summary>
        /// Set from the first target passed in and reused for every later target, whichever canvas
        /// that target sits under.
        /// </summary>
        static Canvas _canvas;

        static Canvas GetRootCanvas(Transform t)
        {
            if (_canvas == null)
            {
                _canvas = t.GetComponentInParent<Canvas>();
            }
            return _canvas;
        }

        /// <summary>
        /// Compares EffectEase names with Ease names, ignoring case, and returns the matching index
        /// cast to Ease. Names with "custom" and no match give INTERNAL_Custom, and anything else
        /// gives Linear.
        /// </summary>
        static Ease GetDoTweenEase(EffectEase effEase)
        {
            string etype = effEase.ToString().ToLower();
            string[] names = System.Enum.GetNames(typeof(Ease));
            for (int i = 0; i < names.Length; i++)
            {
                if(names[i].ToLower() == etype)
                {
                    return (Ease)i;
                }
            }

            if (etype.Contains("custom"))
            {
                return Ease.INTERNAL_Custom;
            }
            return Ease.Linear;
        }

        /// <summary>
        /// "fadein" tweens from endValue up to the current alpha, via From, and "fadeout" tweens to
        /// endValue. Any other type returns null.
        /// </summary>
        static Tweener FadeTarget(Transform target, string type, float endValue, float duration)
        {
            type = type.ToLower();   
            Tweener t = null;
            if (type.Contains("fadein"))
            {     
                t = target.GetAddCanvasGroup().DOFade(endValue, duration).From();
            }
            else if (type.Contains("fadeout"))
            {
                t = target.GetAddCanvasGroup().DOFade(endValue, duration);
            }
            return t;
        }

        public static void Play(EffectClip clip, System.Action callback = null)
        {
            RectTransform target = clip.target;
            Rect rootRect = GetRootCanvas(target).GetComponent<RectTransform>().rect;
            float duration = clip.duration;
            Ease ease = GetDoTweenEase(clip.ease);
            AnimationCurve customCurve = clip.customCurve;
            Vector2 pos = target.localPosition;
            // The sign is dropped, since the side in the type name sets the direction.
            float moveDistance = Mathf.Abs(clip.moveDistance);
            Vector2 zoomScale = clip.zoomScale;
            float fadeValue = clip.fadeValue;
            float linearMoveValue = 0f;
            Tweener mainTween = null;
            Tweener fadeTween = null;
            string type = clip.type.ToString().ToLower();
            if (type.StartsWith("from") || type.StartsWith("to"))
            {
                if (type.Contains("right"))
                {
                    // Example: "fromright" at x 0 with moveDistance 0 on a 1080-wide root gives
                    // 1080, and From then slides the target in from 1080 to 0. "toleft" from x 50
                    // with moveDistance 200 gives -150.
                    linearMoveValue = moveDistance == 0 ? pos.x + rootRect.width : pos.x + moveDistance;
                }
                else if (type.Contains("left"))
                {
                    linearMoveValue = moveDistance == 0 ? pos.x - rootRect.width : pos.x - moveDistance;
                }
                else if (type.Contains("top"))
                {
                    linearMoveValue = moveDistance == 0 ? pos.y + rootRect.height : pos.y + moveDistance;
                }
                else if (type.Contains("bottom"))
                {
                    linearMoveValue = moveDistance == 0 ? pos.y - rootRect.height : pos.y - moveDistance;
                }

                // Top and bottom move along Y. Every other case, including no side matched (value
                // 0), moves along X.
                if (type.Contains("top") || type.Contains("bottom"))
                {
                    mainTween = target.DOLocalMoveY(linearMoveValue, duration);
                }
                else
                {
                    mainTween = target.DOLocalMoveX(linearMoveValue, duration);
                }
                // From makes the computed value the starting point, so "from" types arrive at the
                // current position and "to" types leave it.
                if (type.StartsWith("from"))
                {
                    mainTween.From();
                }
                if (type.Contains("fade"))
                {
                    fadeTween = FadeTarget(target, type, fadeValue, duration);
                }
            }
            else if (type.StartsWith("zoomout"))
            {
                mainTween = target.DOScale(zoomScale, duration);
                if (type.Contains("fade"))
                {
                    fadeTween = FadeTarget(target, type, fadeValue, duration);
                }
            }
            else if (type.StartsWith("zoomin"))
            {
                // Zoom-in grows from zoomScale to the current scale, while zoom-out above shrinks
                // to zoomScale.
                mainTween = target.DOScale(zoomScale, duration).From();
                if (type.Contains("fade"))
                {
                    fadeTween = FadeTarget(target, type, fadeValue, duration);
                }
            }
            else if (type == "fadeout")
            {
                mainTween = target.GetAddCanvasGroup().DOFade(fadeValue, duration);
            }
            else if (type == "fadein")
            {
                mainTween = target.GetAddCanvasGroup().DOFade(fadeValue, duration).From();
            }

            if (fadeTween != null)
            {
                if (ease == Ease.INTERNAL_Custom)
                {
                    fadeTween.SetEase(customCurve);
                }
                else
                {
                    fadeTween.SetEase(ease);
                }
            }

            // The custom case takes the clip's curve, and every other case takes the resolved
            // Ease.
            if (ease == Ease.INTERNAL_Custom)
            {
                mainTween.SetEase(customCurve);
            }
            else
            {
                mainTween.SetEase(ease);
            }
            // Only the main tween reports completion. A companion fade runs for the same duration
            // without its own callback.
            mainTween.OnComplete(()=>{
                if (callback != null)
                    callback();
            });
        }
    }
}
