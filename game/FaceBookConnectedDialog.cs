/*
 * Grants the Facebook connection reward as soon as the dialog starts: it adds the "firstConnected"
 * amount as coins and syncs data. The claim button then only plays a coin fly animation before
 * starting the exit. The exit notifies listeners that the coin count changed, and the end of the
 * exit animation removes the dialog.
 */
using System.Collections.Generic;
using DG.Tweening;
using SelbeRix.Analytics;
using SelbeRix.Analytics.GTA;
using SelbeRix.Backdoor;
using SelbeRix.Common;
using SelbeRix.Facebook;
using SelbeRix.UI;
using SelbeRix.Utils;
using UnityEngine;
using UnityEngine.UI;

public class FaceBookConnectedDialog : BaseView
{

    public Text tittle;
    public Text description;
    public GameObject giftIcom;
    public Text giftNum;
    public GameObject claimBtn;

    public CanvasGroup canvasGroup;


    void Start()
    {
        
        
        description.text = DictLocalizationMgr.GetText("facebook_connected");
        // Reads the same constant that GetTargetItemByGift grants, so the shown number matches the
        // coins added.
        giftNum.text = DictGameConstMgr.GetValueByKey<int>("firstConnected").ToString();

        KeyValuePair<ItemType, int> item = GetTargetItemByGift();
        Singleton<ItemDataMgr>.Instance.AddItem(item.Key, item.Value, ItemSourceType.FromConnectFB);

        // Sync runs right after the coins are added, before the player presses claim.
        GameApp.Instance.syncDataMgr.SyncData();

    }

    /// <summary>
    /// 获取对应的道具
    /// </summary>
    /// <returns></returns>
    private KeyValuePair<ItemType, int> GetTargetItemByGift()
    {
        return new KeyValuePair<ItemType, int>(ItemType.coin, DictGameConstMgr.GetValueByKey<int>("firstConnected"));
        

    }



    

   

    public void OnbtnClaimClick()
    {
        ParticlesMngr.instance.PlayFlyCoinAnim(claimBtn.transform, CoinManager.Current.coinIcon.transform,
                6,
                CurveManager.instance.coinFly,
                () => {
                    RunAnimationOnExit();
                },
                50,
                0.2f);


    }

    override public void RunAnimationOnEnter()
    {
        base.RunAnimationOnEnter();

       

    }

    override public void RunAnimationOnExit()
    {
        base.RunAnimationOnExit();
        NotificationMgr.Instance.SendNotification("msg_goldcoin_count_changed", null, string.Empty);

        DialogAnim anim = GetComponent<DialogAnim>();

        // When no DialogAnim is attached, no exit animation is started.
        if (anim != null)
        {
            anim.Exit();
        }
    }

    override public void OnExitAnimationOver()
    {
        base.OnExitAnimationOver();

        GameViewMgr.Instance.RemoveDialog(this);
    }

    
    

    

   

    public override void AddFocusBlock()
    {
        base.AddFocusBlock();
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;
    }

    public override bool RemoveFocusBlock()
    {
        if (base.RemoveFocusBlock())
        {
            canvasGroup.interactable = true;
            canvasGroup.blocksRaycasts = true;
        }

        return IsFocused;
    }
}
