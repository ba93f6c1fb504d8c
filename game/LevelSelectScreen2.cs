/*
 * Runs the level-select screen. CreateUI creates one LevelSelectBoard from packPrefab for each
 * DictBoard and routes level, pack and board clicks back to this view. The view tracks topBoard
 * and topPack, which hold the player's furthest progress, and currentSelect, the board whose
 * detail is open. Changing the selection closes one board's detail and opens another. To navigate,
 * a screen name is written to TranmitData.hashTable["to"] and the exit transition's callback goes
 * there. AlignViewTo either jumps the scroll view or sets a target that Update eases toward. A
 * local-data update re-runs board updates, reselects the top board and snaps the scroll position.
 */
using System.Collections;
using System.Collections.Generic;
using et;
using SelbeRix.UI;
using SelbeRix.Utils;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectScreen2 : BaseView, INotificationObserver {

    public ScrollRect scrollView;

    /// <summary>
    /// Board whose detail is currently open; null until CreateUI selects the top board.
    /// </summary>
    private LevelSelectBoard currentSelect;

    public List<LevelSelectBoard> boards;

    public GameObject packPrefab;
    public RectTransform packsContainer;
    public VerticalLayoutGroup packsLayout;
    public LevelDataMgr levelDataMgr;

    public Image backGround;
    public List<Sprite> boardtittleBgSprite;
    public List<Color> packImgColor;
    public List<float> packImgColorAlpha;

    public GameObject selectLevelEffect;
    /// <summary>
    /// Set in Awake, so the most recently awakened instance wins; CheckSelectedLevelEffect reads
    /// selectLevelEffect through it.
    /// </summary>
    public static LevelSelectScreen2 instance;

    public Image btnHomeBg;
    public Image btnSetupBg;

    public Sprite bigPackSprite;
    public Sprite smallPackSprite;
    public Sprite bigPackBgSpriteOnSelected;
    public Sprite smallPackBgSpriteOnSelected;
    public Color packBgColorOnSelected;
    public float bigPackSpacing;
    public float smallPackSpacing;

    /// <summary>
    /// Board holding the player's furthest board; when the whole game is passed no board matches
    /// and the first board is used.
    /// </summary>
    public LevelSelectBoard topBoard;

    /// <summary>
    /// Filled with topBoard's first pack only when still null, so UpdateData keeps an already set
    /// pack even if topBoard changes.
    /// </summary>
    public PackInfoBehaviour topPack;

    public LevelSelectBoard CurrentSelect {
        get {
            return currentSelect;
        }

        set {
            currentSelect = value;
        }
    }

    // Use this for initialization
    void Awake() {

        instance = this;
        this.levelDataMgr = Singleton<LevelDataMgr>.Instance;
        ButtonMsgMark.RegisterButtonEvent4View(this);
        NotificationMgr.Instance.RegisterObserver(this);
    }
    void Start() {
        InitData();
    }
    void InitData() {
        CreateUI();

    }

    void CreateUI() {
        // Boards are rebuilt in the order of GetDictBoardList; AlignViewTo relies on this index to
        // compute scroll offsets.
        boards = new List<LevelSelectBoard>();
        List<DictBoard> data = DictLevelMgr.GetDictBoardList();
        bool finishGame = levelDataMgr.CheckPassWholeGame();

        for (int i = 0; i < data.Count; i++) {
            GameObject go = Instantiate(packPrefab);
            go.name = data[i].name;
            LevelSelectBoard board = go.GetComponent<LevelSelectBoard>();
            board.owner = this;
            // worldPositionStays false keeps the prefab's local layout values so the container's
            // layout group can place it.
            go.transform.SetParent(packsContainer, false);

            // The three callbacks send level item, pack and board clicks to this view's handlers.
            board.SetBoardData(this.levelDataMgr, data[i],

                      (LevelItemBehaviour levelItem) => {
                          OnClickLevelItem(levelItem);
                      },
                      (PackInfoBehaviour pack) => {
                          OnClickPack(pack);
                      },
                      (LevelSelectBoard b) => {
                          OnClickBoard(b);
                      }
                  );
            boards.Add(board);
            // Matches the top board by id against TopDictBoard; the match is skipped once the
            // whole game is passed.
            if (!finishGame && board.data.id == levelDataMgr.TopDictBoard.id) {
                this.topBoard = board;
            }
        }
        if (this.topBoard == null) {
            // Needs at least one board in the dictionary data.
            this.topBoard = boards[0];
        }
        if (this.topPack == null) {
            this.topPack = this.topBoard.themesBehaviours[0];
        }
        // Selection must come before CheckEffect, which opens the top board's detail.
        SelectBoard(this.topBoard);
        updateColorTheme();
        CheckEffect();
        CheckFinishGame();
    }

    void CheckEffect() {
        // Pack 1, or a pack with a "packN_played" event, shows its info directly. Otherwise its
        // effect plays; for example pack 3 without "pack3_played" calls PlayEffect. Info is hidden
        // only for pack 1 after the whole game is passed.
        if (this.topPack.data.id == 1 || EventDataMgr.IsEventTriggered(string.Format("pack{0}_played", this.topPack.data.id))) {
            this.topPack.ShowInfo(!(this.topPack.data.id == 1 && levelDataMgr.CheckPassWholeGame()));
            this.topBoard.CurrentShown = this.topPack;
            if (!levelDataMgr.CheckPassWholeGame()) {
                // The detail opens one frame later, and not at all once the whole game is passed.
                GameUtils.WaitForFramesDo(1, delegate {
                    topBoard.ShowMyDetail(0);
                });
            }
        }
        else {
            this.topPack.PlayEffect();
        }
    }

    void CheckFinishGame() {
        // Shown once per total level count: with 200 levels the event is "finish_ver200_poped", so
        // a different count shows the dialog again.
        if (levelDataMgr.CheckPassWholeGame() && !EventDataMgr.IsEventTriggered(string.Format("finish_ver{0}_poped", DictGameConstMgr.GetTotalLevelCount()))) {
            GameViewMgr.Instance.PopupDialogByDef("FinishGameDialog");
            EventDataMgr.TriggerEvent(string.Format("finish_ver{0}_poped", DictGameConstMgr.GetTotalLevelCount()));
        }
    }
    public void SelectBoard(LevelSelectBoard target) {
        this.CurrentSelect = target;
    }

    #region control event


    void On_btnBack_Click() {
        // Makes sure the table exists before writing "to"; RunAnimationOnExit's callback reads
        // that key to choose the next screen.
        if (TranmitData == null) {
            TranmitData = new TransmitVO();
        }
        if (TranmitData.hashTable == null) {
            TranmitData.hashTable = new System.Collections.Hashtable();
        }
        TranmitData.hashTable["to"] = "HomeScreen";
        RunAnimationOnExit();
    }

    void On_btnMenue_Click() {

        GameViewMgr.Instance.PopupDialogByDef("SettingDialog");
    }


    /// <summary>
    /// Finds the board with the top board's id, closes a different open board at once, selects it,
    /// shows the top pack and opens its detail with a 0.2 argument.
    /// </summary>
    void On_btnLocate_Click() {
        for (int i = 0; i < boards.Count; i++) {
            if (boards[i].data.id == this.topBoard.data.id) {
                if (this.currentSelect != null && this.currentSelect != boards[i]) {
                    this.currentSelect.HideMyDetail(0);
                }
                this.SelectBoard(boards[i]);
                this.topPack.ShowInfo(true);
                this.currentSelect.ShowMyDetail(0.2f);
                break;
            }
        }
    }

    #endregion

    #region delegate


    void OnClickLevelItem(LevelItemBehaviour levelItem) {
        // Only levels up to TopLevelID react; AddFocusBlock disables the view's input before the
        // transition starts.
        if (levelItem.levelData.id <= levelDataMgr.TopLevelID) {
            this.AddFocusBlock();
            AudioUtils.PlayMusicFadein(Audios.bgm_pg.ToString(), true, 3);
            Singleton<LevelDataMgr>.Instance.CurrentLevelID = levelItem.levelData.id;
            if (TranmitData.hashTable == null) {
                TranmitData.hashTable = new System.Collections.Hashtable();
            }
            TranmitData.hashTable["to"] = "PlayGroundScreen";
            RunAnimationOnExit();
        }
    }

    void OnClickPack(PackInfoBehaviour target) {
        // Locked packs ignore clicks. The previous pack's state is cleared with SetPackState(null)
        // before the new pack is shown.
        if (target.Unlocked) {
            if (this.currentSelect != null && this.currentSelect != target.myBoard) {
                this.currentSelect.HideMyDetail(-1);
            }
            if (this.currentSelect != null && this.currentSelect.CurrentShown != null) {
                this.currentSelect.CurrentShown.SetPackState(null);
            }
            this.SelectBoard(target.myBoard);
            target.myBoard.CurrentShown = target;
            target.ShowInfo(true);
            target.myBoard.ShowMyDetail();
        }
    }

    void OnClickBoard(LevelSelectBoard target) {
        // Clicking the open board opens it again and falls back to its first pack when none is
        // shown.
        if (this.currentSelect == target) {
            target.ShowMyDetail();
            if (target.CurrentShown == null) {
                target.CurrentShown = target.themesBehaviours[0];
            }
            target.CurrentShown.ShowInfo(true);
        }
        else if (levelDataMgr.CheckPassWholeGame() || target.data.id <= levelDataMgr.TopDictBoard.id) {
            if (this.currentSelect != null) {
                this.currentSelect.HideMyDetail();
            }
            this.SelectBoard(target);
            // The top board opens on the player's current pack; every other board opens on its
            // first pack.
            if (target == this.topBoard) {
                target.CurrentShown = this.topPack;
            }
            else {
                target.CurrentShown = target.themesBehaviours[0];
            }
            target.CurrentShown.ShowInfo(true);
            target.ShowMyDetail();
        }
    }

    #endregion

    #region Program logic function

    /// <summary>
    /// 使targetboard底部在屏幕内
    /// </summary>
    /// <param name="target"></param>
    public void AlignViewTo(LevelSelectBoard target, bool quickLocate = false) {
        // Index of the board in build order; each earlier board adds 520 plus 95 spacing to the
        // offset.
        int targetIndex = boards.IndexOf(target);
        float viewportHeight = scrollView.viewport.rect.height;
        float boardheight = 1012;
        // Boards with five or fewer levels use a 765 height instead of 1012.
        if (DictLevelMgr.GetDictLevelListByBoardID(target.data.id).Count <= 5) {
            boardheight = 765;
        }
        // For example, index 2, viewport 1600 and board 1012 give 1230 + 800 + 506 + 160 = 2696.
        float becomeVis = targetIndex * 520 + targetIndex * 95 + 0.5f * viewportHeight + 0.5f * boardheight + 160;
        
        // Normalized scroll where 1 is the top. With content 5000 and the example above: 1 - (2696
        // - 1600) / 3400 ≈ 0.678. If the point already fits within the viewport, the view stays at
        // the top.
        float value = becomeVis > viewportHeight 
            ? 1f - (becomeVis - viewportHeight) / (packsContainer.rect.height - viewportHeight) 
            : 1;
        value = Mathf.Clamp01(value);

        if (!float.IsInfinity(value)) {
            // quickLocate jumps immediately and cancels any slide in progress; otherwise Update
            // eases toward targetValue.
            if (quickLocate) {
                // Forcing canvas updates around the assignment applies the jump within the current
                // frame.
                Canvas.ForceUpdateCanvases();
                scrollView.verticalNormalizedPosition = value;
                this.isSliding = false;
                Canvas.ForceUpdateCanvases();

            }
            else {
                targetValue = value;
                this.isSliding = true;

            }
        }
    }

  
    #endregion

    #region private


    public void OnMoreCoinClick() {
        GameViewMgr.Instance.PopupDialogByDef("ShopDialog");

    }
    #endregion

    #region inherit of this

    public override void RunAnimationOnEnter() {
        base.RunAnimationOnEnter();
        ScreenTransitEffect.TransitScreen(false, delegate {
            OnEnterAnimationOver();
        });
    }
    public override void RunAnimationOnExit() {
        base.RunAnimationOnExit();
        ScreenTransitEffect.TransitScreen(true, delegate {
            // Navigates only if "to" was written; OnExitAnimationOver is not called from this
            // callback.
            if (TranmitData != null && TranmitData.hashTable != null &&TranmitData.hashTable["to"] != null) {
                GameViewMgr.Instance.GotoScreenByName(TranmitData.hashTable["to"].ToString());
            }
        });
    }
    public override void OnEnterAnimationOver() {
        base.OnEnterAnimationOver();
    }
    public override void OnExitAnimationOver() {
        base.OnExitAnimationOver();
    }
    #endregion
    private void updateColorTheme() {
        ColorThemeType theme = Singleton<LevelDataMgr>.Instance.TopColorTheme;
        this.btnHomeBg.overrideSprite = GameSprites.Instance.GetBtnCircleSmallBg(theme);
        this.btnSetupBg.overrideSprite = GameSprites.Instance.GetBtnCircleSmallBg(theme);
    }
    public void handleNotification(Notification notification) {
        switch (notification.Name) {
            case "on_after_unlock_pack":
                // The daily reward dialog appears only when TopLevelID equals
                // firstDailyRewardLevel + 1 (for example 11 when that value is 10) and today's
                // "yyyy-MM-dd/got" event is not set.
                if (DictGameConstMgr.GetValueByKey<int>("firstDailyRewardLevel") + 1 == Singleton<LevelDataMgr>.Instance.TopLevelID) {
                    if (!EventDataMgr.IsEventTriggered(string.Format("{0}/got",System.DateTime.Now.ToString("yyyy-MM-dd")))) {
                        GameViewMgr.Instance.PopupDialogByDef("DailyRewardDialog");
                    }
                }
                break;
            case "onAfterUpdateLocalData":
                this.UpdateData();
                break;
            case "onAfterAfterShowBoardDetail":
                // A body that is not a LevelSelectBoard becomes null and is ignored.
                this.CheckSelectedLevelEffect(notification.Body as LevelSelectBoard);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Moves the single shared effect under the current child of the level whose id equals
    /// TopLevelID, so it marks at most that level.
    /// </summary>
    private void CheckSelectedLevelEffect(LevelSelectBoard target) {
        if (target != null && target.levels != null) {
            for (int i = 0; i < target.levels.Count; i++) {
                if (target.levels[i].levelData!=null && target.levels[i].levelData.id == this.levelDataMgr.TopLevelID) {
                    this.selectLevelEffect.transform.SetParent(target.levels[i].current.transform, false);
                    LevelSelectScreen2.instance.selectLevelEffect.SetActive(true);
                }
            }
        }
    }

    private void UpdateData() {
        // Kept so the previously open board can be closed if the top board changes; currentSelect
        // must already be set.
        LevelSelectBoard origin = this.currentSelect;
        bool finishGame = levelDataMgr.CheckPassWholeGame();
        for (int i = 0; i < boards.Count; i++) {
            boards[i].UpdateData();
            // topBoard is not cleared first, so after the game is passed it keeps its previous
            // value.
            if (!finishGame && boards[i].data.id == levelDataMgr.TopDictBoard.id) {
                this.topBoard = boards[i];
     
            }
        }
        if (this.topBoard == null) {
            this.topBoard = boards[0];
        }
        if (this.topPack == null) {
            this.topPack = this.topBoard.themesBehaviours[0];
          
        }
        if (this.topBoard.data.id != origin.data.id) {
            origin.HideMyDetail(0);
        }
        // Hidden here; "onAfterAfterShowBoardDetail" shows it again when a board's detail opens.
        this.selectLevelEffect.SetActive(false);
        this.SelectBoard(this.topBoard);
        // Snaps rather than slides after a data refresh.
        this.AlignViewTo(this.topBoard, true);
        CheckEffect();
    }

    bool isSliding = false;
    /// <summary>
    /// Normalized scrollbar target set by AlignViewTo; used only while isSliding is true.
    /// </summary>
    public float targetValue;
    void Update() {
        if (isSliding) {
            // Each frame covers about smoothDeltaTime × 5 of the remaining distance, roughly 8% at
            // 60 fps. Within 0.0005 of the target it snaps and stops.
            scrollView.verticalScrollbar.value = Mathf.Lerp(scrollView.verticalScrollbar.value, targetValue, Time.smoothDeltaTime * 5);
            if (Mathf.Abs(scrollView.verticalScrollbar.value - targetValue) < 0.0005f) {
                scrollView.verticalScrollbar.value = targetValue;
                isSliding = false;
            }
        }
        if (Input.GetKeyDown(KeyCode.V)) {
            // Pressing V lowers the scrollbar value by 0.1.
            scrollView.verticalScrollbar.value -= 0.1f;
        }
    }

    #region INotificationObserver

    public IList<string> ListNotificationInterests() {
        IList<string> ret = new List<string>();
        ret.Add("on_after_unlock_pack");
        ret.Add("onAfterUpdateLocalData");
        ret.Add("onAfterAfterShowBoardDetail");
        return ret;
    }
    #endregion
    void OnDestroy() {
        NotificationMgr.Instance.RemoveObserver(this);
    }



    public override void AddFocusBlock() {
        base.AddFocusBlock();
        CanvasGroup canvasGroup = this.gameObject.GetAddComponent<CanvasGroup>();
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;
    }
    public override bool RemoveFocusBlock() {
        // Input comes back only when base.RemoveFocusBlock returns true; the method returns
        // IsFocused.
        if (base.RemoveFocusBlock()) {
            CanvasGroup canvasGroup = this.gameObject.GetAddComponent<CanvasGroup>();
            canvasGroup.interactable = true;
            canvasGroup.blocksRaycasts = true;
        }
        return this.IsFocused;
    }
}
