/*
 * Displays one puzzle cell: a character over a background image, tagged with a grid position. Set
 * hides the cell when the character is "-"; otherwise it applies the image, native size and font
 * size and shows the cell.
 */
using UnityEngine;
using UnityEngine.UI;

public class U_CreatePuzzle : MonoBehaviour
{

    public Vec2 position;
    public Image image;
    public Text characterText;

    public string character
    {
        get
        {
            return characterText.text;
        }
    }

    public void Set(int size, string character, Sprite bottomImage, int fontSize)
    {
        // The text is written before the check, so a hidden "-" cell still reports "-" through
        // character.
        characterText.text = character;
        if (character == "-")
        {
            Close();
        }
        else
        {
            image.sprite = bottomImage;
            image.SetNativeSize();
            characterText.fontSize = fontSize;
            Open();
        }
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }
}
