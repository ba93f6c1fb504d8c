/*
 * Keeps the player's coin, hint, shuffle and clue counts and the discount-card state in one
 * RecordItemData, stored as JSON under DataStorage section "item_data", key "data". InitData loads
 * the record, or creates a default one, and should run before any count is read. Each count setter
 * clamps the value to zero and saves the whole record at once. AddItem and AddItemByID grant items
 * and report them to GTADataMgr.OnGotItem, and UseItem deducts them. A discount card stores a
 * percentage and an expiry file time; the IsDiscountAvailableFor* methods compare that expiry with
 * the current time, and the *CostAfterDiscount methods scale the base cost.
 */
using System;
using SelbeRix.Common;
using SelbeRix.Utils;
using UnityEngine;
using Debugger = SelbeRix.Utils.Debugger;

/// <summary>
/// Serialized as a whole. Each discount pair is a percentage plus an expiry stored as a Windows
/// file time (DateTime.ToFileTime).
/// </summary>
[Serializable]
public class RecordItemData
{
	public int goldCoin = 0;		//金币 
	public int hint = 0;			//提示
	public int shuffle;				//洗牌
	public int clue;		//线索
	//第一张打折卡对提示生效
	public int discountPercentageForHint;
	//第一张打折卡对提示生效结束的时间
	public long disCountPeriodTimeForHint;
	//第二张打折卡对洗牌生效
	public int discountPercentageForShuffle;
	//第二张打折卡对洗牌生效结束的时间
	public long disCountPeriodTimeForShuffle;
	//第三张打折卡对线索生效
	public int discountPercentageForClue;
	//第三张打折卡对线索生效结束的时间
	public long disCountPeriodTimeForClue;
}
public class ItemDataMgr : Singleton<ItemDataMgr>
{
	/// <summary>
	/// Holds zeros until InitData replaces or initialises it.
	/// </summary>
	private RecordItemData _itemData = new RecordItemData();

	public RecordItemData ItemData { get { return _itemData; } }
	public void InitData()
	{
		_loadDataFromRecord();
	}

	public void ResetData()
	{
		_initRecordData();
	}
	public int Coin
	{
		get
		{
			return this._itemData.goldCoin;
		}
		private set
		{
			// The clamp means spending more than the balance leaves zero, e.g. a balance of 10
			// minus 15 becomes 0.
			this._itemData.goldCoin = Mathf.Max(value, 0);
			this._saveDataToRecord();
		}
	}

	public int Hint
	{
		get
		{
			return this._itemData.hint;
		}
		private set
		{
			this._itemData.hint = Mathf.Max(value, 0);
			this._saveDataToRecord();
		}
	}

	public int Shuffle
	{
		get
		{
			return this._itemData.shuffle;
		}

		private set
		{
			this._itemData.shuffle = Mathf.Max(value, 0);
			this._saveDataToRecord();
		}
	}

	public int Clue
	{
		get
		{
			return this._itemData.clue;
		}

		private set
		{
			this._itemData.clue = Mathf.Max(value, 0);
			this._saveDataToRecord();
		}
	}

	//从本地记录中加载数据
	private void _loadDataFromRecord()
	{
		string strJson = SelbeRix.Utils.DataStorage.GetString("item_data", "data", "{}");

		// "{}" is both the default for a missing key and what an empty record would read as;
		// either case creates a fresh record.
		if (!strJson.Equals("{}"))
		{
			this._itemData = Utility.JsonToClass<RecordItemData>(strJson);
		}
		else
		{
			this._initRecordData();
		}
	}

	//保存数据到本地记录
	private void _saveDataToRecord()
	{
		// The whole record is rewritten on every change, so consecutive setters each trigger a
		// save.
		string strJson = Utility.classToJson<RecordItemData>(_itemData);
		SelbeRix.Utils.DataStorage.SetString("item_data", "data", strJson, true);
	}

	//初始化玩家道具
	public void _initRecordData()
	{
		// 初始化
		
		this._itemData.goldCoin = DictGameConstMgr.GetValueByKey<int>("initCoinNum");
		// Debug builds replace the configured starting coins with a fixed large balance.
		if (SelbeRix.Utils.BuildSettings.IsDebug)
		{
			_itemData.goldCoin = 100 * 10000;
		}
		this._itemData.hint = 0;
		this._itemData.shuffle = 0;
		this._itemData.clue = 0;
		// The percentages are left as they are; zeroing the expiry is enough, because a file time
		// of 0 converts to a moment long past and the availability checks look only at the expiry.
		this._itemData.disCountPeriodTimeForHint = 0;
		this._itemData.disCountPeriodTimeForShuffle = 0;
		this._itemData.disCountPeriodTimeForClue = 0;
		_saveDataToRecord();
	}
	public void AddItem(ItemType itemType, int num, ItemSourceType sourceType)
	{

		switch (itemType)
		{
			case ItemType.clue:
				this.Clue += num;
				NotificationMgr.Instance.SendNotification("msg_clue_count_changed", null, string.Empty);
	
				break;
			case ItemType.coin:
				this.Coin += num;
				
				// Coins bought through IAP are also added to a running total in EventDataMgr.
				if (sourceType == ItemSourceType.FromIap)
				{
					EventDataMgr.Instance.CoinCountFromIap += num;
				}
				
				break;
			case ItemType.hint:
				this.Hint += num;

				break;
			case ItemType.shuffle:
				this.Shuffle += num;

				NotificationMgr.Instance.SendNotification("msg_shuffle_count_changed", null, string.Empty);

				break;
			case ItemType.discountCardCommon:
				// The discount-card cases only save here, because AddItemByID has already written
				// the percentage and expiry before calling AddItem.
				_saveDataToRecord();

				break;
			case ItemType.discountCardHint:
				_saveDataToRecord();

				break;
			case ItemType.discountCardShuffle:
				_saveDataToRecord();

				break;
			case ItemType.discountCardClue:
				_saveDataToRecord();

				break;
			default:

				break;
		}
		
		//GTA计数 获得道具
		GTADataMgr.Instance.OnGotItem(itemType, num, sourceType);
	}

	public void AddItemByID(int itemID, ItemSourceType sourceType)
	{
		// The expiry is the current local time plus discountDuration seconds, stored as a file
		// time. It is worked out before the item lookup, so it is computed even when the ID is not
		// found.
		int addSeconds = DictGameConstMgr.GetValueByKey<int>("discountDuration");
		long time = (System.DateTime.Now + System.TimeSpan.FromSeconds(addSeconds)).ToFileTime();


		var item = DictItemMgr.GetItemByID(itemID);
		if (item != null)
		{
			switch (item.type)
			{
				case (int)ItemType.coin:
					this.AddItem(ItemType.coin, int.Parse(item.param), sourceType);
					break;
				case (int)ItemType.discountCardCommon:
					// The item parameter is parsed as a float and truncated, so "80.9" stores 80.
					// A common card sets the same percentage and expiry for all three item kinds.
					_itemData.discountPercentageForHint = (int)(float.Parse(item.param));
					_itemData.disCountPeriodTimeForHint = time;
					_itemData.discountPercentageForShuffle = (int)(float.Parse(item.param));
					_itemData.disCountPeriodTimeForShuffle = time;
					_itemData.discountPercentageForClue = (int)(float.Parse(item.param));
					_itemData.disCountPeriodTimeForClue = time;
					AddItem(ItemType.discountCardCommon, 1, sourceType);
					break;
				case (int)ItemType.discountCardHint:
					_itemData.discountPercentageForHint = (int)(float.Parse(item.param));
					_itemData.disCountPeriodTimeForHint = time;

					AddItem(ItemType.discountCardHint, 1, sourceType);
					break;
				case (int)ItemType.discountCardShuffle:
					_itemData.discountPercentageForShuffle = (int)(float.Parse(item.param));
					_itemData.disCountPeriodTimeForShuffle = time;
					AddItem(ItemType.discountCardShuffle, 1, sourceType);
					break;
				case (int)ItemType.discountCardClue:
					_itemData.discountPercentageForClue = (int)(float.Parse(item.param));
					_itemData.disCountPeriodTimeForClue = time;
					AddItem(ItemType.discountCardClue, 1, sourceType);
					break;
				default:
					break;
			}
		}
		else
		{
			Debugger.LogDError("error herer");
		}
	}

	/// <summary>
	/// 使用道具
	/// </summary>
	/// <param name="item">道具类型</param>
	/// <param name="count">消耗数量</param>
	public void UseItem(ItemType item, int count)
	{
		int finalCount = 0;
		// Each case lowers the count through the clamping setter. For coins, CoinSpendCount grows
		// by the full requested amount even when the balance was smaller.
		switch (item)
		{
			case ItemType.clue:
				this.Clue -= count;
				finalCount = this.Clue;
				NotificationMgr.Instance.SendNotification("msg_clue_count_changed", null, string.Empty);

				
				break;
			case ItemType.coin:
				this.Coin -= count;
				finalCount = this.Coin;
				
				EventDataMgr.Instance.CoinSpendCount += count;
				
				NotificationMgr.Instance.SendNotification("msg_goldcoin_count_changed", null, string.Empty);
				break;
			case ItemType.hint:
				this.Hint -= count;
				finalCount = this.Hint;

				break;
			case ItemType.shuffle:
				this.Shuffle -= count;
				finalCount = this.Shuffle;

				NotificationMgr.Instance.SendNotification("msg_shuffle_count_changed", null, string.Empty);

				break;
			default:

				break;
		}

	}

	//提示折卡是否有效
	public bool IsDiscountAvailableForHint()
	{
		// A stored 0 converts to a moment long past, so a player with no discount card gets false.
		DateTime dt = System.DateTime.FromFileTime(_itemData.disCountPeriodTimeForHint);

		if (dt > System.DateTime.Now)
			return true;
		else
			return false;
	}

	public int HintCostAfterDiscount()
	{
		int cost = DictGameConstMgr.GetHintCost();
		if (IsDiscountAvailableForHint())
		{
			// Decimal arithmetic avoids float rounding before the floor. For example, a cost of 25
			// with a percentage equal to half of PercentageFull gives 12.5, which floors to 12.
			cost = (int)Math.Floor(1.0m * cost * _itemData.discountPercentageForHint / GameConst.PercentageFull);
		}
		return cost;
	}
	//洗牌折卡是否有效
	public bool IsDiscountAvailableForShuffle()
	{
		DateTime dt = System.DateTime.FromFileTime(_itemData.disCountPeriodTimeForShuffle);

		if (dt > System.DateTime.Now)
			return true;
		else
			return false;
	}
	public int ShuffleCostAfterDiscount()
	{
		int cost = DictGameConstMgr.GetShuffleCost();
		if (IsDiscountAvailableForShuffle())
		{
			cost = (int)Math.Floor(1.0m * cost * _itemData.discountPercentageForShuffle / GameConst.PercentageFull);
		}
		return cost;
	}
	//线索折卡是否有效
	public bool IsDiscountAvailableForClue()
	{
		DateTime dt = System.DateTime.FromFileTime(_itemData.disCountPeriodTimeForClue);

		if (dt > System.DateTime.Now)
			return true;
		else
			return false;
	}
	public int ClueCostAfterDiscount()
	{
		int cost = DictGameConstMgr.GetClueCost();
		if (IsDiscountAvailableForClue())
		{
			cost = (int)Math.Floor(1.0m * cost * _itemData.discountPercentageForClue / GameConst.PercentageFull);
		}
		return cost;
	}
}
