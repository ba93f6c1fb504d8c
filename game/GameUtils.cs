/*
 * Static helpers: delayed callbacks run as coroutines on GameApp.Instance, a calendar-day
 * difference, conversion to and from a 32-symbol alphabet, a CanvasGroup fade and get-or-add for
 * components. The delay helpers need GameApp to exist, and their callbacks run even if the
 * caller's object is disabled.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public static class GameUtils {
    /// <summary>
    /// A digit's value is its position in this string, so both conversions depend on this exact
    /// order.
    /// </summary>
    private const string createPuzzleBase32Code = "6B4ALXQ8CJYSNPTEUD73GMK9F5RWHZIV";

    public static void WaitForFramesDo(int frameCount = 1, Action callback = null) {
        GameApp.Instance.StartCoroutine(GameUtils.ToWaitForFramesDo(frameCount, callback));
    }

    public static void WaitForSecondsDo(float seconds = 1f, Action callback = null) {
        GameApp.Instance.StartCoroutine(GameUtils.ToWaitForSecondsDo(seconds, callback));
    }

    static IEnumerator ToWaitForSecondsDo(float seconds, Action callback) {
        yield return new WaitForSeconds(seconds);
        if (callback != null) {
            callback();
        }
        yield return true;
    }

    /// <summary>
    /// A frameCount of 1 calls back on the next frame; 0 or less runs the callback at once, inside
    /// StartCoroutine.
    /// </summary>
    static IEnumerator ToWaitForFramesDo(int frameCount, Action callback) {
        while (frameCount-- > 0) {
            yield return null;
        }
        if (callback != null) {
            callback();
        }
        yield return true;
    }

    //返回日期差 
    public static int DateDiff(DateTime dateStart, DateTime dateEnd) {
        // The short-date round trip drops the time of day, so 23:59 to 00:01 on the next day gives
        // 1.
        DateTime time1 = Convert.ToDateTime(dateStart.ToShortDateString());
        DateTime time2 = Convert.ToDateTime(dateEnd.ToShortDateString());
        return (time2 - time1).Days;
    }

    public static string Base10To32(int n) {
        // Zero and negatives map to the index-0 symbol. Example: 33 gives remainder 1, then 1, so
        // the result is two index-1 symbols.
        if (n <= 0) {
            return GameUtils.createPuzzleBase32Code[0].ToString();
        } else {
            string res = String.Empty;
            int r;
            while (n > 0) {
                r = n % 32;
                res = GameUtils.createPuzzleBase32Code[r] + res;
                n = n / 32;
            }
            return res;
        }
    }

    public static int Base32To10(string n) {
        int res = 0;
        int i = n.Length - 1;
        int power = 1;
        int index = 0;
        for (; i >= 0; --i) {
            index = createPuzzleBase32Code.IndexOf(n[i]);
            // An index-0 symbol adds nothing but still advances power; any unknown character makes
            // the result -1.
            if (index > 0) {
                res += index * power;
            } else if (index < 0) {
                return -1;
            }
            power *= 32;
        }
        return res;
    }

    public static void GraduallyShow(GameObject target, float time, float startAlpha = 0f, float endAlpha = 1f, Action callBack = null) {
        CanvasGroup canvasGroup = GameUtils.GetAddComponent<CanvasGroup>(target);
        canvasGroup.alpha = startAlpha;

        canvasGroup.DOFade(endAlpha, time).OnComplete(() => {
            if (callBack != null) {
                callBack();
            }
        });
    }

    public static T GetAddComponent<T>(GameObject target) where T : Component {
        T result = target.GetComponent<T>();
        if (result == null) {
            result = target.AddComponent<T>();
        }
        return result;
    }
}
