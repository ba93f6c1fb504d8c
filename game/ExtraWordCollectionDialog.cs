/*
 * Shows progress toward the extra-word reward: a bar whose width follows ExtraWordMgr's progress,
 * and a claim button visible only when the reward is full. Tapping the background or claiming both
 * start the exit animation, and its end removes the dialog from GameViewMgr.
 */
using SelbeRix.UI;
using UnityEngine;
using UnityEngine.UI;

public class ExtraWordCollectionDialog : BaseView
{
    public Image imageBg;
    public Text textRewradCount;
    public Image imageBarBg;
    public Image imageBar;
    public Image imageCoinIcon;
    public Button btnGetReward;

    public CanvasGroup cgContent;

    private Vector2 _progressBarFullSize;
    private RectTransform _progressBarRectTransform;

    // Use this for initialization
    void Start()
    {
        ButtonMsgMark.RegisterButtonEvent4View(this);
        // Taps on the background image close the dialog.
        EventTriggerListener.Get(imageBg.gameObject).onClick += On_Close_Click;
        initData();
        updateByTranmitVO();
    }

    void initData()
    {
        // The full bar is the background's size minus 20 in width and height; for example, a
        // 300×40 background gives a 280×20 full bar.
        _progressBarFullSize = imageBarBg.GetComponent<RectTransform>().sizeDelta - new Vector2(20, 20);
        _progressBarRectTransform = imageBar.GetComponent<RectTransform>();
        int coinCount = Singleton<ExtraWordMgr>.Instance.GetCoinRewardCount();
        textRewradCount.text = coinCount.ToString();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void updateByTranmitVO()
    {
        //进度条显示
        float progress = Singleton<ExtraWordMgr>.Instance.getRewardProgressPercentage();
        // Only the width follows progress; for example, progress 0.5 with a full width of 280
        // gives 140, while the height stays full.
        _progressBarRectTransform.sizeDelta = new Vector2(progress * _progressBarFullSize.x, _progressBarFullSize.y);
        //领取按钮的状态
        if (Singleton<ExtraWordMgr>.Instance.CheckWordRewardFull())
        {
            btnGetReward.gameObject.SetActive(true);
        }
        else
        {
            btnGetReward.gameObject.SetActive(false);
        }
    }


    public override bool RemoveFocusBlock()
    {
        // cgContent may be unassigned, so input is restored only if it exists and the base lifted
        // the block.
        if (base.RemoveFocusBlock() && cgContent != null)
        {
            cgContent.interactable = true;
            cgContent.blocksRaycasts = true;
        }

        return IsFocused;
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
    /// 领取按钮已经被按下
    /// </summary>
    /// <param name="go"></param>
    public void On_ButtonReward_Click(GameObject go)
    {
        //通知逻辑层领取单词奖励
        Singleton<ExtraWordMgr>.Instance.CollectExtraWordReward();
        //领取奖励的动画
        ParticlesMngr.instance.PlayFlyCoinAnim(imageCoinIcon.transform, CoinManager.Current.coinIcon.transform,
            6, CurveManager.instance.coinFly, null, 50, 0.2f);
        // The reward is collected before the fly animation, which has no callback, so the dialog
        // starts closing while the coins are still flying.
        RunAnimationOnExit();
    }

    /// <summary>
    /// 关闭按钮被按下
    /// </summary>
    /// <param name="go"></param>
    public void On_Close_Click(GameObject go)
    {
        RunAnimationOnExit();
    }

    override public void RunAnimationOnEnter()
    {
        base.RunAnimationOnEnter();
    }

    override public void RunAnimationOnExit()
    {
        base.RunAnimationOnExit();
        DialogAnim anim = GetComponent<DialogAnim>();
        anim.Exit();
    }

    override public void OnEnterAnimationOver()
    {
        base.OnEnterAnimationOver();

        RemoveFocusBlock();
        // Refreshes the bar and button again once the enter animation ends, after the first pass
        // in Start.
        updateByTranmitVO();
    }

    override public void OnExitAnimationOver()
    {
        base.OnExitAnimationOver();

        GameViewMgr.Instance.RemoveDialog(this);
    }
}
