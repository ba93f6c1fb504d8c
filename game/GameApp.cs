/*
 * Holds the app-wide singleton. It starts platform services on Awake. When InitData is called, it
 * loads static tables, player progress and the screen aspect, and it exposes screen-fit scale
 * factors for other components. Each frame it turns the Escape key into an "android_back_key_up"
 * notification and ticks the GTADataMgr singleton. On resume from background, it either restarts
 * through the Launch scene after a configured idle time or shows an interstitial ad, and it
 * listens for "fbConnected" to report the Facebook login result.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using SelbeRix.Utils;
using SelbeRix.Backdoor;
using SelbeRix.Notification;
using SelbeRix.Ads;
using SelbeRix.App;
using SelbeRix.Analytics;
using SelbeRix.Analytics.GTA;
using SelbeRix.Common;
using SelbeRix.Facebook;
using SelbeRix.IAP;
using SelbeRix.WebView;

/// <summary>
/// GameApp
/// </summary>
public class GameApp : MonoBehaviour
    , INotificationObserver
{
    /// <summary>
    /// Design aspect as width over height; 0.5625 is 9/16, as in a 1080×1920 portrait layout.
    /// </summary>
    private const float DESIGN_SCREEN_RATIO = 0.5625f;

    public static GameMode Mode = GameMode.Normal;
    public static Player player = new Player();
    /// <summary>
    /// Backing field for Instance; Awake overwrites it with the live component.
    /// </summary>
    private static GameApp s_instance = null;

    public DateTime AppStartTime;
    
    /// <summary>
    /// Starts at launch time so that a resume always has a background time to compare against.
    /// </summary>
    DateTime _appEnterBackgroundTime;
    public int TargetFPS = 60;

    public GTAService gtaService;
    public RambleTrackData gtaTrackData;
    public AdClientHeyzap adsMgr;
    /// <summary>
    /// Stays 0 until InitDeviceData runs, and 0 is below 0.5625, so until then every screen counts
    /// as thinner than the design.
    /// </summary>
    private float _screenAspect;
    public RambleSyncDataController syncDataMgr;

    /// <summary>
    /// 屏幕比例 w/h
    /// </summary>
    public float ScreenAspect { get { return _screenAspect; } }
    /// <summary>
    /// Lazy lookup: it first searches the scene, then instantiates the "GameApp" prefab and keeps
    /// it across scene loads; the new object's Awake also sets s_instance.
    /// </summary>
    public static GameApp Instance {
        get {
            if (s_instance == null) {
                s_instance = FindObjectOfType(typeof(GameApp)) as GameApp;
                if (s_instance == null)
                {
                    GameObject prefab = Singleton<PrefabMgr>.Instance.loadItemPrefab("GameApp", false);
                    GameObject go = GameObject.Instantiate(prefab);
                    go.name = "GameApp";
                    s_instance = go.GetComponent<GameApp>();
                    DontDestroyOnLoad(go);
                }
            }
            return s_instance;
        }
    }
    public void InitData() {
        // The default log channel is on only in debug builds.
        Debugger.SetLogEnable("default", BuildSettings.IsDebug);
        
        
        Debugger.LogD("initDictData");
        // Static tables load first, then player progress, then the screen aspect.
        InitDictData();
        
        InitGameData();
        InitDeviceData();
    }

    private void Awake() {
        // Setting s_instance first means Instance returns this object instead of searching or
        // instantiating another one.
        s_instance = this;
        
        Input.multiTouchEnabled = false;
        // The frame-rate cap is applied only after the 5-second wait in SetTargetFrameRate.
        StartCoroutine(SetTargetFrameRate());
        AppStartTime = DateTime.Now;
        _appEnterBackgroundTime = AppStartTime;
        
        InitServices();
        NotificationMgr.Instance.RegisterObserver(this);
        
    }

    /// <summary>
    /// 初始化静态数据
    /// </summary>
    void InitDictData() {
        DictLevelMgr.LoadDictData();
        DictLocalizationMgr.LoadDictData();
        DictGameConstMgr.LoadDictData();
        DictShopItemMgr.LoadDictData();
        DictItemMgr.LoadDictData();
        
    }
    /// <summary>
    /// 初始化玩家进度
    /// </summary>
    void InitGameData() {
        // Stored data is unencrypted in debug builds and encrypted otherwise; the setting is made
        // before any data manager initialises.
        DataStorage.SetEncrypt(!BuildSettings.IsDebug);
        Singleton<LevelDataMgr>.Instance.InitData();
        Singleton<ItemDataMgr>.Instance.InitData();
        Singleton<ExtraWordMgr>.Instance.InitData();
        Singleton<EventDataMgr>.Instance.InitData();

    }

    /// <summary>
    /// 初始化平台相关数据
    /// 屏幕比例
    /// </summary>
    void InitDeviceData() {
        // Multiplying by 1f forces float division; a 1080×2340 screen gives about 0.4615.
        _screenAspect = 1f * Screen.width / Screen.height;
    }

    /// <summary>
    /// 输出时间戳
    /// </summary>
    public void ShowTimeStamp(string strTag) {
        if (BuildSettings.IsDebug) {
            Debug.LogWarning(strTag + " : " + DateTime.Now.ToLongTimeString() + " : " + Time.realtimeSinceStartup);
        }
    }

    public bool IsScreenMoreThinThanDesign(){
        // The comparisons are strict, so a screen exactly at 0.5625 is neither thinner nor fatter,
        // and both scale helpers return 1.
        if (_screenAspect < DESIGN_SCREEN_RATIO) {
            return true;
        }
        return false;
    }

    public bool IsScreenMoreFatThanDesign() {
        if (_screenAspect > DESIGN_SCREEN_RATIO ) {
            return true;
        }
        return false;
    }

    public float ExtraScaleInHeight() {
        float scaleInHeight = 1f;
        if (IsScreenMoreThinThanDesign()) {
            // The screen's height-to-width ratio over the design's; it applies only on thinner
            // screens and is 1 otherwise.
            scaleInHeight = Screen.height * GameConst.DesiginResolution_Width / (Screen.width * GameConst.DesiginResolution_Height);
        }
        return scaleInHeight;
    }

    public float ExtraScaleInWidth() {
        float scaleInWidth = 1f;
        if (IsScreenMoreFatThanDesign()) {
            // The mirror case: the screen's width-to-height ratio over the design's, and it
            // applies only on fatter screens.
            scaleInWidth = Screen.width * GameConst.DesiginResolution_Height / (Screen.height * GameConst.DesiginResolution_Width);
        }
        return scaleInWidth;
    }

    IEnumerator SetTargetFrameRate() {

        // The wait uses scaled game time.
        yield return new WaitForSeconds(5f);
        Application.targetFrameRate = TargetFPS;
        
    
    }

    // Use this for initialization
    void Start() {
        
        InitGameForMobile();
    }

    /// <summary>
    /// 初始化手机端设置
    /// </summary>
    void InitGameForMobile() {
    }

    // Update is called once per frame
    void Update() {

        // Unity reports the Android back button as KeyCode.Escape, so this covers both inputs.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            NotificationMgr.Instance.SendNotification("android_back_key_up", null);
        }

        //防止在初始化之前引用出问题
        if (Singleton<GTADataMgr>.Instance != null) {
            //exec only once per frame
            Singleton<GTADataMgr>.Instance.TimeTick(Time.deltaTime);
        }
    }

    /// <summary>
    /// 处理激活码
    /// <para>返回：json是否被处理，true表示用处了，fasle没用上</para>
    /// </summary>
    /// <param name="actionJson"></param>
    /// <returns></returns>
    protected bool DealRedeemAction(SelbeRix.Utils.SimpleJSON.JSONNode actionJson) {
        // Only an "action" of "restore_level" that carries a "value" counts as used; the method
        // reports this but grants nothing itself.
        bool jsonUsed = false;

        // 先暂时只考虑解锁所有关卡，此情况下，其他奖励钱不发
        if (actionJson != null && actionJson["action"] != null) {
            string actionName = actionJson["action"].Value;

            if (actionName == "restore_level"
                       && actionJson["value"] != null) {
                    jsonUsed = true;
            } //处理解锁关卡逻辑
        } //判断是否含有激活码数据

        return jsonUsed;
    }

    #region 初始化各种服务
    void InitServices() {

        // Services start in this order: sync controller, IAP, analytics, local notifications, ads,
        // Facebook, then audio volumes.
        syncDataMgr = new RambleSyncDataController();

        #region IAP
        IAPService.Init(true,new RambleIAPDelegate());
        #endregion
        #region GTA
        gtaService = new GTAService();
        gtaTrackData = new RambleTrackData();
        GameAnalytics.Init(gtaService, gtaTrackData);
        // The "gta" log channel follows the debug flag, while "fb" below is always on.
        Debugger.SetLogEnable("gta", BuildSettings.IsDebug);
        ApiUtils.RequestParams();
        #endregion

        #region LOCAL NOTIFICATION
        LocalNotifyServices.Init(new RambleNotificationMgr());
        #endregion

        #region Ads
        adsMgr = new AdClientHeyzap();

        AdsService.Init(adsMgr, new RambleAdDelegate());
        #endregion



        #region Debug.Log

        Debugger.SetLogEnable("fb", true);
        #endregion

        #region FB

        FacebookService.Init(null);
        #endregion

        // Music is set to 40 % volume and sounds to full volume.
        AudioUtils.SetMusicVolume(0.4f);
        AudioUtils.SetSoundVolume(1f);

    }
    #endregion
    #region 各种platform Action

    void OnApplicationPause(bool pause) {
        if (pause) {
            // Only pausing records the time, so the idle length is measured from the most recent
            // pause.
            _appEnterBackgroundTime = DateTime.Now;
        }
        if (!pause) {

            // 若已经在购买流程中，就不认为返回游戏主界面了，不用执行下面的函数
            if (IAPService.IsPurchaseBusying() || FacebookService.IsBusying() || SupportService.IsShown()) {

                // A resume during a purchase, a Facebook login or the support view skips both the
                // restart and the ad.
                return;
            }

            // 如果在后台时间过久 就重启游戏
            if ((DateTime.Now - _appEnterBackgroundTime).TotalSeconds > DictGameConstMgr.GetValueByKey<int>("backgroundTimeForRestartGame")) {
                NotificationMgr.Instance.SendNotification("msg_game_restart");
                FadeTransition.instance.transitionScene("Launch", 0.5f, 0.5f);
            } else {
                RambleAdsManager.ShowInterstitial(AdTags.onAppFocus.ToString());
            }
        }
    }
    
    /// <summary>
    /// A successful login opens the connected dialog and marks the event data as connected; a
    /// failed one sends "fbFail2Connect" and shows a localized urgent message.
    /// </summary>
    public void OnLogOver() {
        if (FacebookService.IsLoggedIn()) {

            GameViewMgr.Instance.PopupDialogByDef("FaceBookConnectedDialog");

            Singleton<EventDataMgr>.Instance.IsFBConnect = true;
        } else {
            NotificationMgr.Instance.SendNotification("fbFail2Connect");
            ParticlesMngr.instance.ShowUrgentMsg(DictLocalizationMgr.GetText("facebook_unconnected"), true);
        }
    }
    #endregion


    #region INotificationObserver implementation

    public void handleNotification(Notification notification) {
        if(notification.Name == "fbConnected"){
            OnLogOver();
        }
    }

    /// <summary>
    /// "fbConnected" is the only notification this object asks to receive, and handleNotification
    /// acts on it alone.
    /// </summary>
    public System.Collections.Generic.IList<string> ListNotificationInterests() {
        IList<string> lstIntersets = new List<string>();

        lstIntersets.Add("fbConnected");

        return lstIntersets;
    }

    #endregion




    /// <summary>
    /// 类似 OnDestroy 资源释放
    /// <para>若是绑定手机返回键模式，在返回时（Application.Quit();）是不会执行的</para>
    /// <para>断点调试时无法跳到此步骤</para>
    /// <para>Unity编辑器中的关闭指令，也不会执行，手动点击"X"可以执行到。</para>
    /// <para>不宜编写结束时处理，Android中又无OnDestory</para>
    /// </summary>
    void OnDestroy() {
        // Unregisters so the notification manager holds no reference to a destroyed object.
        NotificationMgr.Instance.RemoveObserver(this);
    }
}
