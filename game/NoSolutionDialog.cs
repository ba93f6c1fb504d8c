/*
 * Offers three ways out when the board is stuck: watch a reward video, pay the discounted shuffle
 * cost in coins, or restart. Each choice fills _resultTable and starts the exit.
 * OnExitAnimationOver passes that table to the caller. It holds "result" true with a "source" for
 * the video or coin paths, or "result" false with "is_restart" true for a restart.
 * IsResponseToBackKey returns false.
 */
using SelbeRix.Ads;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class NoSolutionDialog : BaseView
{
    public CanvasGroup cgContent;
    public Text textTitle;
    public Text textTip;
    public Text textShuffleCost;
    public Button btnWatchAds;
    public Button btnSpendCoin;
    public Button btnRestart;

    /// <summary>
    /// Read once in Start; the spend-coin click compares and deducts this stored value.
    /// </summary>
    private int _shuffleCost;
    private Hashtable _resultTable = new Hashtable();
    private string _adsTag = AdTags.rewardForGameStuck.ToString();

    #region 方法

    private void Start()
    {
        ButtonMsgMark.RegisterButtonEvent4View(this);
        updateByViewVO();
    }

    private void Update()
    {

    }

    private void updateByViewVO()
    {
        updateDialogInfo();

        // When no video is available at start, the button is greyed out and disabled. Nothing in
        // this dialog re-enables it later.
        if (!RambleAdsManager.IsRewardVideoAvailable(_adsTag))
        {
            btnWatchAds.interactable = false;
            btnWatchAds.image.color = GameConst.ColorForDisabledButton;
        }
    }

    private void updateDialogInfo()
    {
        _shuffleCost = Singleton<ItemDataMgr>.Instance.ShuffleCostAfterDiscount();
        textShuffleCost.text = _shuffleCost.ToString();
    }

    /// <summary>
    /// 让对话框显示出来的时候，可以响应
    /// </summary>
    public override bool RemoveFocusBlock()
    {
        if (base.RemoveFocusBlock())
        {
            cgContent.interactable = true;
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
    }

    /// <summary>
    /// 响应返回键
    /// </summary>
    public override bool IsResponseToBackKey()
    {
        return false;
    }
    #endregion

    #region 点击事件

    public void On_ButtonWatchAds_Click(GameObject go)
    {
        if (RambleAdsManager.IsRewardVideoAvailable(_adsTag))
        {
            RambleAdsManager.ShowRewardVideo(_adsTag, (status) =>
            {
                // Only a Success status fills the result and exits; any other status leaves the
                // dialog open.
                if (status == RewardVideoStatus.Success)
                {
                    _resultTable.Add("result", true);
                    _resultTable.Add("source", ItemSourceType.FromRewardVideo);
                    RunAnimationOnExit();
                }
            });
        }
    }

    public void On_ButtonSpendCoin_Click(GameObject go)
    {
        // With too few coins, the shop opens and this dialog stays open, so the player can try
        // again after buying.
        if (ItemDataMgr.Instance.Coin >= _shuffleCost)
        {
            ItemDataMgr.Instance.UseItem(ItemType.coin, _shuffleCost);
            _resultTable.Add("result", true);
            _resultTable.Add("source", ItemSourceType.FromSpendingCoin);
            RunAnimationOnExit();
        }
        else
        {
            GameViewMgr.Instance.PopupDialogByDef(GameViewMgr.ShopDialog);
        }
    }

    public void On_ButtonRestart_Click(GameObject go)
    {
        // Indexer assignment overwrites existing entries instead of adding new ones.
        _resultTable["result"] = false;
        _resultTable["is_restart"] = true;
        RambleAdsManager.ShowInterstitial(AdTags.onRestartLv.ToString());
        RunAnimationOnExit();
    }
    #endregion

    #region 动画
    public override void RunAnimationOnEnter()
    {
        base.RunAnimationOnEnter();
        // The enter phase is treated as finished after a fixed one-second wait.
        GameUtils.WaitForSecondsDo(1f, delegate ()
        {
            OnEnterAnimationOver();
        });
    }

    public override void RunAnimationOnExit()
    {
        base.RunAnimationOnExit();
        DialogAnim dialoganim = GetComponent<DialogAnim>();
        dialoganim.Exit();
    }

    public override void OnEnterAnimationOver()
    {
        base.OnEnterAnimationOver();
    }

    public override void OnExitAnimationOver()
    {
        base.OnExitAnimationOver();
        if (TranmitData.callBack != null)
        {
            TranmitData.callBack(_resultTable);
        }
        GameViewMgr.Instance.RemoveDialog(this);
    }
    #endregion
}
