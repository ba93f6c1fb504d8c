/*
 * Holds the Inspector references for a paged view: the dot images, the on and off dot sprites, and
 * the title and body texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class PageIconsAndText : MonoBehaviour {

    public string TextTpye;
    public Image[] PageIcon;
    public Sprite PageIconOn;
    public Sprite PageIconOff;
    public Text Title;
    public Text Contenet;
}
