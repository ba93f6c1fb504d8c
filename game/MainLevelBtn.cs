/*
 * Drives one main-level button in a level-select screen. UpdateInfo stores the level number, sets
 * the picture and refreshes the visual state. SetButtonState reads open, last_open_main and
 * finished_count through GetCurrentState. It then either shows the button fully interactive, with
 * a finish badge or a progress count, or dims it to half alpha and disables input. A click stores
 * the level in the static SelectedBtn when the button is open.
 */
using UnityEngine;
using UnityEngine.UI;

using SelbeRix.UI; 
using SelbeRix.App;
using DG.Tweening;
using SelbeRix.Share; 
using SelbeRix.Common; 
using SelbeRix.Analytics; 
using SelbeRix.Utils;

public class MainLevelBtn : MonoBehaviour {
    public Button mButton;
    public GameObject Content;
    [HideInInspector]
    public int MainLevel;
    public CanvasGroup mCanvasGroup;
    public Image LevelPic;
    public Text Name;

    public Image Finish;
    public Text FinishCountText;

    /// <summary>
    /// Shared by every instance, so the most recent click on an open button decides its value.
    /// </summary>
    public static int SelectedBtn;

    bool open;
    bool last_open_main;
    int finished_count;

    /// <summary>
    /// Sets the fields that SetButtonState and OnBtnClick read; these values make the button open,
    /// with the count text showing 1.
    /// </summary>
    public void GetCurrentState() {
        open = true;
        last_open_main = true;
        finished_count = 1;
    }

    public void Init() {
        InitButton();
    }

    public void UpdateInfo(int mainLevel, Sprite mSprite) {
        SetMainLevel(mainLevel);
        InitSprite(mSprite);
        SetButtonState(); 
        UpdateText();
    }

    void OnBtnClick() {
        GetCurrentState();
        if (open) {
            SelectedBtn = MainLevel;
        }
    }

    void UpdateText() {
        Name.text = "Unused...";
    }

    void InitButton() {
    }
    public void SetButtonState() {
        GetCurrentState();
        if (open) {
            SetButtonOpen();
        } else {
            SetButtonClose();
        }
    }

    void SetButtonOpen() {
        if (open) {
            if (!last_open_main) {
                Finish.gameObject.SetActive(true);
                FinishCountText.gameObject.SetActive(false);
            } else {
                Finish.gameObject.SetActive(false);
                FinishCountText.gameObject.SetActive(true);
                FinishCountText.text = finished_count + "  5";
            }
        }
        mCanvasGroup.alpha = 1;
        mCanvasGroup.interactable = true;
        mCanvasGroup.blocksRaycasts = true;
    }

    void SetButtonClose() {
        Finish.gameObject.SetActive(false);
        FinishCountText.gameObject.SetActive(false);
        // Half alpha, together with disabled interaction and raycasts, makes the button look
        // disabled and act disabled.
        mCanvasGroup.alpha = 0.5f;
        mCanvasGroup.interactable = false;
        mCanvasGroup.blocksRaycasts = false;
    }

    void SetMainLevel(int mainLevel) {
        MainLevel = mainLevel;
    }

    void InitSprite(Sprite mSprite) {
        // Resizes the image to the sprite's own pixel size; nothing happens when LevelPic is not
        // assigned.
        if(LevelPic != null) {
            LevelPic.sprite = mSprite;
            LevelPic.SetNativeSize();
        }
    }
}
