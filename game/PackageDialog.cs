/*
 * Shows a one-time purchase package offer. InitData finds the first entry in packages whose
 * "<key>_bought" event has not been triggered. It sets up the IAP button and coin count from the
 * matching IAP entry and shop item, then shows or hides the no-ads badge and discount tag. The
 * dialog observes Msg_AfterIAPSuceessFlyCoin to close itself after a purchase and unregisters in
 * OnDestroy. On exit, the caller's callback receives the same hashTable that was passed in.
 */
using SelbeRix.Common;
using SelbeRix.IAP;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PackageDialog : BaseView, INotificationObserver
{
    public Text tittle;
    public CanvasGroup canvasGroup;
    public HiSDKIAPButton iapBtn;
    public GameObject plus;
    public GameObject noAds;
    public Text coinNum;
    public Text tagInfo;
    public GameObject discount;

    /// <summary>
    /// Stays 0 when every package is bought or no IAP entry matches, so the tag lookup then uses
    /// the first tag key.
    /// </summary>
    int iapIndex = 0;

    public readonly string[] packages = new string[] { "pkg_once_2", "pkg_once_3", "pkg_once_4" }; //注意 必须是按顺序的
    /// <summary>
    /// Parallel to packages: index i here is the tag key for packages[i].
    /// </summary>
    public readonly string[] tagId = new string[] { "pkg_once_2_tag", "pkg_once_3_tag", "pkg_once_4_tag" };

    private void Start()
    {
        InitData();
    }

    private void InitData()
    {
        Singleton<EventDataMgr>.Instance.OnRecommendGift();
        NotificationMgr.Instance.RegisterObserver(this);

        List<IAPInfoResource> iaps = IAPService.GetIAPInfoResource();


        for (int i = 0; i < packages.Length; i++)
        {
            // The break after the inner loop limits setup to the first unbought package. For
            // example, if pkg_once_2 is bought, pkg_once_3 is used.
            if (!EventDataMgr.IsEventTriggered(string.Format("{0}_bought", packages[i])))
            {
                for (int j = 0; j < iaps.Count; j++)
                {
                    // The shop item is fetched for every IAP entry but used only when that entry's
                    // key matches the package.
                    DictShopItem dictItem = DictShopItemMgr.getShopItemByID(iaps[j].iap_key);
                    if (iaps[j].iap_key == packages[i])
                    {
                        iapBtn.SetIAPButtonInfo(iaps[j]);
                        coinNum.text = dictItem.coin.ToString();
                        iapIndex = i;
                    }
                }
                break;
            }
        }
        tittle.text = DictLocalizationMgr.GetText("package_tittle");

        // Once no-ads is owned, both the no-ads badge and its plus sign are hidden.
        if (Singleton<EventDataMgr>.Instance.IsNoAds)
        {
            noAds.gameObject.SetActive(false);
            plus.gameObject.SetActive(false);
        }
        else
        {
            noAds.gameObject.SetActive(true);
            plus.gameObject.SetActive(true);
        }

        var tag = DictLocalizationMgr.GetText(tagId[iapIndex]);       
        // An empty or missing localized tag hides the discount badge.
        if (string.IsNullOrEmpty(tag))
        {
            discount.SetActive(false);
        }
        else
        {
            discount.SetActive(true);
            tagInfo.text = tag;
        }
    }


    public void OnBtnCloseClick()
    {
        RunAnimationOnExit();
    }

    public override void AddFocusBlock()
    {
        base.AddFocusBlock();
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;
    }

    public override bool RemoveFocusBlock()
    {
        // Unlike the other dialogs, this returns the base result directly.
        if (base.RemoveFocusBlock())
        {
            canvasGroup.interactable = true;
            canvasGroup.blocksRaycasts = true;
            return true;
        }
        return false;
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
    /// 当退出动画执行完成
    /// </summary>
    public override void OnExitAnimationOver()
    {
        base.OnExitAnimationOver();

        // TranmitData itself is null-checked here before its callback is used.
        if (TranmitData != null && TranmitData.callBack != null)
        {
            TranmitData.callBack(TranmitData.hashTable);
        }
        GameViewMgr.Instance.RemoveDialog(this);
    }

    /// <summary>
    /// 当进入动画执行完成
    /// </summary>
    public override void OnEnterAnimationOver()
    {
        base.OnEnterAnimationOver();
    }

    public void handleNotification(Notification notification)
    {
        // A successful purchase's coin flight closes the dialog.
        if (notification.Name == GameEventType.Msg_AfterIAPSuceessFlyCoin)
        {
            RunAnimationOnExit();
        }
    }

    public IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add(GameEventType.Msg_AfterIAPSuceessFlyCoin);
        return list;
    }

    private void OnDestroy()
    {
        NotificationMgr.Instance.RemoveObserver(this);
    }

}
