/*
 * Builds the in-app purchase shop from the product list returned by IAPService: products already
 * bought are dropped, each matching item prefab gets its product data, purchase button, coin
 * amount and local price, and prefabs with no remaining product are hidden. A purchase success
 * notification runs a lighter refresh that hides newly bought items and the no-ads extras. Closing
 * sends a coin-count-changed notification and plays DialogAnim's exit; when that ends the dialog
 * removes itself from GameViewMgr.
 */
using DG.Tweening;
using SelbeRix;
using SelbeRix.App;
using SelbeRix.IAP;
using SelbeRix.Notification;
using SelbeRix.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopDialog : BaseView,INotificationObserver
{
    //controls
    public GameObject oneOffTittle;//1 time package tittle
    /// <summary>
    /// Items are matched by the iap_key already set in each item's data, which is then replaced by
    /// the server info.
    /// </summary>
    public List<IAPItems> allItems;
    public List<GameObject> coinGlow;//BtnShopCoin
    public CanvasGroup canvasGroup;

    public void On_btnClose_Click()
    {
        RunAnimationOnExit();
    }

    // Use this for initialization
    void Start()
    {
        SetItemsData();
        NotificationMgr.Instance.RegisterObserver(this);
    }

    //set shop packages items data from server
    public void SetItemsData()
    {
        List<IAPInfoResource> infolist = new List<IAPInfoResource>();
        infolist.AddRange(IAPService.GetIAPInfoResource());

        int lessNum = 0;
        // Stepping i back after RemoveAt keeps the element that shifted into slot i from being
        // skipped; lessNum counts the bought products.
        for (int i = 0; i < infolist.Count; i++)
        {
            string eventKey = string.Format("{0}_bought", infolist[i].iap_key);

            if (EventDataMgr.IsEventTriggered(eventKey))
            {
                infolist.RemoveAt(i);
                i--;
                lessNum++;
            }
        }

        // The one-off title hides when exactly four products are bought.
        if (lessNum == 4)
        {
            //hide tittle
            oneOffTittle.SetActive(false);
        }

        //update shop items goods info & bind purchase function
        for (int i = 0; i < allItems.Count; i++)
        {
            bool exist = false;
            for (int j = 0; j < infolist.Count; j++)
            {
                if (allItems[i].data.iap_key == infolist[j].iap_key)
                {
                    exist = true;

                    allItems[i].data = infolist[j];

                    // Adds the purchase button component on first setup and reuses it afterwards.
                    HiSDKIAPButton iap = allItems[i].GetComponent<HiSDKIAPButton>();
                    if (iap == null)
                    {
                        iap = allItems[i].gameObject.AddComponent<HiSDKIAPButton>();
                    }
                    iap.SetIAPButtonInfo(infolist[j]);

                    //update goods Num and cost
                    //update display
                    DictShopItem data = DictShopItemMgr.getShopItemByID(allItems[i].data.iap_key);

                    allItems[i].mainGoodsNum.text = data.coin.ToString();
                    allItems[i].currentcyNum.text = IAPService.GetIAPLocalizedPrice(infolist[j].iap_key);

                    // Bonus goods are hidden for products with no no-ads value, or when ads are
                    // already removed.
                    if (data.noads <= 0 || Singleton<EventDataMgr>.Instance.IsNoAds)
                    {
                        for (int m = 0; m < allItems[i].subGoodsNum.Count; m++)
                        {
                            allItems[i].subGoodsNum[m].gameObject.SetActive(false);
                            allItems[i].subGoodsIcon[m].gameObject.SetActive(false);
                        }
                    }
                    // The no-ads package itself disappears once ads are removed.
                    if(allItems[i].data.iap_key == "pkg_noads" &&
                        Singleton<EventDataMgr>.Instance.IsNoAds)
                    {
                        allItems[i].gameObject.SetActive(false);
                    }
                }
            }
            if (!exist)
            {
                allItems[i].gameObject.SetActive(false);
            }
        }
    }

    //============================
    //root animation
    //=============================
    public override void RunAnimationOnEnter()
    {
        base.RunAnimationOnEnter();
    }

    public override void RunAnimationOnExit()
    {
        base.RunAnimationOnExit();
        NotificationMgr.Instance.SendNotification("msg_goldcoin_count_changed", null, string.Empty);

        for(int i=0;i<coinGlow.Count;i++)
        {
            coinGlow[i].SetActive(false);
        }

        // Requires a DialogAnim on the same object.
        DialogAnim thisanim = GetComponent<DialogAnim>();
        thisanim.Exit();
    }

    public override void OnExitAnimationOver()
    {
        base.OnExitAnimationOver();
        //释放界面焦点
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



    #region 通知回调
    public void handleNotification(Notification notification)
    {
        if(notification.Name == "onIapSuccess")
        {
            UpdateData();
        }
    }

    /// <summary>
    /// Only hides items, never shows them again, and counts bought items across all prefabs for the
    /// title check.
    /// </summary>
    private void UpdateData()
    {
        if(allItems != null)
        {
            int num = 0;
            for (int i = 0;i< allItems.Count;i++)
            {
                if (EventDataMgr.IsEventTriggered(string.Format("{0}_bought", allItems[i].data.iap_key)))
                {
                    allItems[i].gameObject.SetActive(false);
                    num++;
                }
                if (Singleton<EventDataMgr>.Instance.IsNoAds)
                {
                    for (int m = 0; m < allItems[i].subGoodsNum.Count; m++)
                    {
                        allItems[i].subGoodsNum[m].gameObject.SetActive(false);
                        allItems[i].subGoodsIcon[m].gameObject.SetActive(false);
                    }
                }
                if (allItems[i].data.iap_key == "pkg_noads" &&
                     EventDataMgr.Instance.IsNoAds)
                {
                    allItems[i].gameObject.SetActive(false);
                }
            }

            if (num == 4)
            {
                oneOffTittle.SetActive(false);
            }
        }
    }

    public IList<string> ListNotificationInterests()
    {
        IList<string> s = new List<string>();
        s.Add("onIapSuccess");

        return s;
    }

    private void OnDestroy()
    {
        NotificationMgr.Instance.RemoveObserver(this);
    }
    #endregion
}
