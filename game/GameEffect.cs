using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The play screen's one-off effects: each coroutine puts a copy of its effect prefab in place,
/// sized to the letter it marks, and removes it when the effect has played.
/// </summary>
public class GameEffect : MonoSingleton<GameEffect>
{
    /// <summary>
    /// Burst shown on an item count when it goes up; its users place and remove their copy.
    /// </summary>
    public GameObject effectSuperscriptHit;
    public GameObject effectCharButtonRemove;
    public GameObject effectHint;
    public Transform effectLayer;
    public Transform extraWordIcon;

    public float effectLifeTime = 1f;

    /// <summary>
    /// Sweeps across a removed letter at its world position; the effect is turned a quarter for a
    /// vertical word.
    /// </summary>
    public IEnumerator PlayEffectCharButtonRemove(Vector3 position, float scale, bool isHorizontal)
    {
        GameObject effect = Instantiate(effectCharButtonRemove, effectLayer, false);
        effect.transform.position = position;
        effect.transform.localScale = Vector3.one * scale;
        effect.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, isHorizontal ? 0f : 90f));
        effect.SetActive(true);
        yield return new WaitForSeconds(effectLifeTime);
        Destroy(effect);
    }

    /// <summary>
    /// Plays on the hinted letter's own effect layer, so it moves with the letter.
    /// </summary>
    public IEnumerator PlayEffectHint(Transform letterEffectLayer, float scale)
    {
        GameObject effect = Instantiate(effectHint, letterEffectLayer, false);
        effect.transform.localPosition = Vector3.zero;
        effect.transform.localScale = Vector3.one * scale;
        effect.SetActive(true);
        yield return new WaitForSeconds(effectLifeTime);
        Destroy(effect);
    }

    /// <summary>
    /// Pulses the bonus-word icon twice to say its reward can be collected.
    /// </summary>
    public IEnumerator PlayEffectExtraWordShake()
    {
        extraWordIcon.DOScale(1.2f, 0.15f).SetLoops(4, LoopType.Yoyo);
        yield return new WaitForSeconds(0.6f);
        extraWordIcon.localScale = Vector3.one;
    }
}
