/*
 * Shows one in-app purchase item's title, localized price and key on optional Text fields, and
 * buys that item when clicked. OnButtonClick does nothing until SetIAPButtonInfo has stored an
 * item.
 */
using SelbeRix.IAP;
using UnityEngine;
using UnityEngine.UI;

public class HiSDKIAPButton : MonoBehaviour
{
    [SerializeField]
    private Text ItemNameText = null;
    [SerializeField]
    private Text ItemPriceText = null;
    [SerializeField]
    private Text ItemKeyText = null;

    public IAPInfoResource IAPItemInfo { get; private set; }

    /// <summary>
    /// The item is stored even when null; each Text is written only when both it and the item
    /// exist, so a null item leaves earlier text showing.
    /// </summary>
    public void SetIAPButtonInfo(IAPInfoResource iapItemInfo)
    {
        this.IAPItemInfo = iapItemInfo;

        if (this.ItemNameText != null && this.IAPItemInfo != null)
        {
            this.ItemNameText.text = iapItemInfo.local_title;
        }

        if (this.ItemPriceText != null && this.IAPItemInfo != null)
        {
            this.ItemPriceText.text = iapItemInfo.localized_price;
        }

        if (this.ItemKeyText != null && this.IAPItemInfo != null)
        {
            this.ItemKeyText.text = iapItemInfo.iap_key;
        }
    }

    public void OnButtonClick()
    {
        if (this.IAPItemInfo != null)
        {
            // The try counter rises before the purchase result is known, so every attempt counts,
            // whatever its outcome.
            Singleton<EventDataMgr>.Instance.IapTryTimes ++;
            IAPService.Purchase(IAPItemInfo.iap_key, (result) => 
            {
                if (result == PurchaseResult.Failed)
                {
                    ParticlesMngr.instance.ShowUrgentMsg(DictLocalizationMgr.GetText("shop_coin_buy_failed"));
                }
            });
        }
    }
}
