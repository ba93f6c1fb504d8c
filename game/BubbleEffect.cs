/*
 * Reveals the child objects under this transform one at a time, in random order. Init must run
 * first: it collects each child into a list and gives it a CanvasGroup with alpha 0. The Effect
 * coroutine then picks a random remaining child, passes it to LoopRandomMove and drops it from the
 * list. It waits dur divided by the child count between picks.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic; 
using SelbeRix.UI;
using DG.Tweening;
using Random = UnityEngine.Random;

public class BubbleEffect : MonoBehaviour {

    private int count;

    private List<GameObject> bubbles; 

    public void Init() {
        bubbles = new List<GameObject>();
        count = transform.childCount;
        for (int i = 0; i < count; i++) {
            GameObject go = transform.GetChild(i).gameObject;
            bubbles.Add(go);
            var cg = go.AddComponent<CanvasGroup>();
            cg.alpha = 0; 
        }
    }

    public void DoEffect(float dur = 0.3f, float perTime = 0.2f) {
        // A coroutine can only start while the object and its parents are active.
        if (gameObject.activeInHierarchy)
            StartCoroutine(Effect(dur, perTime));
    }

    public IEnumerator Effect(float dur, float perTime) {
        // With dur 0.3 and three children, for example, there is 0.1 second between picks.
        float interval = dur / count;
        while (bubbles.Count > 0) {
            var go = bubbles[Random.Range(0, bubbles.Count)];
            LoopRandomMove(go);
            bubbles.Remove(go);
            yield return new WaitForSeconds(interval); 
        }
    }

    void LoopRandomMove(GameObject go) {
    }

    public void CloseEffect() {
        count = transform.childCount;
        for (int i = 0; i < count; i++) {
            GameObject go = transform.GetChild(i).gameObject;
        }
    }
}
