/*
 * Full-screen background built from the object's direct child RectTransforms, which are laid side
 * by side as equal vertical strips. Awake hides basic_bg, gathers the children into ribbons and
 * then sets their anchors, so any ribbons set in the Inspector are replaced. The up-down methods
 * move each strip's bottom anchor.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class RibbonBG : MonoSingleton<RibbonBG> {

    public float anim_time;
    public float delay_range;
    public RectTransform[] ribbons;
    public RectTransform basic_bg;

    public bool test = false;
    public float test_anim_target_to;

    void Awake () {
        SetBasicBg (false);
        LoadRibbons ();
        SetFullScreen ();
    }

    void OnGUI () {
        if (test && GUILayout.Button ("test anim...")) {
            RibbonUpDownAnim (test_anim_target_to);
        }
    }

    void LoadRibbons () {
        ribbons = new RectTransform[transform.childCount];

        for (int i = 0; i < ribbons.Length; i++) {
            ribbons [i] = transform.GetChild (i).GetComponent<RectTransform> ();
        }
    }

    void SetFullScreen () {
        for (int i = 0; i < ribbons.Length; i++) {
            RectTransform tran = ribbons [i];
            // Each strip overlaps its neighbours by 0.001 on each side to hide seams; with 4
            // ribbons, the second spans 0.249 to 0.501.
            tran.anchorMin = new Vector2 (1f / ribbons.Length * i - 0.001f, 0);
            tran.anchorMax = new Vector2 (1f / ribbons.Length * (i + 1) + 0.001f, 1);
            tran.sizeDelta = Vector2.zero;
        }
    }

    public void SetBasicBg (bool active) {
        basic_bg.gameObject.SetActive (active);
    }

    public void SetRibbon (bool active) {
        gameObject.SetActive (active);
    }

    public void SetRibbonUpDown(float to_anchor_y){
        foreach (var item in ribbons) {
            // Only the bottom anchor moves; the top anchor stays at 1.
            item.anchorMin = new Vector2 (item.anchorMin.x, to_anchor_y);
        }
    }

    public void RibbonUpDownAnim (float to_anchor_y) {
        foreach (var item in ribbons) {
            // Each ribbon gets its own random delay between 0 and delay_range.
            float delay = UnityEngine.Random.Range (0, delay_range);
            SingleRibbonAnimFloat (item, to_anchor_y, delay);
        }
    }

    public void SingleRibbonAnimFloat(RectTransform tran, float to_anchor_y, float delay){

    }
}
