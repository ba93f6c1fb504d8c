/*
 * Runs the settings dialog: it mirrors the stored sound, music and notification choices in its
 * toggles, applies changes to audio mute and local notifications, and offers navigation to the
 * shop, feedback, rating, level select and home. The panel slides in and out by tweening the
 * container's anchored x; when the slide-out ends it removes itself through GameViewMgr and, if a
 * "to" screen name was placed in its TransmitData, switches to that screen behind a transition
 * effect. A hidden cheat entry unlocks after thirty quick taps and stays unlocked through a static
 * flag. It registers for notifications in Awake, leaves in OnDestroy, and updates the Facebook
 * state when a connection is reported.
 */
using DG.Tweening;
using SelbeRix;
using SelbeRix.App;
using SelbeRix.Common;
using SelbeRix.Notification;
using SelbeRix.UI;
using SelbeRix.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RambleSettingController : BaseView,INotificationObserver
{
    //=====================
    //Start UI
    //=====================
    public Text tittle;             //tittle
    public Button supportBtn;       //support
    public Button faceBookConnectBtn;       //facebook connect
    public Button restoreBtn;           //restore btn
    public Button feedBackBtn;       //feedback btn
    public Button rateUsBtn;         //rate us btn
    public Toggle soundSwitch;       //sound switch
    public Toggle musicSwitch;       //music switch
    public Toggle notificationSwitch;       //notification switch

    public GameObject btnShop; //btnshop
    public GameObject btnFeedBack; //btnfeedback
    public GameObject btnConnectFb; //connectfacebook
    public GameObject btnSelectlevel;//selectlevel
    public GameObject btnHome;//home
    public GameObject btnContact;

    public RectTransform container;
    public RectTransform settingRealContainer;

    public GameObject musicOn;  
    public GameObject musicOff;  
    public GameObject soundOn;   
    public GameObject soundOff;    
    public GameObject notifyOn; 
    public GameObject notifyOff;

    public CanvasGroup canvasGroup;
    public Button cheatButton;

    public GameObject faceBookConnneted;
    public Text version;

    //=====================
    //End UI
    //=====================


    public string defaultTittle = "SETTINGS";

    /// <summary>
    /// Static so an unlock survives closing and reopening the dialog.
    /// </summary>
    public static bool cheatActived = false;
    private bool activatingCheat = false;
    /// <summary>
    /// Maximum gap in seconds between cheat taps before the tap count resets.
    /// </summary>
    private const float cd = 1f;
    private float leftTime = cd;
    private int clickCount = 0;

    

    private void Awake()
    {
        NotificationMgr.Instance.RegisterObserver(this);
    }
    // Use this for initialization
    private void Start()
    {
        InitStates();

        if (BuildSettings.IsDebug)
            cheatActived = true;

        // Build version read from stored app config, shown with a "v" prefix.
        version.text = string.Format("v{0}",DataStorage.GetString(AppService.CATEG_APPCFG,"ver_string", string.Empty));
    }

    /// <summary>
    /// While unlocking, counts down from the last tap; one second without a tap drops clickCount
    /// back to zero.
    /// </summary>
    private void Update()
    {
        if (!cheatActived)
        {
            if (activatingCheat)
            {
                leftTime -= Time.deltaTime;
                if (leftTime <= 0)
                {
                    clickCount = 0;
                    activatingCheat = false;
                }
            }
        }
    }

    //close dialog
    public void OnbtnCloseClick()
    {
        RunAnimationOnExit();
    }

    // open shop dialog
    public void OnBtnShopClick()
    {
        // The shop opens before this dialog exits, so when RemoveDialog runs at the end of the
        // slide-out the shop is already top and receives focus.
        GameViewMgr.Instance.PopupDialogByDef("ShopDialog");
        RunAnimationOnExit();
    }

    public void OnSelectLevelclick()
    {
        RunAnimationOnExit();
        GameViewMgr.Instance.GotoScreenByName(GameViewMgr.LevelSelectView, null, null);
    }

    /// <summary>
    /// A return home is queued only from the play or level-select screen, but the level end with
    /// Quit is reported whatever the current screen is.
    /// </summary>
    public void OBtnHomeClick()
    {
        PlayGround playGround = GameViewMgr.Instance.CurrentScreen as PlayGround;
        LevelSelectScreen2 levelSelect = GameViewMgr.Instance.CurrentScreen as LevelSelectScreen2;

        if (playGround != null || levelSelect != null)
        {
            if (TranmitData == null)
            {
                // Created on demand so the exit callback finds the "to" entry.
                TranmitData = new TransmitVO();
            }

            if (TranmitData.hashTable == null)
            {
                TranmitData.hashTable = new Hashtable();
            }

            TranmitData.hashTable["to"] = "HomeScreen";
            RunAnimationOnExit();
        }

        GTADataMgr.Instance.OnLevelEnd(EndLevelType.Quit);
    }
    /// <summary>
    /// The rate button is only shown once feedback is finished, and this check keeps the tap inert
    /// otherwise.
    /// </summary>
    public void OnRateUsClick()
    {
        if (EventDataMgr.Instance.IsFeedBackFinished)
        {
            RunAnimationOnExit();

            RateReview.RateApp();
        }
    }

    public void OnFeedbackClick()
    {
        //feed box
        RunAnimationOnExit();
        GameViewMgr.Instance.PopupDialogByDef("QuestionareDialog");
    }

    

    // change state of sound switch
    public void OnChangeSound()
    {
        bool state = soundSwitch.isOn;
        soundOn.SetActive(state);
        soundOff.SetActive(!state);
        EventDataMgr.Instance.IsSfxOn = state;
        AudioUtils.SetSoundMute(!state,"game");
    }

    public void OnBtnFaceBookClick()
    {
        AudioUtils.PlaySound(Audios.tanchuang.ToString());
    }

    // change state of music switch
    public void OnChangeMusic()
    {
        bool state = musicSwitch.isOn;
        musicOn.SetActive(state);
        musicOff.SetActive(!state);

        EventDataMgr.Instance.IsBgmOn = state;
        AudioUtils.SetMusicMute(!state, "game");
    }

    /// <summary>
    /// Logs close_notify only when the toggle actually turns notifications off; during InitStates
    /// the toggle matches the stored value, so nothing is logged. LocalNotifyServices receives 1 to
    /// enable and -1 to disable.
    /// </summary>
    public void OnChangeNotify()
    {
        bool state = notificationSwitch.isOn;

        if(Singleton<EventDataMgr>.Instance.IsNotifyOn != state)
        {
            if (!state)
            {
                GameApp.Instance.gtaService.LogEvent("close_notify", new Dictionary<ParamKey, string>());
            }
        }
        notifyOn.SetActive(state);
        notifyOff.SetActive(!state);
        Singleton<EventDataMgr>.Instance.IsNotifyOn = state;

        LocalNotifyServices.SetEnable(state ? 1 : -1);
    }

    //============================
    //animation root
    //=============================
    public override void RunAnimationOnEnter()
    {
        base.RunAnimationOnEnter();
        // Slides the container right by the full width of the real content panel over 0.3 seconds.
        float width = settingRealContainer.rect.width;
        container.DOAnchorPosX(width, 0.3f).OnComplete(() =>
        {
            OnEnterAnimationOver();
        });
    }

    public override void RunAnimationOnExit()
    {
        base.RunAnimationOnExit();
        container.DOAnchorPosX(0f, 0.3f).OnComplete(() =>
        {
            OnExitAnimationOver();

            //remove from view list
            GameViewMgr.Instance.RemoveDialog(this);

            // PopupDialogByDef always sets TranmitData, but its hashTable is null when the dialog
            // was opened without one, and a missing "to" key reads as null from a Hashtable.
            if (TranmitData.hashTable != null && TranmitData.hashTable["to"] != null)
            {
                ScreenTransitEffect.TransitScreen(true, delegate ()
                {
                    GameViewMgr.Instance.GotoScreenByName(TranmitData.hashTable["to"].ToString(), null, TranmitData.callBack);
                });
            }
        });
    }
    //============================
    //end animation root
    //============================


    public void OnBtnCheatClick()
    {
        // While locked, taps 1 to 29 each restart the one-second window; the thirtieth tap within
        // those windows sets cheatActived, and the next tap opens the cheat dialog.
        if (cheatActived)
        {
            GameViewMgr.Instance.PopupDialogByDef("CheatDialog");
        }
        else
        {
            clickCount++;
            if (clickCount < 30)
            {
                leftTime = cd;
                activatingCheat = true;
            }
            else
                cheatActived = true;
        }
    }

    


    //===================================
    //private method start
    //===================================
    //init states
    private void InitStates()
    {
        //get history states and change dialog shows
        soundSwitch.isOn = EventDataMgr.Instance.IsSfxOn;
        // Calling each handler directly applies the icons and mute state to match the stored
        // choice.
        OnChangeSound();

        musicSwitch.isOn = EventDataMgr.Instance.IsBgmOn;
        OnChangeMusic();

        notificationSwitch.isOn = EventDataMgr.Instance.IsNotifyOn;
        OnChangeNotify();

        

        //facebook connected state
        faceBookConnneted.SetActive(EventDataMgr.Instance.IsFBConnect);
        faceBookConnectBtn.gameObject.SetActive(!EventDataMgr.Instance.IsFBConnect);
        
        //home button depends on current screen
        if (GameViewMgr.Instance.CurrentScreenName.Contains(GameViewMgr.LaunchView))
        {
            // CurrentScreenName is the instantiated object's name, so Contains is used to match
            // past Unity's "(Clone)" suffix; on other screens the home button keeps its prefab
            // state.
            this.btnHome.gameObject.SetActive(false);
        }
        if (GameViewMgr.Instance.CurrentScreenName.Contains(GameViewMgr.LevelSelectView) ||
            GameViewMgr.Instance.CurrentScreenName.Contains(GameViewMgr.PlayGroundView))
        {
            this.btnHome.gameObject.SetActive(true);
        }

        // The level select button appears only in debug builds.
        btnSelectlevel.SetActive(BuildSettings.IsDebug);

        //如果已点赞则不显示
        if (EventDataMgr.Instance.IsFeedBackFinished)
        {
            feedBackBtn.gameObject.SetActive(false);
            rateUsBtn.gameObject.SetActive(true);
        }
        else
        {
            feedBackBtn.gameObject.SetActive(true);
            rateUsBtn.gameObject.SetActive(false);
        }
    }

    public void handleNotification(Notification notification)
    {
        if (notification.Name == "fbConnected")
        {
            faceBookConnneted.SetActive(true);
            faceBookConnectBtn.gameObject.SetActive(false);
        }
    }

    public IList<string> ListNotificationInterests()
    {
        IList<string> s = new List<string>();
        s.Add("fbConnected");
        return s;
    }

    private void OnDestroy()
    {
        NotificationMgr.Instance.RemoveObserver(this);
    }

    public override void AddFocusBlock()
    {
        base.AddFocusBlock();
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;
    }

    /// <summary>
    /// Input is re-enabled only when the base class reports the block lifted; the return value is
    /// the resulting focus state.
    /// </summary>
    public override bool RemoveFocusBlock()
    {
        if (base.RemoveFocusBlock())
        {
            canvasGroup.interactable = true;
            canvasGroup.blocksRaycasts = true;
        }
        return IsFocused;
    }
}
