/*
 * Debug panel for the word game. It lists the current level's key words, coloured by whether they
 * have been found, and offers cheat buttons for winning, hinting, getting stuck and showing grid
 * letters. It listens to NotificationMgr between Start and OnDestroy. A level-load message
 * rebuilds keyWordList from the level's unused keys, and each load or correct-answer message
 * restarts the coroutine that repaints m_textTips. Button visibility follows the LevelDataMgr
 * cheat flags and the debug build flag, and is refreshed when a cheat command finishes. The Test
 * methods call managers directly to exercise saving, audio, items, tutorials and focus.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;
using SelbeRix.App;
using SelbeRix.Utils;
using SelbeRix.Word;

public class GameWordTipDebugInfo : MonoBehaviour, INotificationObserver
{
    public CanvasGroup m_cgContent;
    public Text m_textTips;

    public Transform tempCharLayer;
    public TempCharButton tempCharButton;

    public Button btnTestFunc;
    public Button btnHint;
    public Button btnPass;
    public Button btnStuck;
    public Button btnGrid;

    public GameController gameController;

    /// <summary>
    /// Key words captured at level load; the order of this list sets the order of words in the tip
    /// text.
    /// </summary>
    private List<string> keyWordList = new List<string>();
    /// <summary>
    /// Records which way TestFocus last toggled, so the next call does the opposite.
    /// </summary>
    private bool _isLosedFocus = false;

    void Start()
    {
        NotificationMgr.Instance.RegisterObserver(this);

        // The private On_..._Click handlers have no caller inside this class, so check this
        // registration before renaming them.
        ButtonMsgMark.RegisterButtonEvent4View(this);
        updateButtonState();
        _initData();
    }

    private void OnDestroy()
    {
        NotificationMgr.Instance.RemoveObserver(this);
    }

    private void _initData()
    {
    }

    void Update()
    {
    }

    private void updateButtonState()
    {
        // Each cheat button is visible only while its LevelDataMgr flag is set. This method runs
        // again on msg_cheat_command_over, so toggling a cheat updates the panel.
        if (Singleton<LevelDataMgr>.Instance.CheatIsQuickPass)
            btnPass.gameObject.SetActive(true);
        else
            btnPass.gameObject.SetActive(false);

        if (Singleton<LevelDataMgr>.Instance.CheatIsQuickHint)
            btnHint.gameObject.SetActive(true);
        else
            btnHint.gameObject.SetActive(false);

        if (Singleton<LevelDataMgr>.Instance.CheatIsQuickStuck)
            btnStuck.gameObject.SetActive(true);
        else
            btnStuck.gameObject.SetActive(false);

        if (Singleton<LevelDataMgr>.Instance.CheatIsCheckGrid)
            btnGrid.gameObject.SetActive(true);
        else
            btnGrid.gameObject.SetActive(false);

        if (BuildSettings.IsDebug)
        {
            btnTestFunc.gameObject.SetActive(true);
        }
        else
        {
            btnTestFunc.gameObject.SetActive(false);
        }
    }

    void _hideContent()
    {
        m_cgContent.gameObject.SetActive(false);
    }

    IEnumerator _updateHintWords()
    {
        // Outside debug builds the coroutine only yields once and changes nothing.
        if (BuildSettings.IsDebug)
        {
            m_cgContent.gameObject.SetActive(true);
            // The text is built only after GameConst.TimeDuration_Tiny seconds, so it reads
            // UsedKeys as they stand then, not at the moment of the message.
            yield return new WaitForSeconds(GameConst.TimeDuration_Tiny);
            m_textTips.text = _getHintWordsWithColor(Singleton<LevelDataMgr>.Instance.CurLevelInfo.UsedKeys);
        }
        else
        {
            yield return true;
        }
    }

    void _initKeyWords()
    {
        m_textTips.text = string.Empty;
        keyWordList.Clear();
        // Words come from UnusedKeys as they stand at level load; later changes to that list show
        // up only after the next load.
        foreach (int[] units in Singleton<LevelDataMgr>.Instance.CurLevelInfo.UnusedKeys)
        {
            string wordStr = WordHelper.GetStringByContentArray(units);
            keyWordList.Add(wordStr);
        }
    }

    /// <summary>
    /// Builds Unity rich text. Each word in keyWordList is wrapped in green if it appears in
    /// usedKeys and red otherwise, with a space inside the tag. For keyWordList [CAT, DOG] and used
    /// [DOG] the result is &lt;color=red&gt;CAT &lt;/color&gt;&lt;color=green&gt;DOG
    /// &lt;/color&gt;. A null usedKeys makes every word red.
    /// </summary>
    private string _getHintWordsWithColor(List<int[]> usedKeys)
    {
        List<string> keyList = new List<string>();
        if (usedKeys != null)
        {
            foreach (int[] units in usedKeys)
            {
                string wordStr = WordHelper.GetStringByContentArray(units);
                keyList.Add(wordStr);
            }
        }

        string result = string.Empty;
        foreach (string keyWord in keyWordList)
        {
            if (keyList.Contains(keyWord))
            {
                result += "<color=green>" + keyWord + " </color>";
            }
            else
            {
                result += "<color=red>" + keyWord + " </color>";
            }
        }
        return result;
    }

    //--- INotificationObserver ---
    public IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add("msg_level_on_load");
        list.Add("msg_on_answer_correct");
        list.Add("msg_cheat_command_over");

        return list;
    }

    public void handleNotification(Notification notification)
    {
        switch (notification.Name)
        {
            // Load rebuilds the word list before the repaint, because the repaint only colours
            // what keyWordList already holds.
            case "msg_level_on_load":
                _initKeyWords();
                StartCoroutine(_updateHintWords());
                break;

            case "msg_on_answer_correct":
                StartCoroutine(_updateHintWords());
                break;

            case "msg_cheat_command_over":
                updateButtonState();
                break;
            
            default:
                break;
        }
    }


    private void On_btnQuickPass_Click(GameObject p_go)
    {
        StartCoroutine(gameController.OnWin());
    }

    private void On_btnQuickHint_Click(GameObject p_go)
    {
        // One click calls UseHint ten times, each with false.
        for(int i=0; i<10; ++i)
            gameController.hintController.UseHint(false);
    }

    private void On_btnQuickStuck_Click(GameObject p_go)
    {
        TestTriggerNoSolution();
    }

    private void On_btnCheckGrid_Click(GameObject p_go)
    {
        TestShowCurrenLevelInfo();
    }

    private void On_btnTestFunc_Click(GameObject p_go)
    {
        Debug.Log("On_btn_TestFunc_Click...");
        TestParamFile();
    }

    //--- Info Details ---
    private void TestSaveCurrentLevelData()
    {
        Singleton<LevelDataMgr>.Instance.SaveTopLevelContent(true);
    }

    private void TestSaveItemData()
    {
    }

    private void TestSaveEventData()
    {
        Singleton<EventDataMgr>.Instance.IsSfxOn = true;
    }

    private void TestAudio()
    {
        AudioUtils.PlaySound(Audios.add_move.ToString());
    }

    private void TestAnswerArea()
    {
        Hashtable hs = new Hashtable();
        // Builds a random digit string by dropping the first 0 to 8 characters of the current tick
        // count, so its length varies between calls.
        string fakeWord = System.Math.Abs(System.DateTime.Now.Ticks).ToString().Substring(UnityEngine.Random.Range(0, 9));
        hs["pressed_word"] = fakeWord;

        Singleton<ExtraWordMgr>.Instance.AddNewExtraWord(fakeWord);
        // Sends the same message as a real correct answer, carrying the fake word under
        // pressed_word.
        NotificationMgr.Instance.SendNotification(GameEventType.Msg_OnAnswerCorrect, hs);
    }

    private void TestExtraWord()
    {
        for (int i = 0; i < 10; ++i)
        {
            Hashtable hs = new Hashtable();
            string fakeWord = System.Math.Abs(System.DateTime.Now.Ticks).ToString().Substring(UnityEngine.Random.Range(0, 9));
            hs["pressed_word"] = fakeWord;

            Singleton<ExtraWordMgr>.Instance.AddNewExtraWord(fakeWord);
        }
    }

    private void TestDictData()
    {
        float clueCost = DictGameConstMgr.GetValueByKey<float>("clueCost");
        Debug.Log("clueCost: " + clueCost);

        string dailyReward = DictGameConstMgr.GetValueByKey<string>("dailyReward");
        Debug.Log("dailyReward: " + dailyReward);

        int clueNumFromTutorial = DictGameConstMgr.GetValueByKey<int>("clueNumFromTutorial");
        Debug.Log("clueNumFromTutorial: " + clueNumFromTutorial);

        int totalLevelCount = DictGameConstMgr.GetTotalLevelCount();
        Debug.Log("totalLevelCount: " + totalLevelCount);
    }

    private void TestAddCoin()
    {
        //test purpose 
        Singleton<ItemDataMgr>.Instance.AddItem(ItemType.coin, 100, ItemSourceType.FromNone);
    }

    private void TestTeachForceUseClue()
    {
        NotificationMgr.Instance.SendNotification("msg_teach_force_use_clue");
    }

    private void TestTeachForHintAndShuffle()
    {
        NotificationMgr.Instance.SendNotification("msg_teach_hint_and_shuffle");
    }

    private void TestTriggerNoSolution()
    {
        NotificationMgr.Instance.SendNotification("msg_game_got_stuck");
    }

    private void TestDiscountCard()
    {
        Singleton<ItemDataMgr>.Instance.AddItemByID(10, ItemSourceType.FromBackDoor);
    }

    private void TestShowCurrenLevelInfo()
    {
        var childCount = tempCharLayer.childCount;
        // Children are destroyed from the last index down, which clears markers left by any
        // earlier call before new ones are added.
        for(int i = childCount - 1; i >= 0; --i)
        {
            var child = tempCharLayer.GetChild(i);
            Destroy(child.gameObject);
        }

        foreach(var contentInfo in Singleton<LevelDataMgr>.Instance.CurLevelInfo.Maps)
        {
            // One TempCharButton is placed for each entry in the level's Maps, over the grid cell
            // at X, Y, showing the letter for its UnitId.
            var go = Instantiate(tempCharButton.gameObject);
            go.transform.SetParent(tempCharLayer, false); 
            // (-23, 23) divided by 100 shifts each marker by (-0.23, 0.23) world units from the
            // cell's 3D position.
            Vector3 relativePos = new Vector3(-23, 23, 0);
            go.transform.position = relativePos / 100f + gameController.basicGrid.GetCell3DPositon(new Vec2(contentInfo.X, contentInfo.Y), false);

            var value = "" + WordHelper.GetCharByUnitId(contentInfo.UnitId);
            go.transform.GetComponent<TempCharButton>().SetCharValue(value);
        }
    }

    private void TestFocus()
    {
        if(_isLosedFocus)
        {
            GameViewMgr.Instance.TopViewGetFocus();
            _isLosedFocus = false;
        }
        else
        {
            GameViewMgr.Instance.TopViewLoseFocus();
            _isLosedFocus = true;
        }
    }

    private void TestParamFile()
    {
        // Reads harderLevel from the app-parameter category, with 0 passed as the default.
        int harderLevel = DataStorage.GetInt(AppService.CATEG_APPPARAMS, "harderLevel", 0);
        Debugger.LogD("parameter<harderLevel>: " + harderLevel);
    }
}
