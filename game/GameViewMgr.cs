/*
 * Owns which full screen is showing and the stack of dialogs above it, and moves input focus
 * between them. Start either opens the play screen directly, when the top level is still the first
 * level, or loads the home screen. GotoScreenByName replaces the single current screen, while
 * PopupDialogByDef appends a dialog to a list whose last entry counts as the top view;
 * RemoveDialog drops any entry and hands focus back to the new top. Each view gets its TransmitVO
 * before its enter animation runs, and screen or dialog changes are broadcast through
 * NotificationMgr so other observers can react.
 */
using SelbeRix;
using SelbeRix.Notification;
using SelbeRix.UI;
using SelbeRix.Utils;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameViewMgr : MonoBehaviour, INotificationObserver
{
    //该类维护两个关系
    //1，game object <==> view
    //一个unity object 对应一个实际界面
    //2，view <===> view ，相互引用关系

    public const string LaunchView = "HomeScreen";
    public const string PlayGroundView = "PlayGroundScreen";
    public const string LevelSelectView = "LevelSelectScreen2";
    public const string SettingDialog = "SettingDialog";
    public const string ShopDialog = "ShopDialog";
    public const string ContactUsDialog = "ContactUsDialog";
    public const string DailyRewardDialog = "DailyRewardDialog";
    public const string CheatDialog = "CheatDialog";
    public const string FaceBookConnectedDialog = "FaceBookConnectedDialog";
    public const string FinishGameDialog = "FinishGameDialog";
    public const string QuestionareDialog = "QuestionareDialog";
    public const string PackageDialog = "PackageDialog";
    public const string GoldCoinOrAdCostDialog = "GoldCoinOrAdCostDialog";
    public const string LevelSummaryDialog = "LevelSummaryDialog";
    public const string NoSolutionDialog = "NoSolutionDialog";
    public const string ExtraWordCollectionDialog = "ExtraWordCollectionDialog";
    public const string ExtraWordCollectionTeachDialog = "ExtraWordCollectionTeachDialog";
    public const string ClueTipTeachDialog = "ClueTipTeachDialog";
    public const string HintAndShuffleTeachDialog = "HintAndShuffleTeachDialog";
    public const string LevelGridRewardTeachDialog = "LevelGridRewardTeachDialog";
    public const string NoAdsTeachDialog = "NoAdsTeachDialog";
    public const string TitleAndContentDialog = "TitleAndContentDialog";
    public const string GameAppPrefabItem = "GameApp";

    public Transform m_screenParent;
    public Transform m_dialogParent;
    /// <summary>
    /// Resolved lazily in Instance rather than set in Awake, so the first access searches the
    /// scene.
    /// </summary>
    private static GameViewMgr s_instance = null;

    /// <summary>
    /// Name of the screen object replaced by the last screen change; empty after the home screen
    /// loads at startup.
    /// </summary>
    private string _previousScreenName;
    /// <summary>
    /// view 界面缓存处理优先级低
    /// </summary>
    private BaseView _currentScreenView;
    /// <summary>
    /// 窗口界面缓存
    /// </summary>
    private List<BaseView> _dialogList = new List<BaseView>() ;

    public string PreviousScreenName
    {
        get { return _previousScreenName; }
    }
    public string CurrentScreenName
    {
        get { return _currentScreenView.name; }
    }
    public BaseView CurrentScreen
    {
        get { return _currentScreenView; }
    }

    /// <summary>
    /// Finds an existing component in the scene, or creates a new GameObject carrying one if none
    /// exists, and caches the result.
    /// </summary>
    public static GameViewMgr Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = FindObjectOfType(typeof(GameViewMgr)) as GameViewMgr;

                if (s_instance == null)
                {
                    s_instance = new GameObject(("GameViewMgr" + typeof(GameViewMgr).Name)).AddComponent<GameViewMgr>();
                }
            }
            return s_instance;
        }
    }

    // Use this for initialization
    void Awake()
    {
        // GameApp data is initialised here so it is ready before Start below reads level data.
        GameApp.Instance.InitData();
    }

    void Start()
    {
        NotificationMgr.Instance.RegisterObserver(this);

        // A player still on the first level skips the home screen; the "from" = "start" entry is
        // passed to the play screen in its TransmitVO.
        if (Singleton<LevelDataMgr>.Instance.TopLevelID == GameConst.LevelID_FirstLevel)
        {
            AudioUtils.PlayMusic(Audios.bgm_pg.ToString(), true);
            Singleton<LevelDataMgr>.Instance.CurrentLevelID = Singleton<LevelDataMgr>.Instance.TopLevelID;
            Hashtable ht = new Hashtable();
            ht.Add("from","start");
            Instance.GotoScreenByName(PlayGroundView, ht);
        }
        else
        {
            StartCoroutine(loadLaunchView());
        }
    }

    void OnDestroy()
    {
        NotificationMgr.Instance.RemoveObserver(this);
    }

    /// <summary>
    /// The home screen is instantiated without TransmitData or an enter animation, unlike screens
    /// opened through GotoScreenByName.
    /// </summary>
    private IEnumerator loadLaunchView()
    {
        //load home screen
        GameObject homeScreenPrefab = Singleton<PrefabMgr>.Instance.loadScreenPrefab(LaunchView);
        GameObject homeScreenGo = UnityEngine.Object.Instantiate(homeScreenPrefab);
        homeScreenGo.transform.SetParent(m_screenParent, false);
        _currentScreenView = homeScreenGo.GetComponent<BaseView>();
        _previousScreenName = string.Empty;
        // The screen is already in place before this single yield, after which the coroutine ends.
        yield return true;
    }

    // Update is called once per frame
    void Update()
    {
    }
    //p_hashTable 传输本数据
    //调用界面
    public void GotoScreenByName(string p_strTargetName, Hashtable p_hashTable = null, System.Action<Hashtable> p_callBack = null)
    {
        GameApp.Instance.ShowTimeStamp("gotoscreen start");
        // Unity defers Destroy to the end of the frame, so the old and new screens briefly
        // coexist. The recorded name is the instantiated object's name, which Unity suffixes with
        // "(Clone)".
        if (_currentScreenView != null)
        {
            //destory current screen.
            _previousScreenName = _currentScreenView.name;

            UnityEngine.Object.Destroy(_currentScreenView.gameObject);
            _currentScreenView = null;
        }

        TransmitVO transmitToTarget = new TransmitVO()
        {
            hashTable = p_hashTable,
            callBack = p_callBack 
        };

        //load new screen.
        GameObject newScreenItemPrefab = Singleton<PrefabMgr>.Instance.loadScreenPrefab(p_strTargetName);
        GameObject newScreenItemGo = UnityEngine.Object.Instantiate(newScreenItemPrefab);
        newScreenItemGo.transform.SetParent(m_screenParent, false);
        _currentScreenView = newScreenItemGo.GetComponent<BaseView>();
        //赋值 run enter , 否则先enter 动画碰到id为空会crash
        _currentScreenView.TranmitData = transmitToTarget;
        _currentScreenView.RunAnimationOnEnter();

        GameApp.Instance.ShowTimeStamp("gotoscreen end");

        // Sent after the new screen is in place, carrying the target name as the body.
        NotificationMgr.Instance.SendNotification("msg_exchange_screen", p_strTargetName, string.Empty);
    }

    /// <summary>
    /// Blocks the current top view, creates the dialog under m_dialogParent and appends it so it
    /// becomes the new top. The object is renamed to the exact dialog name, unlike screens, and the
    /// new view is returned so callers can address it.
    /// </summary>
    public BaseView PopupDialogByDef(string targetDialogName, Hashtable p_hashTable = null, System.Action<Hashtable> p_callBack = null)
    {
        TransmitVO transmitToTarget = new TransmitVO()
        {
            hashTable = p_hashTable,
            callBack = p_callBack
        };

        //popup dialog
        TopViewLoseFocus();

        //load popup window.
        GameObject dialogItemPrefab = Singleton<PrefabMgr>.Instance.loadDialogPrefab(targetDialogName);
        GameObject dialogItemGo = UnityEngine.Object.Instantiate(dialogItemPrefab);
        dialogItemGo.name = targetDialogName;
        dialogItemGo.transform.SetParent(m_dialogParent, false);
        BaseView newDialogView = dialogItemGo.GetComponent<BaseView>();
        //赋值 run enter 动画, 否则先enter 动画会获取不到id
        newDialogView.TranmitData = transmitToTarget;

        newDialogView.RunAnimationOnEnter();

        // IDialogAnim is optional; dialogs without it rely only on RunAnimationOnEnter.
        IDialogAnim dialogAnim = newDialogView.GetComponent<IDialogAnim>();
        AudioUtils.PlaySound(Audios.tanchuang.ToString());
        if (dialogAnim != null)
        {
            dialogAnim.Enter();
        }
        // Added after the enter calls, so during them GetTopDialog still returns the previous top.
        _dialogList.Add(newDialogView);

        //发布推送
        NotificationMgr.Instance.SendNotification("msg_pop_dialog", targetDialogName, string.Empty);

        return newDialogView;
    }

    /// <summary>
    /// Accepts a view that is not in the list; it is still destroyed, and focus goes to whatever is
    /// now on top, the last dialog or else the current screen.
    /// </summary>
    public void RemoveDialog(BaseView dialogView)
    {
        if (_dialogList.Contains(dialogView))
        {
            _dialogList.Remove(dialogView);
        }
        UnityEngine.Object.Destroy(dialogView.gameObject);
        TopViewGetFocus();
    }

    /// <summary>
    /// The most recently added dialog is the top; null when no dialog is open.
    /// </summary>
    public BaseView GetTopDialog()
    {
        if (_dialogList.Count > 0)
        {
            int index = _dialogList.Count - 1;
            return _dialogList[index];
        }

        return null;
    }

    /// <summary>
    /// Only the single top view is unblocked; views below keep their focus block until they become
    /// top again.
    /// </summary>
    public void TopViewGetFocus()
    {
        BaseView topview = GetTopDialog();
        if (topview != null)
        {
            topview.RemoveFocusBlock();

        }
        else if (this.CurrentScreen != null)
        {
            CurrentScreen.RemoveFocusBlock();
        }
    }

    public void TopViewLoseFocus()
    {
        BaseView topview = GetTopDialog();
        if (topview != null)
        {
            topview.AddFocusBlock();
        }
        else if (this.CurrentScreen != null)
        {
            CurrentScreen.AddFocusBlock();
        }
    }

    public BaseView CurrentActiveView()
    {
        BaseView topview = GetTopDialog();
        if (topview != null)
        {
            return topview;
        }
        else if (this.CurrentScreen != null)
        {
            return this.CurrentScreen;
        }
        return null;

    }

    /// <summary>
    /// Only the top dialog reacts to the back key, and only if it opts in; with no dialog open the
    /// key does nothing here. The dialogs shown here call RemoveDialog once their exit animation
    /// ends.
    /// </summary>
    public void OnAndroidBackKeyUp()
    {
        BaseView topview = GetTopDialog();
        if (topview != null && topview.IsResponseToBackKey())
        {
            topview.RunAnimationOnExit();
        }
    }
    #region 通知回调
    public IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add("android_back_key_up");
        return list;
    }

    public void handleNotification(Notification notification)
    {
        switch (notification.Name)
        {
            case "android_back_key_up":
                OnAndroidBackKeyUp();

                break;
            default:
                break;
        }
    }
    #endregion
}
