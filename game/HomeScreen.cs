/*
 * Runs the home screen. Awake registers the view's button handlers and subscribes it to
 * notifications. Start applies the color theme to the settings button, shows the Facebook button
 * only while not connected, fades in the outside music and plays the logo sound after a delay.
 * Pressing Play runs the exit transition. When that transition finishes, the current level is set
 * from the player's progress and the game moves to PlayGroundScreen. Focus blocks turn the whole
 * view's input off and on through a CanvasGroup.
 */
using DG.Tweening;
using et;
using SelbeRix.UI;
using SelbeRix.Utils;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class HomeScreen : BaseView, INotificationObserver {


    public GameObject animLogo;
    public GameObject staticLogo;
    public Image btnSettingBg;

    public GameObject fbBtn;

    // Use this for initialization
    void Awake() {
        // Registration happens in Awake so the click handlers and observer exist before Start
        // runs; the observer is removed again in OnDestroy.
        ButtonMsgMark.RegisterButtonEvent4View(this);
        NotificationMgr.Instance.RegisterObserver(this);
    }

    void Start() {
        InitState();
        AudioUtils.PlayMusicFadein(Audios.bgm_outside.ToString(), true, 0.7f);
        // The logo sound starts half a second after the music fade-in begins.
        GameUtils.WaitForSecondsDo(0.5f, () => {
            AudioUtils.PlaySound(Audios.logo_anim.ToString());
        });
    }

    private void InitState() {
        ColorThemeType theme = Singleton<LevelDataMgr>.Instance.TopColorTheme;
        this.btnSettingBg.sprite = GameSprites.Instance.GetBtnCircleSmallBg(theme);
        // handleNotification hides the button later if "fbConnected" arrives while the screen is
        // open.
        this.fbBtn.SetActive(!Singleton<EventDataMgr>.Instance.IsFBConnect);
    }

    void On_btn_Play_Click(GameObject p_go) {
        // Play does not switch screens itself: the transition's completion calls
        // OnExitAnimationOver, which picks the level and navigates.
        RunAnimationOnExit();
        // Changes to the in-game music with a 3-second fade while the transition runs.
        AudioUtils.PlayMusicFadein(Audios.bgm_pg.ToString(), true, 3f);
    }
    void On_btn_Setting_Click(GameObject p_go) {
        GameViewMgr.Instance.PopupDialogByDef("SettingDialog");
    }

    void On_btn_Shop_Click(GameObject p_go) {
        GameViewMgr.Instance.PopupDialogByDef("ShopDialog");
    }

    private void On_btnMoreCoin_Click() {
        GameViewMgr.Instance.PopupDialogByDef("ShopDialog");
    }

    public void OnBtnFaceBookClick() {
        AudioUtils.PlaySound(Audios.tanchuang.ToString());
    }

    private static Action fw = null;

    public override void RunAnimationOnEnter() {
        base.RunAnimationOnEnter();
        ScreenTransitEffect.TransitScreen(false, delegate {
            OnEnterAnimationOver();
        });
    }
    public override void RunAnimationOnExit() {
        base.RunAnimationOnExit();
        ScreenTransitEffect.TransitScreen(true, delegate {
            OnExitAnimationOver();
        });
    }
    public override void OnEnterAnimationOver() {
        base.OnEnterAnimationOver();
    }

    public override void OnExitAnimationOver() {
        base.OnExitAnimationOver();

        // Always resumes at TopLevelID. For example, with 100 total levels and TopLevelID 101
        // after clearing everything, the level wraps back to GameConst.LevelID_FirstLevel.
        Singleton<LevelDataMgr>.Instance.CurrentLevelID = Singleton<LevelDataMgr>.Instance.TopLevelID;

        if (Singleton<LevelDataMgr>.Instance.CurrentLevelID > DictGameConstMgr.GetTotalLevelCount()) {
            Singleton<LevelDataMgr>.Instance.CurrentLevelID = GameConst.LevelID_FirstLevel;
        }

        GameViewMgr.Instance.GotoScreenByName("PlayGroundScreen");
    }

    public void handleNotification(Notification notification) {

        // Only "fbConnected" is acted on; any other name is ignored.
        switch (notification.Name) {

            case "fbConnected":
                fbBtn.SetActive(false);
                break;

            default:
                break;
        }
    }

    public IList<string> ListNotificationInterests() {
        IList<string> ret = new List<string>();
        ret.Add("fbConnected");
        return ret;
    }

    void OnDestroy() {
        NotificationMgr.Instance.RemoveObserver(this);
    }
    public override void AddFocusBlock() {
        base.AddFocusBlock();
        CanvasGroup canvasGroup = this.gameObject.GetAddComponent<CanvasGroup>();
        // Turning off interactable and blocksRaycasts on the root CanvasGroup stops clicks on
        // every child control while a block is held.
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;
    }
    public override bool RemoveFocusBlock() {
        // Input comes back only when base.RemoveFocusBlock returns true. The method returns
        // IsFocused, not that result.
        if (base.RemoveFocusBlock()) {
            CanvasGroup canvasGroup = this.gameObject.GetAddComponent<CanvasGroup>();
            canvasGroup.interactable = true;
            canvasGroup.blocksRaycasts = true;
        }

        return this.IsFocused;
    }
}
