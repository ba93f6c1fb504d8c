/*
 * Runs a word-search board. Character buttons are laid out from the current level's map, a press
 * starts on one button and stretches along a single row or column, and on release the pressed
 * string is checked against the level's keys, then against extra words, then against length rules.
 * Pointer events feed startCoordinate and newestRectifyCoordinate, and UpdatePressedStates
 * rebuilds pressedButtonList from them whenever the selection end changes, while Update polls
 * OnFinishSelect every frame to catch the release. A correct answer passes the pressed tiles to
 * LevelDataMgr.UseKey, which fills move paths that are tweened as drop and merge steps. Buttons
 * come from charButtonPool, and those on the board are kept in usingCharButtonList, which most
 * lookups scan.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using SelbeRix.Analytics;
using SelbeRix.Word;
using SelbeRix.Utils;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using SelbeRix.Word.DB;
using Object = UnityEngine.Object;
using System.Threading.Tasks;

public class GameController : MonoBehaviour, INotificationObserver
{
    /// <summary>
    /// Instantiated by AddNewCharacterButton only when the pool has neither an exposed button at
    /// the coordinate nor a recyclable one.
    /// </summary>
    public GameObject charButtonPrefab;
    /// <summary>
    /// Gives each button's resting world position; SetGrid2D sizes it and pressedHelpGrid to the
    /// same map, so one coordinate is valid on both.
    /// </summary>
    public Grid2D basicGrid;
    /// <summary>
    /// Gives the world position a button moves to while it is part of the current selection.
    /// </summary>
    public Grid2D pressedHelpGrid;
    public Transform lowerLayer;
    public Transform upperLayer;
    public Transform triggerLayer;
    public Transform teachLayer;
    /// <summary>
    /// Made non-interactable for the duration of the level-start drop tween; when unassigned the
    /// toggle is skipped.
    /// </summary>
    public CanvasGroup m_canvasGroup;
    /// <summary>
    /// Parent of the AnswerWordItem children; InitGame rebuilds them from the found words and OnWin
    /// clones the whole object for the summary dialog.
    /// </summary>
    public GameObject answerObj;
    private GameUI _gameUI;
    /// <summary>
    /// Handle of the running drop/merge tween sequence; a new press stops it and snaps all buttons
    /// back to their cells.
    /// </summary>
    private Coroutine moveCoroutine;
    /// <summary>
    /// Handle of the running shuffle tween sequence; DropDownAndMerge and RerangeLevel stop it
    /// before starting their own.
    /// </summary>
    private Coroutine shuffleCoroutine;
    /// <summary>
    /// Refreshed on every click, every pointer enter while pressing, and every reset of the pressed
    /// buttons.
    /// </summary>
    private float _lastPressedTime;
    /// <summary>
    /// (-1,-1) means no press is active; IsPress checks only its x, so both fields must be reset
    /// together, as OnFinishSelectEnd does.
    /// </summary>
    private Vec2 startCoordinate = new Vec2(-1, -1);
    /// <summary>
    /// Current selection end, always snapped onto the start's row or column by RectifyCoordinate
    /// before it is stored.
    /// </summary>
    private Vec2 newestRectifyCoordinate = new Vec2(-1, -1);
    private MonoRecyclablePool<CharButton> charButtonPool = new MonoRecyclablePool<CharButton>();
    /// <summary>
    /// Buttons currently on the board; GetCharButtonByID, enabling, tweens and shuffles all iterate
    /// this list.
    /// </summary>
    private List<CharButton> usingCharButtonList = new List<CharButton>();
    /// <summary>
    /// Pressed buttons in drag order, first entry at the start coordinate, so the concatenated
    /// letters read the word as the player drew it.
    /// </summary>
    private List<CharButton> pressedButtonList = new List<CharButton>();
    /// <summary>
    /// Holds the previous selection during UpdatePressedStates so only buttons that just joined get
    /// the new-press effect.
    /// </summary>
    private List<CharButton> _effectButtonList = new List<CharButton>();

    /// <summary>
    /// Incremented once per release that ends an active press, whatever the result.
    /// </summary>
    public int tryCount;
    private int _clickTime; // 本次触点击次数

    // 教学模式
    public TeachController teachController;
    public AutoSlideTip autoSlideTip;

    // 提示和洗牌
    public HintController hintController;

    /// <summary>
    /// Set in Start from the first GameUI found in the scene.
    /// </summary>
    public GameUI MainUI { get { return _gameUI; } }

    //---------------------------------------------------------------------------------------------------

    public bool IsPress { get { return startCoordinate.x != -1; } }

    public List<CharButton> UsingCharButtonList { get { return usingCharButtonList; } }
    /// <summary>
    /// Read through the singleton on every access, so after LevelDataMgr.LoadLevel it already
    /// returns the new level.
    /// </summary>
    public LevelInfo CurLevelInfo { get { return Singleton<LevelDataMgr>.Instance.CurLevelInfo; } }

    public float LastPressedTime
    {
        get { return _lastPressedTime; }
        set { _lastPressedTime = value; }
    }

    //---------------------------------------------------------------------------------------------------

    void Start()
    {
        // Registers for the messages named in ListNotificationInterests; OnDestroy removes the
        // registration.
        NotificationMgr.Instance.RegisterObserver(this);
        _gameUI = GameObject.FindObjectOfType<GameUI>();
    }

    void OnDestroy()
    {
        NotificationMgr.Instance.RemoveObserver(this);
    }

    void Update()
    {
        // Release is detected by polling Input.GetMouseButtonUp here rather than by a pointer-up
        // event on a button, so a release anywhere on screen ends the selection.
        OnFinishSelect();
    }

    /// <summary>
    /// On regaining focus, a press that was open when focus was lost may never see its button-up,
    /// so one frame later the selection is judged and cleared with force.
    /// </summary>
    void OnApplicationFocus(bool isFocus)
    {
        if (isFocus)
        {
            GameUtils.WaitForFramesDo(1, () =>
            {
                OnFinishSelect(true);
            });
        }
    }

    //  ---------------------------------------------------------------------------------

    public void InitData()
    {
        teachController.InitData();
    }

    void InitGame(LoadLevelResultType loadLevelResultType)
    {
        // Stops the previous level's start, tween and teach coroutines before the board is
        // rebuilt, so none of them moves buttons of the new layout.
        StopAllCoroutines();
        // Map width and height come from the level, so both grids match the tile coordinates used
        // below.
        SetGrid2D(new Vec2(CurLevelInfo.MapX, CurLevelInfo.MapY));
        InitCharacterButtons(loadLevelResultType);
        // The answer panel shows the words found so far (a resumed board keeps them).
        foreach (Transform item in answerObj.transform)
            Destroy(item.gameObject);
        // Re-adds every word already found, in the order LevelDataMgr returns them.
        foreach (string word in Singleton<LevelDataMgr>.Instance.GetAllFoundWord())
            AddAnswerWord(word);
    }

    void AddAnswerWord(string word)
    {
        // Creates one AnswerWordItem row under answerObj; also called after each correct answer so
        // the panel grows during play.
        GameObject item = Instantiate(Singleton<PrefabMgr>.Instance.loadItemPrefab("AnswerWordItem"), answerObj.transform);
        item.GetComponent<AnswerWordItem>().Content = word;
    }

    void SetGrid2D(Vec2 map_size)
    {
        basicGrid.SetGrid2D(map_size.x, map_size.y);
        pressedHelpGrid.SetGrid2D(map_size.x, map_size.y);
    }

    void InitCharacterButtons(LoadLevelResultType loadLevelResultType)
    {
        // Returns all current buttons to the pool first, so GenerateCharButtons can reuse them
        // instead of instantiating new ones.
        ReleaseAllCharButtons();
        GenerateCharButtons(LoadCharButtonType.Init, loadLevelResultType);
    }

    void ReleaseAllCharButtons()
    {
        // Always takes index 0 because ReleaseCharacterButton removes that entry from the list;
        // the loop ends once every button has been removed.
        while (usingCharButtonList.Count != 0)
        {
            ReleaseCharacterButton(usingCharButtonList[0]);
        }
    }

    enum LoadCharButtonType
    {
        Init,
        Shuffle
    }
    /// <summary>
    /// Walks every tile of the level map and, for each whose unit maps to a letter other than '-',
    /// fetches a button at that coordinate, stamps it with the tile id and letter, moves it under
    /// lowerLayer and marks reward cells. '-' stands for an empty cell here and in
    /// IsRectifyCoordinateEffective.
    /// </summary>
    void GenerateCharButtons(LoadCharButtonType loadType, LoadLevelResultType loadLevelResultType)
    {
        foreach (var content in CurLevelInfo.Maps)
        {
            Vec2 coordinate = new Vec2(content.X, content.Y);
            if (content != null)
            {
                // 注意ListContent和二维数组map方向的区别
                char new_char_value = WordHelper.GetCharByUnitId(content.UnitId);
                if (new_char_value != '-')
                {
                    CharButton character_button = GetCharacterButton(coordinate);
                    character_button.ButtonID = content.id;
                    character_button.character = new_char_value.ToString();
                    character_button.transform.SetParent(lowerLayer, true);

                    // Reward cells get SetReward(true, false) only on a designed load of the top
                    // level; resumed boards and other levels take the one-argument form.
                    if (Singleton<LevelDataMgr>.Instance.CheckRewardCell(content.id))
                    {
                        if (Singleton<LevelDataMgr>.Instance.IsTopLevel() && loadLevelResultType == LoadLevelResultType.Designed)
                            character_button.SetReward(true, false);
                        else
                            character_button.SetReward(true);
                    }
                }
            }
        }

        foreach (CharButton button in usingCharButtonList)
        {
            // Every button on the board is scaled to the grid's cell scale after the layout pass.
            button.SetInnerScale(basicGrid.GridScale);
            GameUtils.WaitForFramesDo(1, () =>
            {
            });
        }
    }

    public void LoadLevelFromWordSDK(LoadLevelType loadType)
    {
        int levelID = Singleton<LevelDataMgr>.Instance.CurrentLevelID;
        // The result type tells the rest of the start sequence whether a designed board or a saved
        // board was loaded; it steers the drop tween, reward marking and intro effects.
        LoadLevelResultType loadLevelResultType = Singleton<LevelDataMgr>.Instance.LoadLevel(levelID, loadType);
        
        ReloadLevel(loadLevelResultType);
    }

    public void ReloadLevel(LoadLevelResultType loadLevelResultType)
    {
        InitGame(loadLevelResultType);
        // Board state is rebuilt synchronously by InitGame before the start sequence begins
        // animating it.
        StartCoroutine(LevelStart(loadLevelResultType));
    }

    IEnumerator LevelStart(LoadLevelResultType loadLevelResultType)
    {
        int levelID = Singleton<LevelDataMgr>.Instance.CurrentLevelID;

        // 立刻设置键盘位置，避免屏幕滑动
        SetAllCharButtonInitPosBeforeLevelStart(loadLevelResultType);

        yield return new WaitForSeconds(GameConst.TimeDuration_Tiny);

        // 屏蔽界面滑动
        GameViewMgr.Instance.CurrentScreen.AddFocusBlock();
        NotificationMgr.Instance.SendNotification("msg_level_on_load", null, string.Empty);
        NotificationMgr.Instance.SendNotification("msg_color_theme_changed", null, string.Empty);
        // Buttons stay disabled until the teaching step has finished, when they are re-enabled
        // below.
        SetAllCharButtonEnable(false);

        Singleton<GTADataMgr>.Instance.OnLevelLoad(loadLevelResultType);

        // 正常开局
        if (loadLevelResultType == LoadLevelResultType.Designed)
        {
            // 非第一关
            if (Singleton<LevelDataMgr>.Instance.CurrentLevelID != GameConst.LevelID_FirstLevel || !Singleton<LevelDataMgr>.Instance.IsTopLevel())
            {
                AudioUtils.PlaySound(Audios.start_level.ToString());
                NotificationMgr.Instance.SendNotification("msg_effect_level_start", null, string.Empty);
                yield return new WaitForSeconds(1.5f);
                NotificationMgr.Instance.SendNotification("msg_levelstart_ani_over", null, string.Empty);
            }

            // Starts the row-by-row drop after 0.3 s; the following 1.5 s wait gives it time
            // before interaction resumes.
            CharacterButtonInitTween(0.3f);

            yield return new WaitForSeconds(1.5f);
        }
        // 非开局
        else
        {
            yield return new WaitForSeconds(0.2f);
            // A resumed board has no drop animation, so the clue tip is shown right away.
            _gameUI.cgClueTip.alpha = 1;
        }

        // 解冻界面滑动
        GameViewMgr.Instance.CurrentScreen.RemoveFocusBlock();

        // 检查关卡是否卡住
        if (hintController.CheckGameStuck())
        {
            NotificationMgr.Instance.SendNotification("msg_game_got_stuck", null, string.Empty);
        }

        // 开始教学
        if (Singleton<LevelDataMgr>.Instance.IsTopLevel())
        {
            // Teaching runs only on the top level and is awaited, so buttons stay disabled while a
            // teach step is waiting.
            yield return StartCoroutine(ProcessGameTeach(levelID));
        }
        SetAllCharButtonEnable(true);
        //如果不是强制不存档关卡 就执行存档操作
        if (!DictGameConstMgr.CheckForceTeachLevel(levelID))
            Singleton<LevelDataMgr>.Instance.SaveTopLevelContent();
    }

    void SetAllCharButtonEnable(bool isEnabled)
    {
        foreach (CharButton characterButton in usingCharButtonList)
        {
            characterButton.SetTriggerEnable(isEnabled);
        }
    }

    CharButton GetCharacterButton(int x, int y)
    {
        return GetCharacterButton(new Vec2(x, y));
    }

    /// <summary>
    /// Resolves a coordinate in three tiers: an exposed button already at that coordinate, then a
    /// recyclable button moved there, then a new instance. Only buttons from the last two tiers are
    /// added to usingCharButtonList; an exposed button is returned as is.
    /// </summary>
    public CharButton GetCharacterButton(Vec2 coordinate)
    {
        CharButton character_button;
        if ((character_button = GetExposedCharacterButton(coordinate)) == null)
        {
            if ((character_button = GetRecycableCharacterButton(coordinate)) == null)
            {
                character_button = AddNewCharacterButton(coordinate);
            }
            if (!usingCharButtonList.Contains(character_button))
            {
                usingCharButtonList.Add(character_button);
            }
        }
        return character_button;
    }

    /// <summary>
    /// Linear search of the buttons on the board; on a miss it logs an error and returns null, and
    /// callers in this file use the result directly, so the ID must still be on the board.
    /// </summary>
    public CharButton GetCharButtonByID(int charButtonID)
    {
        foreach (var charButton in usingCharButtonList)
        {
            if (charButton.ButtonID == charButtonID)
                return charButton;
        }
        Debug.LogError("no such button with ID: " + charButtonID);
        return null;
    }

    CharButton GetExposedCharacterButton(Vec2 coordinate)
    {
        // Matches on real_coordinate, the logical grid cell, not on the button's world position.
        return charButtonPool.GetExposedObject((CharButton a) =>
        {
            return Vec2.Vec2Equal(coordinate, a.real_coordinate);
        });
    }

    CharButton GetRecycableCharacterButton(Vec2 coordinate)
    {
        CharButton character_button = charButtonPool.GetRecyclableObject();
        if (character_button != null)
        {
            // Marked unrecyclable and exposed so the pool will not hand it out again and
            // GetExposedCharacterButton can find it at its new coordinate.
            character_button.real_coordinate = coordinate;
            character_button.SetUnrecyclable();
            character_button.SetExposed();
        }
        return character_button;
    }

    CharButton AddNewCharacterButton(Vec2 coordinate)
    {
        CharButton charButton = Object.Instantiate(charButtonPrefab).GetComponent<CharButton>();
        charButton.transform.SetParent(lowerLayer);
        charButton.transform.localScale = Vector3.one;
        charButton.real_coordinate = coordinate;
        // Pointer-down starts a selection and pointer-enter extends it; these are the only
        // bindings from a button's trigger area to this controller.
        charButton.triggerArea.Add<CharButton>(ManualOnCharacterButtonClick, charButton, P_EventType.OnDown);
        charButton.triggerArea.Add<CharButton>(ManualOnCharacterButtonPointerEnter, charButton, P_EventType.OnEnter);
        charButtonPool.AddWithIRecycledInit(charButton);
        return charButton;
    }

    /// <summary>
    /// Reward flag and ID are cleared only for buttons still listed as in use. Passing false for
    /// set_disable_directly keeps the button visible and active so RemovePressdButton can play its
    /// elimination tween, while SetUnexposed already hides it from coordinate lookups.
    /// </summary>
    void ReleaseCharacterButton(CharButton target, bool set_disable_directly = true)
    {
        // 清除掉字母的奖励标记 - 试图重用
        if (usingCharButtonList.Contains(target))
        {
            target.SetReward(false);
            target.ButtonID = 0;
            usingCharButtonList.Remove(target);
        }
        target.SetUnexposed();
        if (set_disable_directly)
            target.SetDisableAndRecycable();
    }

    public void ManualOnCharacterButtonClick(CharButton cb)
    {
        // Real input overrides the teaching simulation and the auto-slide tip, so a player touch
        // stops either before the press is handled.
        if (teachController != null && teachController.SimulatePlaying)
            teachController.StopSimulatePlay();

        if (autoSlideTip != null && autoSlideTip.AutoSlidePlaying)
            autoSlideTip.StopSimulatePlay();

        // The sound is chosen before the selection changes, because the handler compares against
        // the previous newestRectifyCoordinate.
        AudioOnCharButtonClickHandle(cb.real_coordinate);
        AutoOnCharacterButtonClick(cb);
    }

    /// <summary>
    /// Shared by real clicks and simulated input. If a drop tween is still running it is stopped
    /// and every button is snapped to its cell so the new press starts from settled positions. A
    /// click while a press is already active changes only the timestamp.
    /// </summary>
    public void AutoOnCharacterButtonClick(CharButton cb)
    {
        if (moveCoroutine != null)
        {
            StopCoroutine(moveCoroutine);
            ResetAllButtonsPosition();
        }
        if (!IsPress)
        {
            Vec2 startButtonCoordinate = cb.real_coordinate;
            CharButton startCB = GetCharacterButton(startButtonCoordinate);
            startCB.OnEffectivePress();
            startCoordinate = startButtonCoordinate;
            newestRectifyCoordinate = startButtonCoordinate;
            // With start and end equal, the rebuild yields a single pressed button.
            UpdatePressedStates();
        }
        _lastPressedTime = Time.time;
    }

    public void ManualOnCharacterButtonPointerEnter(CharButton cb)
    {
        // 鼠标不按下，不进行反馈
        if (!Input.GetMouseButton(0))
            return;

        // 处于教学阶段 字符拖到正确位置的时候直接选中
        if (teachController != null && teachController.SimulatePlaying)
        {
            // During the teaching simulation, dragging onto any button ends the simulation and
            // starts a fresh press at that button.
            teachController.StopSimulatePlay();
            ManualOnCharacterButtonClick(cb);
            return;
        }
        AudioOnCharButtonClickHandle(cb.real_coordinate);
        AutoOnCharacterButtonPointerEnter(cb);
    }

    public void AutoOnCharacterButtonPointerEnter(CharButton cb)
    {
        // An enter with no active press, for example a drag that began outside any button, starts
        // the selection at this button.
        if (!IsPress)
        {
            AutoOnCharacterButtonClick(cb);
            return;
        }
        
        Vec2 new_rectify_coordinate = RectifyCoordinate(startCoordinate, cb.real_coordinate);

        // 新的矫正坐标不重复，而且有效
        if (newestRectifyCoordinate != new_rectify_coordinate && IsRectifyCoordinateEffective(new_rectify_coordinate))
        {
            newestRectifyCoordinate = new_rectify_coordinate;
            UpdatePressedStates();
        }

        _lastPressedTime = Time.time;
    }

    /// <summary>
    /// Snaps a point onto the start's row or column, whichever axis has the larger offset; ties go
    /// to the column. From start (2,3): pointer (5,4) has dx 3 &gt; dy 1 and gives (5,3); pointer
    /// (3,5) gives (2,5); pointer (4,5) ties at 2 and gives (2,5).
    /// </summary>
    Vec2 RectifyCoordinate(Vec2 start_button_coordinate, Vec2 coordinate)
    {
        if (Mathf.Abs(start_button_coordinate.x - coordinate.x) > Mathf.Abs(start_button_coordinate.y - coordinate.y))
        {
            return new Vec2(coordinate.x, start_button_coordinate.y);
        }
        else
        {
            return new Vec2(start_button_coordinate.x, coordinate.y);
        }
    }

    /// <summary>
    /// Checks every cell from the start to the candidate end inclusive along the axis that differs;
    /// any '-' cell rejects it. A candidate equal to the start is accepted.
    /// </summary>
    bool IsRectifyCoordinateEffective(Vec2 new_rectify_coordinate)
    {
        if (startCoordinate.x != new_rectify_coordinate.x)
        {
            int min = Math.Min(startCoordinate.x, new_rectify_coordinate.x);
            int max = Math.Max(startCoordinate.x, new_rectify_coordinate.x);
            for (int i = min; i <= max; ++i)
            {
                Vec2 grid_coordinate = new Vec2(i, startCoordinate.y);
                if (Singleton<LevelDataMgr>.Instance.GetCharValueByCoordinate(grid_coordinate) == '-')
                    return false;
            }
        }
        else if (startCoordinate.y != new_rectify_coordinate.y)
        {
            int min = Math.Min(startCoordinate.y, new_rectify_coordinate.y);
            int max = Math.Max(startCoordinate.y, new_rectify_coordinate.y);
            for (int i = max; i >= min; --i)
            {
                Vec2 grid_coordinate = new Vec2(startCoordinate.x, i);
                if (Singleton<LevelDataMgr>.Instance.GetCharValueByCoordinate(grid_coordinate) == '-')
                    return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Snaps every non-empty map tile's button to its resting cell after finishing its tween;
    /// GetCharacterButton may create or recycle a button if none is exposed at a coordinate.
    /// </summary>
    void ResetAllButtonsPosition()
    {
        foreach (var content in CurLevelInfo.Maps)
        {
            Vec2 coordinate = new Vec2(content.X, content.Y);
            if (content == null || WordHelper.GetCharByUnitId(content.UnitId) == '-')
                continue;
            CharButton char_button = GetCharacterButton(coordinate);
            char_button.SetTweenComplete();
            char_button.transform.position = basicGrid.GetCell3DPositon(coordinate, false);
        }
    }

    /// <summary>
    /// Rebuilds the selection from scratch on every change: snapshot the old list, reset it,
    /// recompute the coordinates, re-press. Only buttons missing from the snapshot get the
    /// new-press effect; growing A,B to A,B,C triggers it only for C. The current string is then
    /// broadcast.
    /// </summary>
    void UpdatePressedStates()
    {
        _effectButtonList = new List<CharButton>(pressedButtonList);

        ResetPressedButtons();
        List<Vec2> pressed_vec2_list = UpdatePressedCoordinate();
        UpdatePressedButtons(pressed_vec2_list);

        // 处理特效
        foreach (CharButton button in pressedButtonList)
        {
            if (!_effectButtonList.Contains(button))
            {
                button.onNewAddEffecttivePress();
                _effectButtonList.Add(button);
            }
        }
        // 准备数据
        string strPressed = GetPressedString();
        Hashtable table = new Hashtable();
        table["pressed_word"] = strPressed;
        NotificationMgr.Instance.SendNotification("msg_pressed_new_button", table, string.Empty);
    }

    /// <summary>
    /// Moves each pressed button back to its basicGrid cell and cancels its pressed look before the
    /// list is emptied.
    /// </summary>
    public void ResetPressedButtons()
    {
        _lastPressedTime = Time.time;
        foreach (CharButton cb in pressedButtonList)
        {
            cb.transform.position = basicGrid.GetCell3DPositon(cb.real_coordinate);
            cb.OnCancelPress();
        }
        pressedButtonList.Clear();
    }

    /// <summary>
    /// Lists the cells from start to end so the word reads in drag order. Horizontal cells are
    /// built with x ascending and reversed when the start lies to the right; vertical cells are
    /// built with y descending and reversed when the start has the smaller y. Start (1,2) to end
    /// (1,4): built 4,3,2, then reversed to 2,3,4.
    /// </summary>
    List<Vec2> UpdatePressedCoordinate()
    {
        List<Vec2> pressed_vec2_list = new List<Vec2>();
        if (startCoordinate.x != newestRectifyCoordinate.x) // horizontal
        {
            int min = Math.Min(startCoordinate.x, newestRectifyCoordinate.x);
            int max = Math.Max(startCoordinate.x, newestRectifyCoordinate.x);
            for (int i = min; i <= max; ++i)
            {
                pressed_vec2_list.Add(new Vec2(i, startCoordinate.y));
            }
            if (startCoordinate.x > newestRectifyCoordinate.x)
            {
                pressed_vec2_list.Reverse();
            }
        }
        else if (startCoordinate.y != newestRectifyCoordinate.y) // vertical
        {
            int min = Math.Min(startCoordinate.y, newestRectifyCoordinate.y);
            int max = Math.Max(startCoordinate.y, newestRectifyCoordinate.y);
            for (int i = max; i >= min; --i)
            {
                pressed_vec2_list.Add(new Vec2(startCoordinate.x, i));
            }
            if (startCoordinate.y < newestRectifyCoordinate.y)
            {
                pressed_vec2_list.Reverse();
            }
        }
        else if (Vec2.Vec2Equal(startCoordinate, newestRectifyCoordinate))
        {
            pressed_vec2_list.Add(new Vec2(startCoordinate.x, startCoordinate.y));
        }
        return pressed_vec2_list;
    }

    /// <summary>
    /// Appends buttons in the coordinate list's order, so the list must not be empty, then lifts
    /// each one to its pressedHelpGrid position with the pressed look.
    /// </summary>
    void UpdatePressedButtons(List<Vec2> pressed_vec2_list)
    {
        Vec2 endPos = pressed_vec2_list[pressed_vec2_list.Count - 1];
        foreach (Vec2 pressed_vec2 in pressed_vec2_list)
        {
            pressedButtonList.Add(GetCharacterButton(pressed_vec2));
        }
        foreach (CharButton cb in pressedButtonList)
        {
            cb.transform.position = pressedHelpGrid.GetCell3DPositon(cb.real_coordinate);
            cb.OnEffectivePress();
        }
    }

    public void OnFinishSelect(bool force = false)
    {
        // Releases during the teaching simulation or the auto-slide tip are not judged, so
        // simulated drags never count as answers.
        if (teachController.SimulatePlaying)
            return;
        if (autoSlideTip.AutoSlidePlaying)
            return;

        AnswerResult enErrorType = AnswerResult.Correct;
        if (IsPress)
        {
            // force lets OnApplicationFocus judge a press whose mouse-up was never seen.
            if (Input.GetMouseButtonUp(0) || force)
            {
                // 记录答案尝试次数
                tryCount += 1;

                //需要更新暂存关卡状态
                string strPressed = GetPressedString();

                int pressedCharCount = strPressed.Length;
                //大于等于3个字母 检查是否在单词集合内
                if (pressedCharCount >= GameConst.WordMinLength)
                {
                    if (IsRightAnswer())
                    {
                        // The coroutine runs synchronously up to its first yield, so it reads and
                        // clears pressedButtonList before OnFinishSelectEnd below runs.
                        StartCoroutine(OnRightAnswer());
                    }
                    else if (ExtraWordDB.CheckExtraWord(strPressed))
                    {
                        // Sets the result to ExtraWord, ExtraWordRepeat or NotAWord; every one of
                        // these is not Correct, so extra words also go through OnErrorAnswer and
                        // their buttons are reset.
                        OnExtraWord(strPressed,out enErrorType);
                    }
                    else
                        enErrorType = AnswerResult.NotAWord;
                }
                else
                {
                    if (pressedCharCount == 1)
                        enErrorType = AnswerResult.OneLetter;
                    else if (pressedCharCount == 2)
                        enErrorType = AnswerResult.TwoLetter;
                    else
                        enErrorType = AnswerResult.EmptyString;

                    OnTooShortAnswer(enErrorType);
                }
                //不是正确答案 则需要重载
                if (enErrorType != AnswerResult.Correct)
                    OnErrorAnswer(enErrorType);

                // Clearing the coordinates ends the press; the pressed list itself is emptied by
                // the error path or by OnRightAnswer.
                OnFinishSelectEnd();
            }
        }
    }

    public void OnFinishSelectEnd()
    {
        startCoordinate = new Vec2(-1, -1);
        newestRectifyCoordinate = new Vec2(-1, -1);
    }

    //回答错误 
    void OnErrorAnswer(AnswerResult answerResult)
    {
        //回答错误
        AudioOnErrorAnswer();

        // Returns the buttons to their cells; the notification below carries the result type so
        // listeners can tell the error kinds apart.
        ResetPressedButtons();

        //错误 需要提示不同类型的错误 
        NotificationMgr.Instance.SendNotification("msg_on_answer_incorrect", answerResult, string.Empty);
    }

    void OnTooShortAnswer(AnswerResult answerResult)
    {
        // Only a two-letter selection shows a message; one letter and empty strings are silent.
        if (answerResult == AnswerResult.TwoLetter)
        {
            string msg = DictLocalizationMgr.GetText("too_short_word_found");
            ParticlesMngr.instance.ShowUrgentMsg(msg, true);
        }
    }

    // 处理正确答案
    bool IsRightAnswer()
    {
        // Passes the pressed cells' tile infos, in drag order, to the level's key check.
        return CurLevelInfo.TryUseKey(GetPressContentInfoArray().ToArray());
    }

    
    /// <summary>
    /// Handles a found key: the level data is updated and buttons removed at once, remaining
    /// buttons drop after 0.2 s, input returns after another 0.5 s, then the level is saved and win
    /// or stuck is handled. Buttons are disabled and a focus block is held for the whole sequence.
    /// </summary>
    IEnumerator OnRightAnswer()
    {
        SetAllCharButtonEnable(false);

        GameViewMgr.Instance.CurrentScreen.AddFocusBlock();
        Debugger.LogD("add block on rightanswer");
        int levelId = Singleton<LevelDataMgr>.Instance.CurrentLevelID;

        AudioOnRightAnswer(0, true);
        //更新level状态
        string pressedWord = GetPressedString();

        List<TileInfo> removedContentList = GetPressContentInfoArray();
        List<Vec2Path> moveVerticalList = new List<Vec2Path>();
        List<Vec2Path> moveHorizonalList = new List<Vec2Path>();
        // UseKey fills the two lists with the moves of surviving cells, split into vertical and
        // horizontal paths.
        Singleton<LevelDataMgr>.Instance.UseKey(removedContentList.ToArray(), moveVerticalList, moveHorizonalList);
        Singleton<LevelDataMgr>.Instance.FoundNewWord(pressedWord);
        AddAnswerWord(pressedWord);
        // Rewards are read before RemovePressdButton, because releasing a button clears its reward
        // flag and ButtonID and takes it off the board list that GetCharButtonByID searches.
        List<int> rewardCellIdList = GetRightAnswerReward();
        CollectRightAnswerReward(rewardCellIdList);

        RemovePressdButton();

        // clear list
        pressedButtonList.Clear();

        if (teachController != null && teachController.IsTeaching)
            teachController.SetNextWordToTeachingLayer();

        yield return new WaitForSeconds(0.2f);
        // 往下移动和合并字符块
        DropDownAndMerge(moveVerticalList, moveHorizonalList);

        yield return new WaitForSeconds(0.5f);

        SetAllCharButtonEnable(true);

        // 保存关卡信息
        if (!DictGameConstMgr.CheckForceTeachLevel(levelId))
            Singleton<LevelDataMgr>.Instance.SaveTopLevelContent();

        // 通知正确答案
        Hashtable msgBody = new Hashtable();
        msgBody["pressed_word"] = pressedWord;
        NotificationMgr.Instance.SendNotification("msg_on_answer_correct", msgBody, string.Empty);

        // Win and stuck are decided right after the board update, before the optional wait for a
        // combo display.
        bool isWin = IsWin();
        bool isStuck = hintController.CheckGameStuck();

        if (GameCombo.Instance.IsShowingCombo == true)
            yield return new WaitForSeconds(1.0f);

        if (isWin)
        {
            //完成一个关卡
            Singleton<GTADataMgr>.Instance.OnLevelEnd(EndLevelType.Pass);
            // The top-level duration is reported only when the level just won is the top level.
            if (Singleton<LevelDataMgr>.Instance.IsTopLevel() == true)
                Singleton<GTADataMgr>.Instance.OnPassOrRestartTopLevel(EndLevelType.Pass, Singleton<LevelDataMgr>.Instance.GetTopLevelDuration());

            // The focus block is not removed on this path here; OnWin removes it in Normal mode
            // after its 0.5 s wait.
            StartCoroutine(OnWin());
        }
        else if (isStuck)
        {
            GameViewMgr.Instance.CurrentScreen.RemoveFocusBlock();
            NotificationMgr.Instance.SendNotification("msg_game_got_stuck", null, string.Empty);
            Debugger.LogD("remove block on rightanswer shuffle...");
        }
        else
        {
            GameViewMgr.Instance.CurrentScreen.RemoveFocusBlock();
            Debugger.LogD("remove block on rightanswer normal...");
        }
    }
    void ProcessWinOrStuck()
    {
    }

    void OnExtraWord(string pressedWord, out AnswerResult answerResult)
    {
        if (BuildSettings.IsDebug)
            Debugger.LogD(pressedWord + " is extraWord");

        // A word not yet recorded is added; if adding fails it is treated as NotAWord. A known
        // word only shows a message and counts as a repeat.
        if (Singleton<ExtraWordMgr>.Instance.CheckNewExtraWord(pressedWord) == true)
        {
            //记录起来
            bool isAdd = Singleton<ExtraWordMgr>.Instance.AddNewExtraWord(pressedWord);
            if (!isAdd)
            {
                answerResult = AnswerResult.NotAWord;
                return;
            }

            List<GameObject> pressedButtonGoList = new List<GameObject>();
            var prefab = Singleton<PrefabMgr>.Instance.loadItemPrefab("CharButtonFly");
            // Each fly copy is created at the pressed button's current, lifted position with its
            // letter, color and scale, before the error path resets the buttons.
            foreach (var button in pressedButtonList)
            {
                GameObject cbfObj = Instantiate(prefab);
                cbfObj.transform.position = button.transform.position;
                var cbf = cbfObj.GetComponent<CharButtonFly>();
                cbf.UpdateInfo(button.character, button.coverImage.color, button.GetInnerScale());

                pressedButtonGoList.Add(cbfObj);
            }

            StartCoroutine(_gameUI.StartExtraWordFly(pressedButtonGoList));

            answerResult = AnswerResult.ExtraWord;
            AudioUtils.PlaySound(Audios.extra_word.ToString());
        }
        else
        {
            string msg = DictLocalizationMgr.GetText("extra_word_found");
            msg = string.Format(msg, pressedWord);
            ParticlesMngr.instance.ShowUrgentMsg(msg, true);

            answerResult = AnswerResult.ExtraWordRepeat;
        }
    }

    /// <summary>
    /// Orientation comes from the first two pressed buttons, so at least two must be pressed; equal
    /// x means a vertical word, and the removal effect receives the inverse flag.
    /// </summary>
    void RemovePressdButton()
    {
        bool isVertical = true;
        if(pressedButtonList[0].real_coordinate.x != pressedButtonList[1].real_coordinate.x)
            isVertical = false;
        foreach (var button in pressedButtonList)
        {
            // Released without disabling so the button can still play its elimination tween.
            ReleaseCharacterButton(button, false);

            button.OnEliminateTween();
            StartCoroutine(GameEffect.Instance.PlayEffectCharButtonRemove(button.transform.position, button.GetInnerScale(), !isVertical));
        }
    }

    List<int> GetRightAnswerReward()
    {
        List<int> cellIdList = new List<int>();
        foreach (CharButton button in pressedButtonList)
        {
            if (button.WithReward)
            {
                // Stores the button's tile ID, which CollectRightAnswerReward uses to find the
                // button again.
                cellIdList.Add(button.ButtonID);
            }
        }
        return cellIdList;
    }

    public void Shuffle()
    {
        // Disappear tween, pause, then the async rebuild; the sound plays immediately.
        StartCoroutine(StartShuffle());
        AudioUtils.PlaySound(Audios.shuffle1.ToString());
    }

    /// <summary>
    /// Each moved button's real_coordinate is set before any tween starts, so coordinate lookups
    /// already see the new layout while buttons are still sliding. Running move and shuffle
    /// sequences are stopped so only this one positions buttons.
    /// </summary>
    void DropDownAndMerge(List<Vec2Path> moveVerticalList, List<Vec2Path> moveHorizonalList)
    {
        List<CharacterButtonTweenStruct> verticalList = new List<CharacterButtonTweenStruct>();
        foreach (var vec2path in moveVerticalList)
        {
            CharButton charButton = GetCharButtonByID(vec2path.moveCellID);
            charButton.real_coordinate = new Vec2(vec2path.to.x, vec2path.to.y);
            verticalList.Add(
                new CharacterButtonTweenStruct(
                    charButton,
                    basicGrid.GetCell3DPositon(new Vec2(vec2path.to.x, vec2path.to.y)),
                    1));
        }
        List<CharacterButtonTweenStruct> horizonalList = new List<CharacterButtonTweenStruct>();
        foreach (var vec2path in moveHorizonalList)
        {
            CharButton charButton = GetCharButtonByID(vec2path.moveCellID);
            charButton.real_coordinate = new Vec2(vec2path.to.x, vec2path.to.y);
            horizonalList.Add(
                new CharacterButtonTweenStruct(
                    charButton,
                    basicGrid.GetCell3DPositon(new Vec2(vec2path.to.x, vec2path.to.y)),
                    1));
        }
        if (moveCoroutine != null)
        {
            StopCoroutine(moveCoroutine);
        }
        if (shuffleCoroutine != null)
        {
            StopCoroutine(shuffleCoroutine);
        }
        moveCoroutine = StartCoroutine(ExcuteRightAnswerTweens(verticalList, horizonalList));
    }

    /// <summary>
    /// Same as the vertical half of DropDownAndMerge, but the single list is tweened at once and
    /// the handle goes to shuffleCoroutine.
    /// </summary>
    void RerangeLevel(List<Vec2Path> movePathList)
    {
        List<CharacterButtonTweenStruct> verticalList = new List<CharacterButtonTweenStruct>();
        foreach (var vec2path in movePathList)
        {
            CharButton charButton = GetCharButtonByID(vec2path.moveCellID);
            charButton.real_coordinate = new Vec2(vec2path.to.x, vec2path.to.y);
            verticalList.Add(
                new CharacterButtonTweenStruct(
                    charButton,
                    basicGrid.GetCell3DPositon(new Vec2(vec2path.to.x, vec2path.to.y)),
                    1));
        }
        if (moveCoroutine != null)
        {
            StopCoroutine(moveCoroutine);
        }
        if (shuffleCoroutine != null)
        {
            StopCoroutine(shuffleCoroutine);
        }
        shuffleCoroutine = StartCoroutine(ExcuteShuffleTweens(verticalList));
    }

    /// <summary>
    /// All board buttons play their disappear tween under a focus block; after 0.5 s the block is
    /// lifted and the rebuild starts without being awaited.
    /// </summary>
    IEnumerator StartShuffle()
    {
        GameViewMgr.Instance.CurrentScreen.AddFocusBlock();
        foreach (var item in usingCharButtonList)
        {
            item.OnShuffleDisappearTween();
        }
        yield return new WaitForSeconds(0.5f);
        GameViewMgr.Instance.CurrentScreen.RemoveFocusBlock();
        StartShuffleAsync();
    }

    /// <summary>
    /// Releases every button, awaits the level's shuffle, then regenerates buttons from the new map
    /// and places them at their cells before they appear. Passing Saved as the load type makes
    /// reward cells use the one-argument SetReward.
    /// </summary>
    async Task StartShuffleAsync()
    {
        // 开始乱序
        ReleaseAllCharButtons();
        FoceBlockerMgr.Instance.AddFocusBlock();

        // 设置字符键盘位置并且通知后台
        await Singleton<LevelDataMgr>.Instance.Shuffle();

        // 初始化
        GenerateCharButtons(LoadCharButtonType.Shuffle, LoadLevelResultType.Saved); //save用于保证关卡乱序仍然可行
        ResetAllButtonsPosition();

        // 出现
        AudioUtils.PlaySound(Audios.shuffle2.ToString());
        foreach (var item in usingCharButtonList)
        {
            item.OnShuffleAppearTween();
        }

        // Same save rule as level start: forced teaching levels are not saved.
        if (!DictGameConstMgr.CheckForceTeachLevel(Singleton<LevelDataMgr>.Instance.CurrentLevelID))
            Singleton<LevelDataMgr>.Instance.SaveTopLevelContent();

        // 通知结束
        NotificationMgr.Instance.SendNotification("msg_shuffle_over", null, string.Empty);

        // Waits, on the game clock, until the appear tween has had time to play before input is
        // allowed again and the board is checked for a stuck state.
        float appearOver = Time.time + 0.5f;
        while (Time.time < appearOver)
            await Task.Yield();
        GameViewMgr.Instance.CurrentScreen.RemoveFocusBlock();

        if (hintController.CheckGameStuck())
        {
            NotificationMgr.Instance.SendNotification("msg_game_got_stuck", null, string.Empty);
        }
    }

    /// <summary>
    /// Pairs a button with the world position it should tween to.
    /// </summary>
    class CharacterButtonTweenStruct
    {
        public CharButton charButton;
        public Vector3 targetPos;
        public int tweenScale;

        public CharacterButtonTweenStruct()
        {
        }

        public CharacterButtonTweenStruct(CharButton tween_object, Vector3 target_position, int tween_scale = 1)
        {
            charButton = tween_object;
            targetPos = target_position;
            tweenScale = tween_scale;
        }
    }

    /// <summary>
    /// Waits 0.3 s, starts every vertical move at once, waits one fall time, then starts the
    /// horizontal moves, so sideways merges begin only after the drops have had time to land.
    /// Either list may be null or empty.
    /// </summary>
    IEnumerator ExcuteRightAnswerTweens(List<CharacterButtonTweenStruct> verticalTweens, List<CharacterButtonTweenStruct> horizontalTweens)
    {
        yield return new WaitForSeconds(0.3f);

        if (verticalTweens != null && verticalTweens.Count != 0)
        {
            foreach (var tween in verticalTweens)
            {
                // Stops any DOTween tween targeting this button so an older move does not compete
                // with the new one.
                tween.charButton.DOKill();
                tween.charButton.OnMoveTween(tween.targetPos);
            }
            yield return new WaitForSeconds(GameTween.Instance.character_button_fall_time);
        }
        if (horizontalTweens != null && horizontalTweens.Count != 0)
        {
            foreach (CharacterButtonTweenStruct tween in horizontalTweens)
            {
                tween.charButton.DOKill();
                tween.charButton.OnMoveTween(tween.targetPos);
            }
        }

        yield return true;
    }

    IEnumerator ExcuteShuffleTweens(List<CharacterButtonTweenStruct> shuffleTweens)
    {
        // All shuffle moves start together in the same frame with no delay.
        if (shuffleTweens != null && shuffleTweens.Count != 0)
        {
            foreach (CharacterButtonTweenStruct tween in shuffleTweens)
            {
                tween.charButton.DOKill();
                tween.charButton.OnMoveTween(tween.targetPos);
            }
        }
        yield return true;
    }

    /// <summary>
    /// Plays one coin fly per reward cell, then grants count × GetCoinCountPerSubscript coins in
    /// one item add; if that returns 5, two reward cells give 10 coins. The cells are also marked
    /// collected in the level data.
    /// </summary>
    void CollectRightAnswerReward(List<int> cellIdList)
    {
        if (cellIdList.Count > 0)
        {
            foreach (int charButtonID in cellIdList)
            {
                CharButton charButton = GetCharButtonByID(charButtonID);
                ParticlesMngr.instance.PlayFlyCoinAnim(charButton.transform,
                    CoinManager.Current.coinIcon,
                    1,
                    CurveManager.instance.coinFly,
                    null,
                    50, 0.2f);
            }

            Singleton<GTADataMgr>.Instance.CellRewardCount += cellIdList.Count;
            Singleton<ItemDataMgr>.Instance.AddItem(ItemType.coin, cellIdList.Count * DictGameConstMgr.GetCoinCountPerSubscript(), ItemSourceType.FromCellReward);
            Singleton<LevelDataMgr>.Instance.CollectLevelRewardByCellIdList(cellIdList);
        }
    }

    /// <summary>
    /// The level is won once no unused keys remain.
    /// </summary>
    public bool IsWin()
    {
        return (Singleton<LevelDataMgr>.Instance.CurLevelInfo.UnusedKeys.Count <= 0);
    }

    /// <summary>
    /// Only Normal mode shows a summary. The pack reward is offered only when this is the last
    /// level of a pack and was not passed before.
    /// </summary>
    public IEnumerator OnWin()
    {
        if (GameApp.Mode == GameMode.Normal)
        {
            var isPassedBefore = Singleton<LevelDataMgr>.Instance.CheckLevelPassedBefore();
            var isLastLevelOfPack = Singleton<LevelDataMgr>.Instance.CheckLastLevelOfPack();
            bool willGetReward = false;
            if (!isPassedBefore && isLastLevelOfPack)
            {
                willGetReward = true;
            }
            yield return new WaitForSeconds(0.5f);
            GameViewMgr.Instance.CurrentScreen.RemoveFocusBlock();
            Debugger.LogD("remove block on rightanswer win...");

            Hashtable table = new Hashtable();
            table.Add("reward", willGetReward);
            // Items are disabled while the panel is instantiated so their copies start disabled;
            // the copies are then destroyed, leaving a plain inactive clone for the summary
            // dialog, and the originals are enabled again.
            var answerItems = answerObj.GetComponentsInChildren<AnswerWordItem>(true);
            for (var i = 0; i < answerItems.Length; i++)
            {
                answerItems[i].enabled = false;
            }
            GameObject answersClone = Instantiate(answerObj, answerObj.transform.parent); 
            var answerItemsClone = answersClone.GetComponentsInChildren<AnswerWordItem>(true);
            for (var i = 0; i < answerItemsClone.Length; i++)
            {
                Destroy(answerItemsClone[i]);
            }
            answersClone.SetActive(false);

            for (var i = 0; i < answerItems.Length; i++)
            {
                answerItems[i].enabled = true;
            }
            table.Add("obj", answersClone);
            GameViewMgr.Instance.PopupDialogByDef("LevelSummaryDialog", table, LevelSummaryCallBack);
            // isPassedBefore was read before this call, so the reward decision reflects the state
            // before this win.
            Singleton<LevelDataMgr>.Instance.PassCurrentLevel();
            NotificationMgr.Instance.SendNotification("msg_normal_level_win", null, string.Empty);
            yield return true;
        }
    }

    void LevelSummaryCallBack(Hashtable resultTable)
    {
        // Back returns to level select; NextLevel advances the current ID by one and loads it as
        // Normal; any other result does nothing.
        var result = (LevelSummaryDialog.LevelSummaryState)resultTable["result"];
        switch (result)
        {
            case LevelSummaryDialog.LevelSummaryState.Back:
                _gameUI.GotoLevelSelectView();
                break;
            case LevelSummaryDialog.LevelSummaryState.NextLevel:
                Singleton<LevelDataMgr>.Instance.CurrentLevelID = Singleton<LevelDataMgr>.Instance.CurrentLevelID + 1;
                LoadLevelFromWordSDK(LoadLevelType.Normal);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Concatenates letters in pressedButtonList order, so the string reads from the start button
    /// to the end.
    /// </summary>
    string GetPressedString()
    {
        string strPressed = string.Empty;
        for (int i = 0; i < pressedButtonList.Count; i++)
        {
            strPressed += pressedButtonList[i].character;
        }
        return strPressed;
    }

    List<TileInfo> GetPressContentInfoArray()
    {
        // One tile info per pressed button, in the same order as GetPressedString.
        List<TileInfo> boxList = new List<TileInfo>();
        for (int i = 0; i < pressedButtonList.Count; i++)
        {
            TileInfo content = Singleton<LevelDataMgr>.Instance.GetTileInfoByVec2(pressedButtonList[i].real_coordinate);
            boxList.Add(content);
        }
        return boxList;
    }

    private void CharacterButtonInitTween(float start_tween_delay)
    {
        SetGameCanvasEnabled(false);

        // Orders by y, then x, so the drop cascades row by row from the lowest y:
        // (2,0),(0,1),(1,0) becomes (1,0),(2,0),(0,1).
        usingCharButtonList.Sort((CharButton a, CharButton b) =>
        {
            if (a.real_coordinate.y == b.real_coordinate.y)
            {
                return a.real_coordinate.x.CompareTo(b.real_coordinate.x);
            }
            else
            {
                return a.real_coordinate.y.CompareTo(b.real_coordinate.y);
            }
        });

        StartCoroutine(CharacterButtonInitTweenCoroutine(start_tween_delay, GameTween.Instance.character_button_init_frame_interval));
    }

    public IEnumerator CharacterButtonInitTweenCoroutine(float start_tween_delay, int frame_interval)
    {
        // The button count is captured before the first wait; the loop indexes the list directly,
        // so it must not shrink while the coroutine runs.
        var button_count = usingCharButtonList.Count;
        yield return new WaitForSeconds(start_tween_delay);

        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < button_count; ++i)
        {
            // Only every test_char_init_audio_interval-th button plays a sound; an interval of 3
            // sounds on indices 0, 3, 6 and so on.
            bool isAudio = i % GameTween.Instance.test_char_init_audio_interval == 0;

            // Each button starts CharButtonInitHeightOffset rows above its cell in the same
            // column, matching where SetAllCharButtonInitPosBeforeLevelStart put it.
            Vec2 dropStartCoordinate = new Vec2(usingCharButtonList[i].real_coordinate.x,
                usingCharButtonList[i].real_coordinate.y + GameConst.CharButtonInitHeightOffset);
            usingCharButtonList[i].TweenOnInit(basicGrid.GetCell3DPositon(dropStartCoordinate), basicGrid.GetCell3DPositon(usingCharButtonList[i].real_coordinate), 0f, isAudio);
            
            // frame_interval frames pass between successive buttons, which staggers the drop.
            if (frame_interval == 1)
                yield return null;
            else
            {
                for (int j = 0; j < frame_interval; ++j)
                {
                    yield return null;
                }
            }
        }

        // Delayed by one init duration plus 0.1 s so it fires after the last started button has
        // had time to land; the canvas, however, becomes interactive right away.
        NotificationMgr.Instance.SendNotificationWithDelay("msg_levelinitdropover", null, null,
            GameTween.Instance.character_button_init_dur + 0.1f);

        SetGameCanvasEnabled(true);
    }

    /// <summary>
    /// On a designed load every button is placed CharButtonInitHeightOffset rows above its cell,
    /// ready for the drop tween; on a saved load it goes straight to its cell.
    /// </summary>
    void SetAllCharButtonInitPosBeforeLevelStart(LoadLevelResultType loadResultType)
    {
        var buttonCount = usingCharButtonList.Count;
        for (int i = 0; i < buttonCount; ++i)
        {
            Vec2 coordinate = new Vec2(usingCharButtonList[i].real_coordinate.x, usingCharButtonList[i].real_coordinate.y);
            if (loadResultType == LoadLevelResultType.Designed)
                coordinate = new Vec2(usingCharButtonList[i].real_coordinate.x,
                                usingCharButtonList[i].real_coordinate.y + GameConst.CharButtonInitHeightOffset);

            usingCharButtonList[i].transform.position = basicGrid.GetCell3DPositon(coordinate);
        }
    }

    //------------------ event notify -----------------------//
    void EventFirstGame()
    {
        GameViewMgr.Instance.PopupDialogByDef("FirstGameDialog");
    }

    bool EventReverseNotify()
    {
        //第11关开始 注意这里填的是levelID
        if (Singleton<LevelDataMgr>.Instance.CurrentLevelID == 11)
            return true;
        return false;
    }

    #region 消息管理器响应事件
    /// <summary>
    /// Only the screen-transition exit message is subscribed.
    /// </summary>
    public IList<string> ListNotificationInterests()
    {
        IList<string> notificationInterests = new List<string>();
        notificationInterests.Add("msg_screentrans_exit_start");
        return notificationInterests;
    }

    public void handleNotification(Notification notification)
    {
        switch (notification.Name)
        {
            case "msg_screentrans_exit_start":
                //切换界面 禁用玩家输入
                SetAllCharButtonEnable(false);
                break;
            default:
                break;
        }
    }

    #endregion end 消息管理器响应事件
    
    // 处理教学相关事宜
    IEnumerator ProcessGameTeach(int levelId)
    {
        // Chooses the teaching step by level ID. The slide-word level records the step as finished
        // and enters teaching mode immediately; the clue, hint-and-shuffle and grid-reward levels
        // send their message only if that teach has not been triggered before, the first two after
        // 0.8 s.
        if (teachController != null)
        {
            //检查相关关卡
            switch (levelId)
            {
                case GameConst.LevelID_Teach_SlideWord:
                    //触发第一关教学
                    Singleton<GTADataMgr>.Instance.OnFinishedTeach(TeachStepID.ForceSlideLetters);
                    teachController.TeachingModeEntrance(0f);
                    break;
                case GameConst.LevelID_Teach_ForceClue:
                    if (Singleton<EventDataMgr>.Instance.IsTeachTriggeredForceClue == false)
                    {
                        yield return new WaitForSeconds(0.8f);
                        NotificationMgr.Instance.SendNotification("msg_teach_force_use_clue", null, string.Empty);
                    }
                    break;
                case GameConst.LevelID_Teach_HintAndShuffle:
                    if (Singleton<EventDataMgr>.Instance.IsTeachTriggeredHintAndShuffle == false)
                    {
                        yield return new WaitForSeconds(0.8f);
                        NotificationMgr.Instance.SendNotification("msg_teach_hint_and_shuffle", null, string.Empty);
                    }
                    break;
                case GameConst.LevelID_Teach_LevelGridReward:
                    if (Singleton<EventDataMgr>.Instance.IsTeachTriggeredLevelGridReward == false)
                    {
                        NotificationMgr.Instance.SendNotification("msg_teach_level_grid_reward", null, string.Empty);
                    }
                    break;
                default:
                    break;
            }
        }
        yield return true;
    }

    void ProcessGameGTA(int levelId)
    {
    }

    #region AudioEvent

    /// <summary>
    /// Plays a rising click note whose step is the distance from the start along the selected line.
    /// A first press uses step 0; a pointer that snaps to the current end plays nothing. Start
    /// (2,3) with pointer (5,4) snaps to (5,3), giving step 3.
    /// </summary>
    private void AudioOnCharButtonClickHandle(Vec2 cur_coordinate)
    {
        // 如果当前坐标和上一次的坐标相同，则点击音效不再串联
        if (pressedButtonList != null &&
            pressedButtonList.Count != 0 &&
            Vec2.Vec2Equal(newestRectifyCoordinate, RectifyCoordinate(startCoordinate, cur_coordinate)))
        {
            return;
        }

        if (pressedButtonList == null || pressedButtonList.Count == 0)
        {
            AudioOnCharButtonClick(0);
        }
        else
        {
            Vec2 cur_rectify_coordinate = RectifyCoordinate(startCoordinate, cur_coordinate);

            if (Vec2.Vec2Equal(newestRectifyCoordinate, cur_rectify_coordinate))
                return;

            int index = Mathf.Max(Mathf.Abs(cur_rectify_coordinate.x - startCoordinate.x),
                Mathf.Abs(cur_rectify_coordinate.y - startCoordinate.y));
            AudioOnCharButtonClick(index);
        }
    }

    void AudioOnCharButtonClick(int index)
    {
        // Relies on the sound members following huaci_1 in order; an index past the last named
        // member gives an enum value with no name, whose ToString is the number.
        AudioUtils.PlaySound(((Audios)((int)Audios.huaci_1 + index)).ToString());
    }

    void AudioOnErrorAnswer()
    {
        AudioUtils.PlaySound(Audios.huaci_cuowu.ToString());
    }

    void AudioOnRightAnswer(int index, bool ifLast = false)
    {
        AudioUtils.PlaySound(Audios.huaci_zhengque.ToString());
    }
    #endregion



    public void SetGameCanvasEnabled(bool p_bEnable)
    {
        // Only interactable changes; alpha and raycast blocking stay as they are.
        if (m_canvasGroup != null)
        {
            m_canvasGroup.interactable = p_bEnable;
        }
    }

    // ----------- anti repeatedly detector -------------
    public class ErrorWordRecord
    {
        /// <summary>
        /// Window size: the message fires when this many consecutive recorded strings are
        /// identical.
        /// </summary>
        private const int MaxWordCount = 3;

        // member
        private List<string> recentWord = new List<string>();

        /// <summary>
        /// Strings shorter than two characters are ignored. Once three are stored, the oldest is
        /// dropped for each new one; after "AB","CAT","CAT", adding "CAT" drops "AB", all three
        /// match, and the message is shown.
        /// </summary>
        public void AddPressedRecord(string strPressed)
        {
            if (strPressed.Length < 2)
                return;

            if (recentWord.Count < MaxWordCount)
                recentWord.Add(strPressed);
            else
            {
                recentWord.RemoveAt(0);
                recentWord.Add(strPressed);
            }

            if (IsRepeatedly() == true)
                ShowErrorWordMessage();
        }

        public void ClearList()
        {
            recentWord.Clear();
        }

        bool IsRepeatedly()
        {
            // Fewer than three records never count as repeated.
            if (recentWord.Count != MaxWordCount)
                return false;

            var strError = recentWord[0];
            foreach (var record in recentWord)
            {
                if (strError != record)
                    return false;
            }

            return true;
        }

        void ShowErrorWordMessage()
        {
            // Reuses the extra-word-found text with the repeated string inserted.
            string strError = recentWord[0];
            string msg = DictLocalizationMgr.GetText("extra_word_found");
            msg = string.Format(msg, strError);
            ParticlesMngr.instance.ShowUrgentMsg(msg, true);
        }
    }
}
