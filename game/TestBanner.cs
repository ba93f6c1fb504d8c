/*
 * Calls AutoHeight, which is empty, every frame while ifShow is set, using the RectTransform
 * cached in Awake.
 */
using UnityEngine;

public class TestBanner : MonoBehaviour {
    public bool ifShow;


    RectTransform tran;
    private void Awake() {
        tran = this.GetComponent<RectTransform>();
    }

    void Update() {
        if (ifShow) {
            AutoHeight();
        }
    }

    private void AutoHeight() {
        
        
    }
}
