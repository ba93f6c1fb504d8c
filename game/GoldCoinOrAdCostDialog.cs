/*
 * Asks the player to pay for a clue or a shuffle, with coins or a reward video, as chosen by the
 * "type" entry in TranmitData.hashTable. Each button path records its outcome in _resultTable and
 * starts the exit. When the exit animation ends, the dialog is removed and TranmitData.callBack
 * receives the table: "result" true with a "source", or "result" false on close.
 */
using System.Collections;
using SelbeRix.Ads;
using SelbeRix.UI;
using UnityEngine;
using UnityEngine.UI;

public class GoldCoinOrAdCostDialog : BaseView
{
    public Text textTitle;
    public Image imageBg;
    public CanvasGroup cgContent;
    public Text textCost;
    public Button btnWatchAds;
    public Button btnSpendCoin;

    private ItemType _itemType;
    private int _coinCountCost;
    private Hashtable _resultTable = new Hashtable();
    /// <summary>
    /// Starts as the clue tag and is replaced for each type in _updateByTranmitVO.
    /// </summary>
    private string _adsTag = AdTags.rewardForClue.ToString();

    // Use this for initialization
    void Start()
    {
        ButtonMsgMark.RegisterButtonEvent4View(this);
        EventTriggerListener.Get(imageBg.gameObject).onClick += On_Close_Click;
        _updateByTranmitVO();
    }

    void OnDestroy()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void _updateByTranmitVO()
    {
        // Unboxing throws if the "type" entry is missing or is not an ItemType.
        _itemType = (ItemType)TranmitData.hashTable["type"];

        switch (_itemType)
        {
            case ItemType.clue:
                {
                    textTitle.text = DictLocalizationMgr.GetText("game_clue_tip");
                    _coinCountCost = Singleton<ItemDataMgr>.Instance.ClueCostAfterDiscount();
                    textCost.text = _coinCountCost.ToString();
                    _adsTag = AdTags.rewardForClue.ToString();
                }
                break;
            case ItemType.shuffle:
                {
                    textTitle.text = DictLocalizationMgr.GetText("game_shuffle_tip");
                    _coinCountCost = Singleton<ItemDataMgr>.Instance.ShuffleCostAfterDiscount();
                    textCost.text = _coinCountCost.ToString();
                    _adsTag = AdTags.rewardForShuffle.ToString();
                }
                break;
            // Other types keep the previous cost and ad tag, and only show the title text and log
            // an error.
            default:
                textTitle.text = "No this type";
                Debug.LogError("No this type");
                break;
        }

        //判断广告是否可用，不可用则灰显
        if (!RambleAdsManager.IsRewardVideoAvailable(_adsTag))
        {
            // With no video available for this tag the button is greyed and disabled; later calls
            // here only disable it, never turn it back on.
            btnWatchAds.interactable = false;
            btnWatchAds.image.color = GameConst.ColorForDisabledButton;
        }

    }

    public override bool RemoveFocusBlock()
    {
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
    /// 通过广告获取按钮
    /// </summary>
    /// <param name="go"></param>
    public void On_ButtonAds_Click(GameObject go)
    {
        // Availability is checked again at click time, since it can differ from when the dialog
        // opened.
        if (RambleAdsManager.IsRewardVideoAvailable(_adsTag))
        {
            RambleAdsManager.ShowRewardVideo(_adsTag, (status) =>
                {
                    // Only a successful video records a result and closes the dialog; any other
                    // status leaves it open.
                    if (status == RewardVideoStatus.Success)
                    {
                        // Hashtable.Add throws on an existing key, so the table can record only
                        // one outcome per dialog.
                        _resultTable.Add("result", true);
                        _resultTable.Add("source", ItemSourceType.FromRewardVideo);
                        RunAnimationOnExit();
                    }
                });
        }
    }

    /// <summary>
    /// 通过金币购买按钮
    /// </summary>
    /// <param name="go"></param>
    public void On_ButtonCoin_Click(GameObject go)
    {
        if (Singleton<ItemDataMgr>.Instance.Coin >= _coinCountCost)
        {
            Singleton<ItemDataMgr>.Instance.UseItem(ItemType.coin, _coinCountCost);
            _resultTable.Add("result", true);
            _resultTable.Add("source", ItemSourceType.FromSpendingCoin);
            RunAnimationOnExit();
        }
        else
        {
            // With too few coins the shop opens and this dialog stays open, with nothing recorded.
            GameViewMgr.Instance.PopupDialogByDef("ShopDialog");
        }
    }


    /// <summary>
    /// 关闭按钮监听
    /// </summary>
    /// <param name="go"></param>
    public void On_Close_Click(GameObject go)
    {
        // A close records false and adds no "source" entry.
        _resultTable.Add("result", false);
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
        _updateByTranmitVO();
    }

    override public void OnExitAnimationOver()
    {
        base.OnExitAnimationOver();
        GameViewMgr.Instance.RemoveDialog(this);

        // The callback runs after the dialog is removed and receives the outcome table.
        if (TranmitData.callBack != null)
            TranmitData.callBack.Invoke(_resultTable);
    }




}
