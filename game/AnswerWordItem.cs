/*
 * Shows one answer word. Start writes the stored content into the text and hides the word. A
 * coroutine then waits briefly, sets the text to its native size, fits the background and layout
 * element around it with padding, and fades the word in.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class AnswerWordItem : MonoBehaviour {
    public const int FontSize = 30;

    public Image bg;
    public Text textContent;

    public LayoutElement layoutEle;

    public CanvasGroup cgContent;

    private string _content;
    public string Content {
        get {
            return _content;
        }
        set {
            _content = value;
        }
    }



    // Use this for initialization
    void Start() {
        _updateContent(_content);

        // Alpha is zeroed right after the coroutine starts and before its first wait ends, so the
        // word stays hidden until its size is settled.
        cgContent.alpha = 0;
    }

    // Update is called once per frame
    void Update() {

    }

    void _updateContent(string p_strContent) {

        textContent.text = p_strContent;
        //  先等字的大小适应，然后再调整背景大小

        StartCoroutine(AdjustItemSize());
    }

    IEnumerator AdjustItemSize() {
        yield return new WaitForSeconds(GameConst.TimeDuration_Tiny);

        textContent.SetNativeSize();

        Vector2 wordSize = textContent.rectTransform.sizeDelta;
        // Padding is one font size across and half a font size down; at font size 30, a 120×40
        // word gets a 150×55 background (30 / 2 is integer division, giving 15).
        Vector2 bgSize = wordSize + new Vector2(textContent.fontSize, textContent.fontSize / 2);

        bg.rectTransform.sizeDelta = bgSize;

        //  布局控件
        layoutEle.preferredWidth = bgSize.x;
        // Copying the padded size into the layout element makes a parent layout group place the
        // word by its background rather than by the bare text.
        layoutEle.preferredHeight = bgSize.y;

        //  开始渐变动画
        yield return StartCoroutine(FadeEffect.fadeCanvasGroup(cgContent, true, 0.2f));
    }

}
