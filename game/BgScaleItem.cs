/*
 * Centers a background layer at the world origin. On screens narrower than the design ratio, it
 * scales the layer uniformly by the same height factor that GameApp.ExtraScaleInHeight computes;
 * otherwise the scale is left as it is.
 */
using UnityEngine;

public class BgScaleItem : MonoBehaviour {

    public Transform bgLayer;

    // Use this for initialization
    void Start() {
        _scaleBg();
    }

    // Update is called once per frame
    void Update() {

    }

    void _scaleBg() {
        if (bgLayer != null) {
            // Only x and y are reset, so the layer keeps its depth.
            bgLayer.position = new Vector3(0, 0, bgLayer.position.z);

            var finalScale = 0f;
            if (GameApp.Instance.IsScreenMoreThinThanDesign()) {
                finalScale = Screen.height * GameConst.DesiginResolution_Width / (Screen.width * GameConst.DesiginResolution_Height);
                //  方案1 切边=按长端放大，重叠会重叠部分，想要切吧背景的长端填满屏幕，然后按比例绽放短边，以达到切边效果，需要知道背景宽高
                bgLayer.localScale = finalScale * Vector3.one;
            }

        }
    }
}
