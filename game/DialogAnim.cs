/*
 * Plays a dialog's open and close tweens with DOTween. On Enter it scales the RectTransform from
 * initScale up to 1 and fades the CanvasGroup from initAlpha up to 1; Exit reverses them over the
 * shorter exitTime. animType picks which of the two tweens run, and the one not chosen is snapped
 * to its resting value. The BaseView on the same GameObject is told when the scale tween ends,
 * through OnEnterAnimationOver or OnExitAnimationOver.
 */
using UnityEngine;
using DG.Tweening;
using SelbeRix.Utils;
using SelbeRix.Word;
using SelbeRix.UI;

public class DialogAnim : MonoBehaviour, IDialogAnim {

	public bool useEnter = true;
	public bool useExit = true;
    public enum AnimType
    {
        ScaleOnly,
        FadeOnly,
        Both
    }

    public const float initScale = 0.5f;
	public const float initAlpha = 0f;

	public RectTransform rect;
	public CanvasGroup canvasGroup;
	public AnimType animType = AnimType.Both;

	public const float enterTime = 0.2f;
	public const float exitTime = 0.1f;

    private BaseView view;

	public void Enter() {
		if (!useEnter)
			return;
        // view is cached here and reused by Exit, which looks it up itself if Enter never ran.
        view = GetComponent<BaseView>();
        if(rect != null)
        {
            if(animType == AnimType.ScaleOnly || animType == AnimType.Both)
            {
                rect.localScale = Vector3.one * initScale;
                rect.DOScale(1f, enterTime).OnComplete(delegate { view.OnEnterAnimationOver(); });
            }
            else
                rect.localScale = Vector3.one;
        }

        if(canvasGroup != null)
        {
            if (animType == AnimType.FadeOnly || animType == AnimType.Both)
            {
                canvasGroup.alpha = initAlpha;
                canvasGroup.DOFade(1f, enterTime);
            }
            else
                canvasGroup.alpha = 1f;
        }
	}

	public void Exit() {
		// With exit disabled or no rect, no scale tween will call back, so the view is notified
		// right away. When only rect is missing, the fade below still runs.
		if (!useExit || rect == null)
		{
			if (view == null)
				view = GetComponent<BaseView>();
			if (view != null)
				view.OnExitAnimationOver();
			if (!useExit)
				return;
		}
        if (canvasGroup != null)
        {
            if (animType == AnimType.FadeOnly || animType == AnimType.Both)
            {
                canvasGroup.DOFade(0.0f, exitTime);
            }
            else
                canvasGroup.alpha = initAlpha;
        }

        //view->will close after exit-animation
        if (rect != null)
        {
            if (animType == AnimType.ScaleOnly || animType == AnimType.Both)
            {
                rect.DOScale(0f, exitTime).OnComplete(delegate {
                    if (view == null)
                        view = GetComponent<BaseView>();
                    if (view != null)
                        view.OnExitAnimationOver();
                });
            }else
                rect.DOScale(1f, exitTime).OnComplete(delegate {
                    if (view == null)
                        view = GetComponent<BaseView>();
                    if (view != null)
                        view.OnExitAnimationOver();
                });
        }
	}
}
