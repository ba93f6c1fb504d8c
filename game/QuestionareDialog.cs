/*
 * Runs a feedback questionnaire. Start loads the question list from the dict_questionare text,
 * sizes answers to match it and wires each option's click to OnSelectChanged. Picking an option
 * blocks input and highlights it; after 0.3 seconds it stores the option id and advances.
 * OnIndexChanged unblocks input and fills the next question, or after the last one shows the end
 * panel and credits feedbackReward coins. Both exits after the survey log a feedback event with
 * the comma-joined answers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SelbeRix.App;
using SelbeRix.Analytics.GTA;
using SelbeRix.Common;
using SelbeRix.Utils;

public class QuestionareDialog : BaseView
{
    public const string questionConfigPath = "dict_questionare";

    public CanvasGroup cgContent;

    private AllQuestions allQuestions;

    public Text tittle;

    //=========================
    public GameObject start;
    public GameObject questionare;
    public GameObject end;

    //==========================
    public QuestionareOption[] options;
    public GameObject[] progress;
    public Text[] optionsText;

    /// <summary>
    /// Holds the 1-based id of the picked option: 0 before any question, -1 right after each
    /// question change. The range checks below skip deselection for both values.
    /// </summary>
    int currentSelected = 0;
    /// <summary>
    /// answers[i] receives the 1-4 option id chosen for question i; unanswered entries stay 0.
    /// </summary>
    int[] answers;

    public Text reward;
    public GameObject coinAnim;
    public RectTransform rewardCoin;
    public Text endRewardTex;

    /// <summary>
    /// Starts at -1, so the first start click moves it to 0, the first question.
    /// </summary>
    int index = -1;


    // Use this for initialization
    void Start()
    {
        coinAnim.SetActive(false);
        ButtonMsgMark.RegisterButtonEvent4View(this);
        string jsonStr = Utility.loadText(questionConfigPath);

        allQuestions = Utility.JsonToClass<AllQuestions>(jsonStr);

        for (int i = 0; i < options.Length; i++)
        {
            options[i].OnClick = OnSelectChanged;
        }

        answers = new int[allQuestions.dataList.Count];
        reward.text = string.Format("+{0}", DictGameConstMgr.GetValueByKey<int>("feedbackReward"));
        endRewardTex.text = reward.text;

    }

    void On_btnStart_Click()
    {
        start.gameObject.SetActive(false);
        questionare.gameObject.SetActive(true);
        // The start button must come first; before it, index is -1.
        index++;
        OnIndexChanged(index);
    }

    void On_btnLaterStart_Click()
    {

        RunAnimationOnExit();
    }

    void On_btnLaterEnd_Click()
    {
        //发送事件
        Dictionary<ParamKey, string> values = new Dictionary<ParamKey, string>();
        // For example, answers {2,1,4} are sent as "2,1,4". The second value is "0" on this later
        // path, while the rate path sends "1".
        values.Add(ParamKey.event_string_1, string.Join(",", answers));
        values.Add(ParamKey.event_string_2, "0");
        GameApp.Instance.gtaService.LogEvent(GTAEventType.feedback, values);
        RunAnimationOnExit();
    }

    void On_btnNext_Click()
    {
        answers[index] = currentSelected;
        index++;
        OnIndexChanged(index);

    }

    public void OnSelectChanged(QuestionareOption option)
    {
        // Input is blocked so no other option can be picked during the 0.3 second delay;
        // OnIndexChanged lifts the block.
        AddFocusBlock();
        if (currentSelected > 0 && currentSelected <= options.Length)
        {
            options[currentSelected - 1].OnDeSelected();
        }

        //===
        currentSelected = option.id;
        // option.id is set in OnIndexChanged to 1-4 to match its slot, so id minus one indexes
        // options.
        options[currentSelected - 1].OnSelected();

        GameUtils.WaitForSecondsDo(0.3f, delegate ()
                {
                    On_btnNext_Click();
                });
    }

    void OnIndexChanged(int currentIndex)
    {
        RemoveFocusBlock();
        if (currentSelected > 0 && currentSelected <= options.Length)
        {
            options[currentSelected - 1].OnDeSelected();
        }

        currentSelected = -1;

        // Progress markers are only switched on, never off, so they accumulate as questions
        // advance.
        if (progress.Length > currentIndex && progress[currentIndex] != null)
        {
            progress[currentIndex].SetActive(true);
        }

        if (currentIndex < allQuestions.dataList.Count)
        {
            Question question = allQuestions.dataList[currentIndex];
            tittle.text = DictLocalizationMgr.GetText(question.tittle);

            // Each of the four slots is shown only when its option key is non-empty. A hidden slot
            // keeps whatever id it had before.
            if (!string.IsNullOrEmpty(question.option1))
            {
                options[0].gameObject.SetActive(true);
                optionsText[0].text = DictLocalizationMgr.GetText(question.option1);
                options[0].id = 1;
            }
            else
            {
                options[0].gameObject.SetActive(false);
            }

            if (!string.IsNullOrEmpty(question.option2))
            {
                options[1].gameObject.SetActive(true);
                optionsText[1].text = DictLocalizationMgr.GetText(question.option2);
                options[1].id = 2;
            }
            else
            {
                options[1].gameObject.SetActive(false);
            }

            if (!string.IsNullOrEmpty(question.option3))
            {
                options[2].gameObject.SetActive(true);
                optionsText[2].text = DictLocalizationMgr.GetText(question.option3);
                options[2].id = 3;
            }
            else
            {
                options[2].gameObject.SetActive(false);
            }

            if (!string.IsNullOrEmpty(question.option4))
            {
                options[3].gameObject.SetActive(true);
                optionsText[3].text = DictLocalizationMgr.GetText(question.option4);
                options[3].id = 4;
            }
            else
            {
                options[3].gameObject.SetActive(false);
            }
        }
        else
        {
            // Reached once index passes the last question.
            coinAnim.SetActive(true);
            end.SetActive(true);
            questionare.SetActive(false);
            GameUtils.WaitForSecondsDo(0.5f, delegate ()
                  {
                      // After 0.5 seconds the coins are credited and IsFeedBackFinished is set.
                      // LevelSummaryDialog checks that flag before offering this questionnaire
                      // again.
                      Singleton<ItemDataMgr>.Instance.AddItem(ItemType.coin, DictGameConstMgr.GetValueByKey<int>("feedbackReward"), ItemSourceType.FromFeedback);
                      ParticlesMngr.instance.PlayFlyCoinAnim(
                      rewardCoin,
                      CoinManager.Current.coinIcon.transform, 6, CurveManager.instance.coinFly);
                      Singleton<EventDataMgr>.Instance.IsFeedBackFinished = true;
                  });
        }
    }


    public override bool RemoveFocusBlock()
    {
        // cgContent is null-checked, so the focus handling also works without a content group
        // assigned.
        if (base.RemoveFocusBlock() && cgContent != null)
        {
            cgContent.interactable = true;
            cgContent.blocksRaycasts = true;
        }

        return IsFocused;
    }

    void On_btnRate_Click()
    {
        Dictionary<ParamKey, string> values = new Dictionary<ParamKey, string>();
        values.Add(ParamKey.event_string_1, string.Join(",", answers));
        values.Add(ParamKey.event_string_2, "1");
        GameApp.Instance.gtaService.LogEvent(GTAEventType.feedback, values);
        // The rating path logs "1", then opens the app rating, then starts the exit.
        RateReview.RateApp();
        RunAnimationOnExit();
    }


    public override void AddFocusBlock()
    {
        base.AddFocusBlock();
        if (cgContent != null)
        {
            cgContent.interactable = false;
            cgContent.blocksRaycasts = false;
        }
    }

    /// <summary>
    /// 执行进入动画
    /// </summary>
    public override void RunAnimationOnEnter()
    {
        base.RunAnimationOnEnter();
    }

    /// <summary>
    /// 执行退出动画
    /// </summary>
    public override void RunAnimationOnExit()
    {
        base.RunAnimationOnExit();
        DialogAnim dialoganim = GetComponent<DialogAnim>();
        dialoganim.Exit();
    }

    /// <summary>
    /// 当进入动画执行完成
    /// </summary>
    public override void OnEnterAnimationOver()
    {
        base.OnEnterAnimationOver();
    }

    /// <summary>
    /// 当退出动画执行完成
    /// </summary>
    public override void OnExitAnimationOver()
    {
        base.OnExitAnimationOver();
        if (TranmitData.callBack != null)
        {
            TranmitData.callBack(null);
        }
        GameViewMgr.Instance.RemoveDialog(this);
    }

    /// <summary>
    /// The serializable shape that the questionnaire JSON is parsed into; dataList holds the
    /// questions in display order.
    /// </summary>
    [Serializable]
    public class AllQuestions
    {
        public List<Question> dataList;

    }

    [Serializable]
    public class Question
    {
        public string id;
        public string tittle;
        public string option1;
        public string option2;
        public string option3;
        public string option4;
    }
}
