/*
 * Shows one sub-level button. UpdateInfo stores a positive sub-level number; zero or less keeps
 * the current one. It then writes the localized name with the number formatted in and sets the
 * open or closed look from ifOpen, which CheckIfOpen decides. Open buttons are fully visible and
 * clickable, with the arrow hidden for the newest level. Closed buttons are dimmed, have no arrow
 * and ignore input.
 */
using SelbeRix.UI;
using UnityEngine;
using UnityEngine.UI; 
using SelbeRix.Analytics; 
using SelbeRix.Utils; 

public class SubLevelBtn : MonoBehaviour {
    public static int SelectedButtonSublevel; 
    public GameObject Content;
    public Button mButton;
    public int subLevel;
    public CanvasGroup mCanvasGroup;
    public Text LevelName;
    public Image Arrow; 

    public int SubLevel
    {
        get { return subLevel; }
    }

    public bool ifOpen {
        get {
            return CheckIfOpen(subLevel); 
        }
    }

    public void Init() {
        InitButton(this);
    }
    internal void UpdateInfo(int subLevel) {
        if (subLevel > 0) {
            SetSubLevel(subLevel);
        }
        SetConstText();
        SetTextInfo();
        SetOpen(ifOpen);
    }


    void OnBtnClick() {
        if (ifOpen) {
            // The static field is shared by all sub-level buttons, so the most recent click on an
            // open button decides its value.
            SelectedButtonSublevel = subLevel;
        }
    }

    static void InitButton(SubLevelBtn b) {
    }

    void SetSubLevel(int subLevel) {
        this.subLevel = subLevel;
    }

    void SetConstText() {
    }

    void SetTextInfo() {
        LevelName.text = string.Format(DictLocalizationMgr.GetText("SubLevel1"), subLevel);
    }

    void SetOpen(bool isOpen) {
        if (isOpen) {
            SetButtonOpen();
        }
        else {
            SetButtonClose();
        }
    }

    void SetButtonOpen() {
        Arrow.enabled = !CheckIfNewLevel();  // 如果是最新一关的话
        mCanvasGroup.alpha = 1;
        mCanvasGroup.interactable = true;
        mCanvasGroup.blocksRaycasts = true;
    } 

    void SetButtonClose() {
		Arrow.enabled = false;
		mCanvasGroup.alpha = 0.5f;
        mCanvasGroup.interactable = false;
        // Turning off blocksRaycasts lets clicks pass through to whatever lies behind the button.
        mCanvasGroup.blocksRaycasts = false;
    }

    bool CheckIfOpen(int subLevel) {
        return true;
    }

    bool CheckIfNewLevel() {
        return false;
    }
}
