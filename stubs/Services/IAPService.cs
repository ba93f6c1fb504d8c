// Stand-in for the billing SDK (SelbeRix.IAP): no store. It lists the products of the game's shop
// table (DictShopItemMgr) at a placeholder price, answers every purchase unpaid
// (PurchaseResult.Failed) and a restore with nothing. Only a test's own call may make it pay:
// IAPService.TestPaysNextPurchase, which nothing in the game or the player sets.
using System;
using System.Collections.Generic;
using SelbeRix.Utils;

namespace SelbeRix.IAP
{
    public enum PurchaseResult
    {
        Success,
        Failed,
    }

    /// <summary>One store product, as the shop's items bind it.</summary>
    [Serializable]
    public class IAPInfoResource
    {
        public string iap_key;
        public string local_title;
        public string localized_price;
    }

    public class RestoreData
    {
    }

    public interface IIAPDelegate
    {
        void OnPurchaseArrived(string iapKey);
        void OnQueryInventoryBegin();
        void OnQueryInventoryEnd(int purchaseCount);
        void OnRestoreArrived(RestoreData restoreData);
    }

    public static class IAPService
    {
        public const string PlaceholderPrice = "$0.99";

        /// <summary>Test-only: the next purchase pays (Success, and the delegate's OnPurchaseArrived).</summary>
        public static bool TestPaysNextPurchase;

        private static IIAPDelegate s_delegate;

        public static void Init(bool isDebug, IIAPDelegate iapDelegate)
        {
            s_delegate = iapDelegate;
            Debugger.LogD("iap", "Init");
        }

        public static List<IAPInfoResource> GetIAPInfoResource()
        {
            var list = new List<IAPInfoResource>();
            foreach (DictShopItem item in DictShopItemMgr.Items)
            {
                list.Add(new IAPInfoResource { iap_key = item.id, local_title = item.id, localized_price = PlaceholderPrice });
            }
            return list;
        }

        public static string GetIAPLocalizedPrice(string iapKey)
        {
            return PlaceholderPrice;
        }

        public static void Purchase(string iapKey, Action<PurchaseResult> callback)
        {
            bool pays = TestPaysNextPurchase;
            TestPaysNextPurchase = false;
            Debugger.LogD("iap", "Purchase " + iapKey + ": " + (pays ? "paid (test)" : "unpaid"));
            if (pays && s_delegate != null)
            {
                s_delegate.OnPurchaseArrived(iapKey);
            }
            if (callback != null)
            {
                callback(pays ? PurchaseResult.Success : PurchaseResult.Failed);
            }
        }

        public static void Restore()
        {
            Debugger.LogD("iap", "Restore: nothing to restore");
            if (s_delegate != null)
            {
                s_delegate.OnQueryInventoryBegin();
                s_delegate.OnQueryInventoryEnd(0);
                s_delegate.OnRestoreArrived(new RestoreData());
            }
        }

        public static bool IsPurchaseBusying()
        {
            return false;
        }
    }
}
