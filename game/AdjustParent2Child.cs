/*
 * Resizes the target RectTransform to fit the preferred size reported by a layout element on this
 * same object. It runs once at Start and again whenever "adjust" is chosen from the component's
 * context menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdjustParent2Child : MonoBehaviour {

    ILayoutElement source;

    public RectTransform target;

    public bool adjustHeight = false;
    public bool adjustWidth = true;

    public float widthOffset = 20;
    public float heightOffset = 20;

    public float maxHeight = 400;

    void Start() {
        Adjust();
    }

    [ContextMenu("adjust")]
    public void Adjust() {
        source = GetComponent<ILayoutElement>();

        if (adjustWidth) {
            // Width is capped at maxHeight, while height below has no cap; e.g. a preferredWidth
            // of 500 plus the 20 offset gives min(520, 400) = 400.
            target.sizeDelta = new Vector2(Mathf.Min(source.preferredWidth + widthOffset, maxHeight), target.sizeDelta.y);
        }
        if (adjustHeight) {
            target.sizeDelta = new Vector2(target.sizeDelta.x, source.preferredHeight + heightOffset);
        }
    }
}
