/*
 * Shows the level-complete dialog. Start fills in the title and theme text and moves an answer
 * object handed in by the caller into the dialog. UpdateByViewVO then decides whether a coin
 * reward is granted and which single button fades in. The click handlers set the exit result and
 * start the exit animation. _summaryState is the only state these steps share, and it moves
 * through NextLevel, Reward and Back. The caller must put a bool under "reward" in
 * TranmitData.hashTable, because UpdateByViewVO casts that entry directly.
 */
using DG.Tweening;
using SelbeRix.Analytics.GTA;
using SelbeRix.IAP;
using SelbeRix.Utils;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Level-complete dialog. The "result" handed to the caller on exit is the last value of
/// _summaryState: NextLevel by default, Back after the reward button has been shown, after the back
/// button or after the final level of the whole game.
/// </summary>
public class LevelSummaryDialog : BaseView
{
    public enum LevelSummaryState
    {
        NextLevel,
        Reward,
        Back
    }

    public CanvasGroup cgContent;
    public Text textTitle;
    public Text textClue;
    public RectTransform answerContainer;
    public Text textRewardCoinCount;
    public Button btnNextLevel;
    public Button btnReward;

    private GameObject answerObj;
    /// <summary>
    /// Never assigned at declaration, so it starts at NextLevel, the first enum member.
    /// </summary>
    private LevelSummaryState _summaryState;



    private void Start()
    {
        ButtonMsgMark.RegisterButtonEvent4View(this);
        // Both buttons start hidden; updateSummaryState later reveals at most one of them,
        // depending on the state.
        btnNextLevel.gameObject.SetActive(false);
        btnReward.gameObject.SetActive(false);

        string leveltip = DictLocalizationMgr.GetText("level_summary_level_tip");
        // The localized tip is a format string whose {0} receives the current level ID, so a tip
        // "Level {0}" with ID 12 gives "Level 12". The success text is then appended after two
        // spaces.
        leveltip = string.Format(leveltip, Singleton<LevelDataMgr>.Instance.CurrentLevelID);
        textTitle.text = string.Format("{0}  {1}", leveltip, DictLocalizationMgr.GetText("success_normal"));
        textClue.text = Singleton<LevelDataMgr>.Instance.CurLevelInfo.ThemeName;

        InitAnswers();
    }

    private void InitAnswers()
    {
        // Hashtable returns null for a missing key, so when no answer object is passed in, nothing
        // is reparented.
        if (TranmitData.hashTable["obj"] != null)
        {
            answerObj = TranmitData.hashTable["obj"] as GameObject;
            answerObj.SetActive(true);
            // With worldPositionStays false, the object keeps its local layout values relative to
            // answerContainer, and the next line centers it.
            answerObj.transform.SetParent(answerContainer, false);
            (answerObj.transform as RectTransform).anchoredPosition = Vector2.zero;
            // The true argument includes inactive children. Destroying these CanvasGroups drops
            // their own alpha, interactable and raycast settings, which leaves the answer governed
            // by the dialog's cgContent.
            CanvasGroup[] cgs = answerObj.GetComponentsInChildren<CanvasGroup>(true);
            for (int i = 0; i < cgs.Length; i++)
            {
                Destroy(cgs[i]);
            }

            // This call has no includeInactive argument, so only layout groups on active objects
            // are recentered.
            HorizontalLayoutGroup[] hlgs = answerObj.GetComponentsInChildren<HorizontalLayoutGroup>();
            for (int i = 0; i < hlgs.Length; i++)
            {
                hlgs[i].childAlignment = TextAnchor.MiddleCenter;
            }
        }
    }

    public void UpdateByViewVO()
    {
        // When a reward is due, its text is shown and the state becomes Reward so
        // updateSummaryState reveals btnReward. The coins are credited here at once, before the
        // reward button is pressed.
        if ((bool)TranmitData.hashTable["reward"])
        {
            updateRewardInfo();
            _summaryState = LevelSummaryState.Reward;
            int reward = Singleton<LevelDataMgr>.Instance.CurDictPack.reward;
            ItemDataMgr.Instance.AddItem(ItemType.coin, reward, ItemSourceType.FromPackReward);
        }
        updateSummaryState();
    }

    private void updateRewardInfo()
    {
        int reward = Singleton<LevelDataMgr>.Instance.CurDictPack.reward;
        textRewardCoinCount.text = reward.ToString();
    }

    private void _getPackReward()
    {
        // The coins were already credited in UpdateByViewVO, so this flight is only visual. Its
        // completion callback continues the exit flow.
        ParticlesMngr.instance.PlayFlyCoinAnim(
               btnReward.transform,
              CoinManager.Current.coinIcon.transform, 6, CurveManager.instance.coinFly, () =>
              {
                  ProcessOnCoinFlyOver();
              });
    }

    private void ProcessOnCoinFlyOver()
    {
        int firstRateUsLevelID = DictGameConstMgr.GetValueByKey<int>("firstRateUsDialog");

        // The questionnaire is offered only when TopLevelID minus one equals the configured level
        // and feedback is not finished. For example, with a configured level of 5, a TopLevelID of
        // 6 triggers it. Otherwise an interstitial is shown and the dialog exits at once.
        if (Singleton<LevelDataMgr>.Instance.TopLevelID - 1 == firstRateUsLevelID && !Singleton<EventDataMgr>.Instance.IsFeedBackFinished)
        {
            // The content fades out over 0.3 seconds before the questionnaire opens. This dialog
            // starts its exit only when the questionnaire's callback fires.
            cgContent.DOFade(0f, 0.3f).OnComplete(() =>
            {
                GameViewMgr.Instance.PopupDialogByDef(
                   GameViewMgr.QuestionareDialog,
                    null, (obj) =>
                    {
                        RunAnimationOnExit();
                    });
            });
        }
        else
        {
            RambleAdsManager.ShowInterstitial(AdTags.onPassLv.ToString());
            RunAnimationOnExit();
        }
    }

    private void updateSummaryState()
    {
        // In the Back state no case matches, so neither button is shown.
        switch (_summaryState)
        {
            case LevelSummaryState.NextLevel:
                btnNextLevel.gameObject.SetActive(true);
                // The button stays non-interactable until GraduallyShow completes. The null check
                // covers the callback running after the button has been destroyed.
                btnNextLevel.interactable = false;
                GameUtils.GraduallyShow(btnNextLevel.gameObject, 0.05f, 0, 1f, () =>
                {
                    if (btnNextLevel != null)
                    {
                        btnNextLevel.interactable = true;
                    }
                });
                break;
            case LevelSummaryState.Reward:
                btnReward.gameObject.SetActive(true);
                btnReward.interactable = false;
                GameUtils.GraduallyShow(btnReward.gameObject, 0.05f, 0, 1f, () =>
                {
                    if (btnReward != null)
                    {
                        btnReward.interactable = true;
                    }
                });
                // The state becomes Back as soon as the reward button is shown, so the result
                // reported on exit is Back.
                _summaryState = LevelSummaryState.Back;
                break;
        }

        RemoveFocusBlock();
    }

    /// <summary>
    /// 让对话框显示出来的时候，可以响应
    /// </summary>
    public override bool RemoveFocusBlock()
    {
        // The content becomes interactive only when the base reports that the block was removed;
        // the method returns IsFocused rather than the base result.
        if (base.RemoveFocusBlock())
        {
            cgContent.interactable = true;
            cgContent.blocksRaycasts = true;
        }

        return IsFocused;
    }

    /// <summary>
    /// 让对话框阻挡住背后的对话框，不可响应事件
    /// </summary>
    public override void AddFocusBlock()
    {
        base.AddFocusBlock();
        cgContent.interactable = false;
        cgContent.blocksRaycasts = false;
    }

    #region 点击事件
    public void On_ButtonNextLevel_Click(GameObject go)
    {
        RambleAdsManager.ShowInterstitial(AdTags.onPassLv.ToString());

        // On the last level, when CheckPassWholeGame also holds, the result becomes Back instead
        // of NextLevel.
        if (Singleton<LevelDataMgr>.Instance.CurrentLevelID == DictGameConstMgr.GetTotalLevelCount() &&
            Singleton<LevelDataMgr>.Instance.CheckPassWholeGame())
        {
            _summaryState = LevelSummaryState.Back;
        }

        RunAnimationOnExit();
    }

    public void On_ButtonReward_Click(GameObject go)
    {
        _getPackReward();
    }

    public void On_ButtonBackToLevelSelect_Click(GameObject go)
    {
        _summaryState = LevelSummaryState.Back;
        RambleAdsManager.ShowInterstitial(AdTags.onPassLv.ToString());
        RunAnimationOnExit();
    }
    #endregion

    public override void RunAnimationOnEnter()
    {
        base.RunAnimationOnEnter();
        AudioUtils.PlaySound(Audios.guoguan.ToString());

        LevelSummaryEffect effect = GetComponent<LevelSummaryEffect>();
        if (effect != null)
        {
            effect.InitData();
        }

        DialogAnim dialoganim = GetComponent<DialogAnim>();
        // Without a DialogAnim that uses an enter animation, OnEnterAnimationOver is called
        // directly so the summary effect still runs.
        if (dialoganim == null || !dialoganim.useEnter)
        {
            OnEnterAnimationOver();
        }
    }

    public override void RunAnimationOnExit()
    {
        base.RunAnimationOnExit();
        // Broadcasts the coin-count change so coin displays refresh after a reward.
        NotificationMgr.Instance.SendNotification(GameEventType.Msg_GoldCoinCountChanged, null, string.Empty);

        DialogAnim dialoganim = GetComponent<DialogAnim>();
        if (dialoganim != null)
        {
            dialoganim.Exit();
        }
    }

    public override void OnEnterAnimationOver()
    {
        base.OnEnterAnimationOver();

        LevelSummaryEffect effect = GetComponent<LevelSummaryEffect>();
        // A LevelSummaryEffect component is required on this object here.
        effect.Action();
    }

    public override void OnExitAnimationOver()
    {
        base.OnExitAnimationOver();

        Hashtable vo = new Hashtable();
        // The caller receives the current _summaryState as a boxed enum under "result".
        vo.Add("result", _summaryState);
        if (TranmitData.callBack != null)
        {
            TranmitData.callBack(vo);
        }

        GameViewMgr.Instance.RemoveDialog(this);

        // This newbie step is reported only for a Back result while the PACK2_PLAYED event has not
        // yet been triggered.
        if (_summaryState == LevelSummaryState.Back && !EventDataMgr.IsEventTriggered(IdsOfNewbieEvt.PACK2_PLAYED))
        {
            GTADataMgr.Instance.OnNewbieProgress(NewbieStep.backToLevelSelectOnPassPack1);
        }
    }
}
