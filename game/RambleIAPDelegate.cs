/*
 * Applies a completed purchase by looking up the shop item for the key, granting its coins and
 * setting no-ads when the item has that flag. It triggers a "<key>_bought" event for the four
 * one-time packages, for example "pkg_once_2_bought". When coins were granted it plays a six-coin
 * flight from screen centre to the coin icon, and it counts the success. A restore only shows an
 * urgent localized message.
 */
using SelbeRix.IAP;
using SelbeRix.Utils;
using UnityEngine;

public class RambleIAPDelegate : IIAPDelegate
{
    public void OnPurchaseArrived(string iapKey)
    {
        DictShopItem itemData = DictShopItemMgr.getShopItemByID(iapKey);
        ItemDataMgr.Instance.AddItem(ItemType.coin, itemData.coin, ItemSourceType.FromIap);

        if (itemData.noads > 0)
        {
            EventDataMgr.Instance.IsNoAds = true;
        }

        if (iapKey == "pkg_once_1" || iapKey == "pkg_once_2" || iapKey == "pkg_once_3" || iapKey == "pkg_once_4")
        {
            EventDataMgr.TriggerEvent(string.Format("{0}_bought", iapKey));
        }

        NotificationMgr.Instance.SendNotification("onIapSuccess");

        if (itemData.coin > 0)
        {
            // A null start makes the flight begin at ParticlesMngr.screenCenter.
            ParticlesMngr.instance.PlayFlyCoinAnim(null, CoinManager.Current.coinIcon.transform, 6, CurveManager.instance.coinFly, () =>
            {
                NotificationMgr.Instance.SendNotification("afterIAPSuceessFlyCoin");
            });
        }

        EventDataMgr.Instance.IapSuccessTimes++;
    }

    public void OnQueryInventoryBegin()
    {
    }

    public void OnQueryInventoryEnd(int purchaseCount)
    {
    }

    public void OnRestoreArrived(RestoreData restoreData)
    {
        ParticlesMngr.instance.ShowUrgentMsg(DictLocalizationMgr.GetText("setting_restore_success"));
    }
}
