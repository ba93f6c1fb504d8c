/*
 * Runs the gameplay screen around a child GameController. Start starts a coroutine that logs a
 * localized text, subscribes to notifications, initializes the controller and, in normal mode,
 * loads a level. Notifications for popup closes start the teaching mode, an interstitial ad close
 * calls OnFinishSelect(false), and a stuck game calls OpenMentionBar. Focus blocks are passed on
 * to the controller's MainUI. The enter transition is skipped when arriving from "start". Exit
 * switches back to the outside music and goes to the screen named in "to", passing the stored
 * callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using et;
using SelbeRix.Utils;
using UnityEngine;
using UnityEngine.UI;


public class PlayGround : BaseView, INotificationObserver {
    #region private field


    private GameController gameController;
    private string[] _win_sub_titles;
    private static System.Action gd = null;

    #endregion


    #region unity default function


    void Awake() {
    }

    void Start() {
        StartCoroutine(InitData());
        // The observer is registered in Start, not Awake, so notifications sent before Start are
        // not received.
        NotificationMgr.Instance.RegisterObserver(this);


        // The controller stays null until here, which is why the focus-block overrides check it.
        this.gameController = this.GetComponentInChildren<GameController>();

        // The controller is initialized before LoadGame asks it for a level.
        this.gameController.InitData();
        LoadGame();
        Debugger.LogD("PlayGroud: Start");
    }

    void OnDestroy() {
        NotificationMgr.Instance.RemoveObserver(this);
    }
    #endregion

    #region init

    private IEnumerator InitData() {
        Debugger.LogD(DictLocalizationMgr.GetText("Redeem2"));

        yield return true;
    }

    #endregion
    #region About UI Elements




    #region BtnFunction

    static void BtnHelp() {
        GameViewMgr.Instance.PopupDialogByDef("HelpDialog");
    }

    #endregion

    void LoadGame() {
        // A level is loaded from here only in GameMode.Normal.
        if (GameApp.Mode == GameMode.Normal) {
            this.gameController.LoadLevelFromWordSDK(LoadLevelType.Normal);
        }
    }



    #endregion

    #region only called by game


    public void OpenMentionBar() {
    }

    private IEnumerator AutoCloseStackMentionBar() {
        yield return new WaitForSeconds(0.015f);
    }

    #endregion
    #region Notification Handler

    private void OnFirstGamePopupClose() {
        // Both popup closes start the teaching entrance with the same 0.5 argument.
        this.gameController.teachController.TeachingModeEntrance(0.5f);
    }

    private void OnReverseNotifyClose() {
        this.gameController.teachController.TeachingModeEntrance(0.5f);
    }
    private void OnExitADMouseUp() {
        // Calls OnFinishSelect(false) on the controller.
        this.gameController.OnFinishSelect(false);
    }
    #endregion


    string[] win_sub_titles {
        get {
            if (this._win_sub_titles == null) {
                // Splits the localized "WinSubLevel1" text on '>' on first access and caches the
                // parts.
                this._win_sub_titles = DictLocalizationMgr.GetText("WinSubLevel1").Split('>');
            }

            return this._win_sub_titles;
        }
    }

   

    private void CloseWinLevel() {
        GameUtils.WaitForSecondsDo(1f, delegate {
        });
    }



    #region INotificationObserver
    public IList<string> ListNotificationInterests() {
        IList<string> ret = new List<string>();
        ret.Add("msg_normal_level_win");
        ret.Add("msg_game_got_stuck");
        ret.Add("first_game_popup_close");
        ret.Add("ReverseNotifyClose");
        ret.Add("msg_interstitial_ads_close");
        ret.Add("msg_level_on_load");
        return ret;
    }

    public void  handleNotification(Notification notification) {
        switch (notification.Name) {
            case "msg_normal_level_win":
                break;


            case "msg_game_got_stuck":
                OpenMentionBar();
                break;

            //处理第一次获得现金券弹窗关闭的消息响应
            case "first_game_popup_close":
                this.OnFirstGamePopupClose();
                break;


            case "ReverseNotifyClose":
                this.OnReverseNotifyClose();
                break;
            //广告关闭
            case "msg_interstitial_ads_close":
                this.OnExitADMouseUp();
                break;


            case "msg_level_on_load":
                break;
            default:
                break;
        }
    }
    #endregion
    #region inherit of this
    public override bool RemoveFocusBlock() {
        // MainUI gets focus back only when base.RemoveFocusBlock returns true and the controller
        // and MainUI exist.
        if (base.RemoveFocusBlock() && this.gameController != null && this.gameController.MainUI != null) {
            this.gameController.MainUI.GetFocus();
        }
        Debugger.LogD("playgroud blockcount: " + FocusBlockCount);

        return this.IsFocused;
    }

    public override void AddFocusBlock() {
        base.AddFocusBlock();
        if (this.gameController != null && this.gameController.MainUI != null) {
            this.gameController.MainUI.LoseFocus();
        }
        Debugger.LogD("playgroud blockcount: " + FocusBlockCount);
    }
    public override void RunAnimationOnEnter() {
        base.RunAnimationOnEnter();
        // The transition is skipped only when "from" equals "start"; a missing TranmitData, table
        // or key runs it.
        if (TranmitData == null || TranmitData.hashTable == null || TranmitData.hashTable["from"] == null || !TranmitData.hashTable["from"].Equals("start")) {
            ScreenTransitEffect.TransitScreen(false, delegate {
                OnEnterAnimationOver();
            });
        }
        else {
            OnEnterAnimationOver();
        }
    }
    public override void RunAnimationOnExit() {
        base.RunAnimationOnExit();
        // Fades back to the outside music over 3 seconds.
        AudioUtils.PlayMusicFadein(Audios.bgm_outside.ToString(), true, 3);
        ScreenTransitEffect.TransitScreen(true, delegate {
            OnExitAnimationOver();
        });
    }
    public override void OnEnterAnimationOver() {
        base.OnEnterAnimationOver();
    }
    public override void OnExitAnimationOver() {
        base.OnExitAnimationOver();
        // Goes to the "to" screen with TranmitData.callBack, and stays put if the key is missing;
        // TranmitData itself must be set.
        if (TranmitData.hashTable["to"] != null) {
            GameViewMgr.Instance.GotoScreenByName(TranmitData.hashTable["to"].ToString(), null, TranmitData.callBack);
        }
    }
    #endregion
}
