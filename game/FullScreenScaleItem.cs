using UnityEngine;

public class FullScreenScaleItem : MonoBehaviour {

    public Transform contentLayer;

    // Use this for initialization
    void Start() {
        _scaleContent();
    }

    // Update is called once per frame
    void Update() {
    }

    /// <summary>
    /// Stretches the content along just one axis to match the screen's shape: width on screens
    /// wider than 9:16, height on narrower ones. On an exact 9:16 screen both scales stay 1.
    /// </summary>
    void _scaleContent() {
        if (contentLayer != null) {

            var scaleX = GameApp.Instance.ExtraScaleInWidth();
            var scaleY = GameApp.Instance.ExtraScaleInHeight();
            contentLayer.localScale = new Vector3(scaleX, scaleY, 1);
        }
    }
    
}
