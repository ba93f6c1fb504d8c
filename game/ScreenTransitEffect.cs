/*
 * Slides a full-screen paint image in two phases to cover and then uncover the screen.
 * TransitScreen first broadcasts a start notification and plays a sound, then runs the Paint
 * coroutine on the static instance. Phase one slides the image from topPos to middlePos, and phase
 * two slides it from middlePos to downPos. While the image moves it blocks clicks, and after it
 * stops the coroutine runs the callback and sends the matching "over" notification.
 */
using System;
using DG.Tweening;
using SelbeRix.Utils;
using UnityEngine;
using UnityEngine.UI;

public class ScreenTransitEffect : MonoBehaviour
{
    public Image paintCover;
    /// <summary>
    /// Set in Awake; TransitScreen reads it, so an instance must have awoken before the first call.
    /// </summary>
    private static ScreenTransitEffect instance;
    private RectTransform rect;
    public Vector2 topPos;
    public Vector2 middlePos;
    public Vector2 downPos;

    public float height = 4500;
    /// <summary>
    /// Tween lengths in seconds; Paint also waits exactly this long before continuing.
    /// </summary>
    float p1Time = 0.6f;
    float p2Time = 0.4f;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Init();
    }
    void Init()
    {
        rect = paintCover.rectTransform;
        paintCover.raycastTarget = false;
    }

    [ContextMenu("show sizedelta")]
    public void ShowSizeDelta()
    {
        Debug.Log(paintCover.rectTransform.sizeDelta);
    }
    public static void TransitScreen(bool isPeriod1, Action callBack = null)
    {
        if (isPeriod1)
        {
            NotificationMgr.Instance.SendNotification("msg_screentrans_exit_start", null, string.Empty);
        }
        else
        {
            NotificationMgr.Instance.SendNotification("msg_screentrans_enter_start", null, string.Empty);
        }

        instance.PaintOrClearScreen(isPeriod1, callBack);
        AudioUtils.PlaySound(Audios.transit_screen.ToString());
    }

    [ContextMenu("从中间依次往外")]
    public void PaintOrClearScreen(bool isP1 =true, Action callBack = null)
    {
        StartCoroutine(Paint(isP1, callBack));
    }

    private System.Collections.IEnumerator Paint(bool isP1 = true, Action callBack = null)
    {
        // Start may not have run yet if a transition fires during the first frame.
        if (rect == null) {

            rect = paintCover.rectTransform;
        }
        paintCover.gameObject.SetActive(true);
        // Blocks clicks on the UI underneath until the slide finishes.
        paintCover.raycastTarget = true;
        if (isP1) {

            GameViewMgr.Instance.TopViewLoseFocus();

            // A y scale of -1 flips the cover vertically for the entering slide; phase two
            // restores it to 1.
            rect.localScale = new Vector3(rect.localScale.x, -1, rect.localScale.z);
            rect.gameObject.SetActive(true);
            rect.anchoredPosition = topPos;
            rect.DOAnchorPos(middlePos, p1Time);
        }
        else {
            yield return null;
            rect.localScale = new Vector3(rect.localScale.x, 1, rect.localScale.z);
            rect.gameObject.SetActive(true);
            rect.anchoredPosition = middlePos;
            rect.DOAnchorPos(downPos, p2Time);
        }
        yield return new WaitForSeconds(isP1 ? p1Time : p2Time);
        if (!isP1)
        {
            // Phase two holds an extra 0.2s (0.6s in all) before hiding the cover.
            yield return new WaitForSeconds(0.2f);

            rect.gameObject.SetActive(false);
        }
        paintCover.raycastTarget = false;
        if (callBack != null) 
        {
            callBack.Invoke();
        }
        if (isP1)
        {
            NotificationMgr.Instance.SendNotification("msg_screentrans_exit_over", null, string.Empty);
        }
        else
        {
            NotificationMgr.Instance.SendNotification("msg_screentrans_enter_over", null, string.Empty);
        }
    }

}
