using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A debug marker that shows one letter of the board.
/// </summary>
public class TempCharButton : MonoBehaviour
{
    public Text textChar;

    public void SetCharValue(string value)
    {
        textChar.text = value;
    }
}
