using System.Collections;
using UnityEngine;

/// <summary>
/// Coroutine fades of a CanvasGroup, run by the caller's StartCoroutine.
/// </summary>
public static class FadeEffect
{
    /// <summary>
    /// After the delay, fades the group evenly from its current alpha to 1 (show) or 0 (hide) over
    /// duration seconds.
    /// </summary>
    public static IEnumerator fadeCanvasGroup(CanvasGroup canvasGroup, bool isShow, float duration, float delay = 0f)
    {
        if (delay > 0f)
        {
            yield return new WaitForSeconds(delay);
        }
        float from = canvasGroup.alpha;
        float to = isShow ? 1f : 0f;
        float elapsed = 0f;
        while (elapsed < duration)
        {
            canvasGroup.alpha = Mathf.Lerp(from, to, elapsed / duration);
            yield return null;
            elapsed += Time.deltaTime;
        }
        canvasGroup.alpha = to;
    }
}
