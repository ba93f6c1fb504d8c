/*
 * Runs a scripted tutorial on the letter grid. It dims the board, lifts the letters of one word at
 * a time onto an upper layer, and has a hand sprite trace the word while sending the pointer-enter
 * calls that a player's drag would. The words come from three fixed grid paths built by
 * InitStandardSolution, which has to run before any word is staged. After StartTeachingMode stages
 * the first word, Update starts a demo whenever teaching is on, the player isn't pressing and
 * staging is done, so the demo repeats until the player acts. Once SetNextWordToTeachingLayer
 * passes the last word, teaching mode exits.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Collections;
using SelbeRix.Utils;

public class TeachController : MonoBehaviour, INotificationObserver
{
    public GameController gameController;
    public Transform teachUpperLayer;       // 教学过程中的上层图层
    public Transform teachTriggerUpperLayer;
    public Image maskLayer;             // 教学中遮罩层
    public RectTransform handTransform;      // 示范操作手指
    public CanvasGroup cgContent;
    public Text textTeachContent;       // 教学内容
    public bool IsTeaching { get; private set; }     // 当前是否处于教学模式中
    private Coroutine _simulatePlayCoroutine;

    private int _teachWordCount;                // 本局游戏的教学单词个数
    private SolutionStruct standardSolution;    // 教学解法
    private int _curTeachWordIndex;             // 已教学单词索引(从0开始)

    private bool _allowSimulatePlay;             // 是否允许开始教学
    private Graphic _maskGraphics;              // 遮罩层的Graphics
    private Graphic _handGraphics;
    /// <summary>
    /// True from the moment a demo coroutine starts until it finishes or StopSimulatePlay clears
    /// the handle; TryStartSlideWord checks it so that two demos never run at once.
    /// </summary>
    public bool SimulatePlaying { get { return !(_simulatePlayCoroutine == null); } }

    #region UnityCallback
    void Start()
    {
        NotificationMgr.Instance.RegisterObserver(this);
    }

    void OnDestroy()
    {
        NotificationMgr.Instance.RemoveObserver(this);
    }

    // Update is called once per frame
    void Update()
    {
        // SimulatePlay nulls its handle when it ends, so this per-frame check starts the demo
        // again, giving a looping demonstration while the player is idle.
        if (IsTeaching)
        {
            TryStartSlideWord();
        }
    }

    public void InitData()
    {
    }
    #endregion UnityCallback

    public void Init()
    {
        handTransform.gameObject.SetActive(false);
        IsTeaching = false;
        _allowSimulatePlay = false;
        _maskGraphics = maskLayer.GetComponent<Graphic>();
        _handGraphics = handTransform.GetComponent<Graphic>();

        if (_simulatePlayCoroutine != null)
        {
            StopCoroutine(_simulatePlayCoroutine);
        }
    }
    public void TeachingModeEntrance(float delay)
    {
        StartCoroutine(StartTeachingMode(delay));
    }

    public IEnumerator StartTeachingMode(float delay)
    {
        InitStandardSolution();
        Init();
        gameController.SetGameCanvasEnabled(false);
        Debugger.LogD("EnterTeachingMode!!!");

        maskLayer.gameObject.SetActive(true);
        // The mask starts fully transparent and fades to half-black only after the delay.
        maskLayer.GetComponent<Image>().color = new Color(0, 0, 0, 0f);
        gameController.OnFinishSelect(true);
        IsTeaching = true;
        // Set to -1 so that the first SetNextWordToTeachingLayer call increments it to index 0.
        _curTeachWordIndex = -1;
        gameController.hintController.HintButtonUpdate();
        gameController.LastPressedTime = Time.time;         // 用于停止进入教学模式后闲时计时器的计时
        yield return new WaitForSeconds(delay);             // 估计游戏加载时间
        _maskGraphics.DOColor(new Color(0, 0, 0, 0.5f),0.3f);
        gameController.SetGameCanvasEnabled(true);
        bool nextWordOk = SetNextWordToTeachingLayer();
        if(nextWordOk)
        {
            yield return new WaitForSeconds(1.2f);   // 等待玩家反应
            TryStartSlideWord();
        }
    }

    public void ExitTeachingMode()
    {
        IsTeaching = false;
        _maskGraphics.DOColor(new Color(0, 0, 0, 0f),0.3f);
        // The 0.35 s wait outlasts the 0.3 s fade, so the mask is deactivated and
        // Msg_Teach_ForceSlideOver sent only once it is invisible.
        GameUtils.WaitForSecondsDo(0.35f, () => {
            maskLayer.gameObject.SetActive(false);
            NotificationMgr.Instance.SendNotification(GameEventType.Msg_Teach_ForceSlideOver);
        });
    }

    public void OnGameExit()
    {
        StopSimulatePlay();
        _maskGraphics.DOColor(new Color(0, 0, 0, 0f), 0.3f);
        Debugger.LogD("OnGameTeaching Exit");
    }

    /**
     * result: true if there is any teach word remains
     */
    public bool SetNextWordToTeachingLayer()
    {
        _curTeachWordIndex++;
        if (_curTeachWordIndex >= standardSolution.wordSolutionList.Count)
        {
            ExitTeachingMode();
            return false;
        }
        Vec2Path path = standardSolution.wordSolutionList[_curTeachWordIndex];
        float delayTime = 0.2f;
        // The first word is staged after 0.2 s and later words after 1 s.
        if(_curTeachWordIndex>0)
        {
            delayTime = 1f;
        }
        StartCoroutine(SetVec2PathToTeachingLayer(path, delayTime));
        return true;
    }

    /**
     * Sets the character from path to teach line.
     */
    IEnumerator SetVec2PathToTeachingLayer(Vec2Path path, float delay)
    {
        // Any running demo is stopped, and new demos stay blocked while the buttons move.
        _allowSimulatePlay = false;
        StopSimulatePlay();
        yield return new WaitForSeconds(delay);
        // The loop uses <= because a path of Distance n covers n + 1 cells: (1,2)→(4,2) lifts four
        // buttons, one every 0.1 s.
        for (int i = 0; i <= path.Distance(); ++i)
        {
            CharButton btn = gameController.GetCharacterButton(path.GetMidVecByIndex(i));

            yield return new WaitForSeconds(0.1f);
            // worldPositionStays is true, so each button keeps its screen position as it moves to
            // the upper layer.
            btn.transform.SetParent(teachUpperLayer, true);
        }
        // Only now may TryStartSlideWord begin the demo, so it never traces a half-lifted word.
        _allowSimulatePlay = true;
        yield return true;
    }

    /**
     * it would get a button path and simulate the click.
     */
    public void TryStartSlideWord()
    {
        if (gameController.IsPress || !_allowSimulatePlay)
            return;
        if (!SimulatePlaying)
        {
            Vec2Path path = standardSolution.wordSolutionList[_curTeachWordIndex];
            _simulatePlayCoroutine = StartCoroutine(SimulatePlay(path));
        }
    }

    IEnumerator SimulatePlay(Vec2Path path)
    {
        float total_tween_time = 0.6f;

        _showTeachContent(true, true);
        _updateTeachContent();
        if (handTransform != null)
        {
            handTransform.DOKill();
        }
        // The hand starts on the path's first cell, fades in over 0.4 s, then glides linearly to
        // the last cell in 0.6 s.
        handTransform.position = gameController.basicGrid.GetCell3DPositon(path.from);
        handTransform.gameObject.SetActive(true);
        handTransform.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);

        _handGraphics.DOColor(Color.white, 0.4f);
        yield return new WaitForSeconds(0.5f);
        handTransform.DOMove(gameController.basicGrid.GetCell3DPositon(path.to), total_tween_time).SetEase(Ease.Linear);

        for (int i = 0; i <= path.Distance(); ++i)
        {
            CharButton btn = gameController.GetCharacterButton(path.GetMidVecByIndex(i));
            gameController.AutoOnCharacterButtonPointerEnter(btn);
            // For Distance 3 each wait is 0.2 s, so the four cells are entered at 0, 0.2, 0.4 and
            // 0.6 s, in time with the hand.
            yield return new WaitForSeconds(total_tween_time / path.Distance());
        }
        yield return new WaitForSeconds(1f);
        _handGraphics.DOColor(new Color(1, 1, 1, 0), 0.3f);
        yield return new WaitForSeconds(0.3f);
        // After a 1 s hold and a 0.3 s fade, the simulated selection is cleared and the handle is
        // nulled so that Update may restart the demo.
        gameController.ResetPressedButtons();
        gameController.OnFinishSelectEnd();
        _simulatePlayCoroutine = null;
        yield return true;
    }

    public void StopSimulatePlay()
    {
        handTransform.gameObject.SetActive(false);

        if (_simulatePlayCoroutine != null)
        {
            StopCoroutine(_simulatePlayCoroutine);
            _simulatePlayCoroutine = null;
        }
        gameController.ResetPressedButtons();
        gameController.OnFinishSelectEnd();
    }

    /**
     *      Teach Text UI Control Below 
     */
    private void _updateTeachContent()
    {
        // _curTeachWordIndex 从 0 开始
        int step = _curTeachWordIndex+1;
        // Index 0 reads key teach_content_step_1, giving each taught word its own localized line.
        string textKey = string.Format("teach_content_step_{0}", step);
        textTeachContent.text = DictLocalizationMgr.GetText(textKey);
    }

    private void _showTeachContent(bool isShow, bool withAnimation)
    {
        if (withAnimation)
        {
            // An animated show fades in only from full transparency, so repeated demos don't
            // restart the fade.
            if (isShow)
            {
                cgContent.gameObject.SetActive(true);
                if (cgContent.alpha <= 0)
                {
                    StartCoroutine(FadeEffect.fadeCanvasGroup(cgContent, isShow, 0.5f, 1f));
                }
            }
        }
        else
        {
            // The non-animated branch sets alpha to 0 and toggles visibility; the correct-answer
            // notification uses it to hide the text at once.
            cgContent.alpha = 0;
            cgContent.gameObject.SetActive(isShow);
        }
    }
    public IList<string> ListNotificationInterests()
    {
        IList<string> notiList = new List<string>();
        notiList.Add(GameEventType.Msg_OnAnswerCorrect);
        return notiList;
    }

    public void handleNotification(Notification notification)
    {
        switch (notification.Name)
        {
            case GameEventType.Msg_OnAnswerCorrect:
                _showTeachContent(false, false);
                break;
            default:
                break;
        }
    }

    /**
     * 提供教学关卡的标准解法
     */
    public void InitStandardSolution()
    {
        standardSolution = new SolutionStruct();

        // Three fixed paths, taught in order: (1,2)→(4,2), (1,5)→(1,1) and (6,1)→(2,1), covering
        // 4, 5 and 5 cells.
        Vec2 _startCell = new Vec2(1, 2);
        Vec2 _endCell = new Vec2(4, 2);
        standardSolution.wordSolutionList.Add(new Vec2Path(_startCell, _endCell));

        _startCell = new Vec2(1, 5);
        _endCell = new Vec2(1, 1);
        standardSolution.wordSolutionList.Add(new Vec2Path(_startCell, _endCell));

        _startCell = new Vec2(6, 1);
        _endCell = new Vec2(2, 1);
        standardSolution.wordSolutionList.Add(new Vec2Path(_startCell, _endCell));
    }

}
