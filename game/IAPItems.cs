using System.Collections.Generic;
using SelbeRix.IAP;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One shop entry. data.iap_key, set in the prefab, names the store product it sells; the shop
/// fills in the rest and the texts.
/// </summary>
public class IAPItems : MonoBehaviour
{
    public IAPInfoResource data;
    public Text mainGoodsNum;
    public Text currentcyNum;
    /// <summary>
    /// The extra goods (the no-ads bonus), each number with its icon at the same index.
    /// </summary>
    public List<Text> subGoodsNum;
    public List<Image> subGoodsIcon;
}
