/*
 * Binds one word row's text fields and two toggles to a ThemeGridItemInfo, copying toggle changes
 * into that info's isReverse and isCompulsory flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThemeSubItem : MonoBehaviour
{
    public Text wordText;
    public Text difficultyText;
    public Toggle reverseToggle;
    public Toggle compulsoryToggle;

    public ThemeGridItemInfo gridItemInfo;

    void Start()
    {
        AddListener();
    }

    public void Init(string word, string difficulty, bool isReverse, bool isCompulsory)
    {
        wordText.text = word;
        difficultyText.text = difficulty;
        // Listeners are attached only in Start. When Init runs right after instantiation, these
        // isOn assignments therefore do not reach the handlers, which need the gridItemInfo
        // created below.
        reverseToggle.isOn = isReverse;
        compulsoryToggle.isOn = isCompulsory;

        gridItemInfo = new ThemeGridItemInfo(word, difficulty, isReverse, isCompulsory);
    }

    void AddListener()
    {
        reverseToggle.onValueChanged.AddListener(OnValueChanged_IsReverseAction);
        compulsoryToggle.onValueChanged.AddListener(OnValueChanged_IsCompulsoryToggle);
    }

    void RemoveListener()
    {
        reverseToggle.onValueChanged.RemoveListener(OnValueChanged_IsReverseAction);
        compulsoryToggle.onValueChanged.RemoveListener(OnValueChanged_IsCompulsoryToggle);
    }

    void OnValueChanged_IsReverseAction(bool isOn)
    {
        // Updates the shared info and logs it at error level on every change.
        gridItemInfo.isReverse = isOn;
        Debug.LogError("Check gridItemInfo: " + gridItemInfo);
    }

    void OnValueChanged_IsCompulsoryToggle(bool isOn)
    {
        gridItemInfo.isCompulsory = isOn;
    }
}
