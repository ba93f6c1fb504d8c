/*
 * Drives the in-level heads-up display of a word game, covering the title, the clue tip, the hint,
 * shuffle and clue tool buttons, and the extra-word collection button, along with the tutorial
 * popups tied to them. Start registers the component with NotificationMgr, and most later work is
 * triggered from handleNotification when other systems send named messages such as level loaded,
 * drop-in finished, answer correct, stuck or a teaching step. Button taps go to the On_btn_*_Click
 * handlers, which spend stock through ItemDataMgr or open a cost dialog whose callback finishes
 * the action. A one-second repeating timer keeps the discount badges current. Shared flags,
 * _blockButtonEvent and the idle timer, tie the tutorial and reminder flows to the rest of the
 * class.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using SelbeRix.Backdoor;
using SelbeRix.Facebook;
using SelbeRix.UI;
using UnityEngine;
using UnityEngine.UI;
using SelbeRix.Utils;

public class GameUI : MonoBehaviour, INotificationObserver
{
	/// <summary>
	/// Supplies Shuffle, hintController, UsingCharButtonList and LoadLevelFromWordSDK to the
	/// handlers below.
	/// </summary>
	public GameController gameController;

	/// <summary>
	/// LoseFocus and GetFocus toggle input on the whole HUD through this group.
	/// </summary>
	public CanvasGroup cgGameUI;

	public Text textTitle;

	public Text textGoldCoinCount;

	public Button btnShowClue;

	public Text textClueContent;

	public Button btnHint;
	public Button btnShuffle;

	public Button btnSetting;

	public Button btnMore;

	public Button btnExtraCollection;
	public Transform extraWordIcon;

	/// <summary>
	/// The width of this mask shows or hides the clue text. It is ClueBgWidth when open and 0 when
	/// collapsed, while the height stays at ClueBgHeight.
	/// </summary>
	public RectTransform clueContentMask;

	/// <summary>
	/// Moved by _adjustClueToBottomMid. Its starting local position is saved in
	/// _bottomRightPositionOriginal so the move can be undone.
	/// </summary>
	public Transform bottomRightLayer;

	public CanvasGroup cgClueTip;

	public Transform clueTipLayer;

	public Animator clueAnimator;

	/// <summary>
	/// World-space target the clue tip is centred on during the force-clue teaching level.
	/// </summary>
	public Transform bottomMidPointTemp;

	/// <summary>
	/// Parent for the flying letter objects in StartExtraWordFly, so they render above the board
	/// while flying.
	/// </summary>
	public Transform effectLayer;

	/// <summary>
	/// Start point for the tutorial coin-fly reward in _onHintAndShuffleOver.
	/// </summary>
	public Transform screenPositionForTeachCoinReward;

	private const float ClueBgWidth = 460f;

	private const float ClueBgHeight = 132f;

	private const float ButtonWidth = 140f;

	/// <summary>
	/// Wrappers for the badge layers (count, cost, discount) on the three tool buttons. They are
	/// filled in InitButtonState, which must run before the discount timer or UpdateButtonState
	/// touch them.
	/// </summary>
	private ButtonWithCountAndCostItem _buttonWithCountAndCostHint;
	private ButtonWithCountAndCostItem _buttonWithCountAndCostShuffle;
	private ButtonWithCountAndCostItem _buttonWithCountAndCostClue;

	/// <summary>
	/// Child "ImageIcon" transforms that the idle reminder shakes. A button without that child
	/// leaves its field null.
	/// </summary>
	private Transform _transIconForHint;
	private Transform _transIconForShuffle;
	private Transform _transIconForClue;

	//根据生命周期关闭操作，比如是否是教学中，或者等待结果中
	private bool _blockButtonEvent = false;

	/// <summary>
	/// Seconds since the last correct answer or level load. Update reads it to fire the idle
	/// reminder.
	/// </summary>
	private float _timeSinceLastCorrectAnswer = 0;
	
	/// <summary>
	/// Captured once in InitButtonState, before any level layout changes, so later code can restore
	/// these positions.
	/// </summary>
	private Vector3 _clueBtnPositionOriginal;
	private Vector3 _bottomRightPositionOriginal;
	
	void Start()
	{
		// The observer is registered before the first InitOnLevelLoadOver runs, so a level-load
		// message sent after this point reaches handleNotification.
		NotificationMgr.Instance.RegisterObserver(this);
		ButtonMsgMark.RegisterButtonEvent4View(this);
		
		InitButtonState();
		
		// The first call happens immediately, then one call every second for as long as the
		// component lives.
		InvokeRepeating("_updateDiscountInfoRepeatedly",0f,1f);
	}

	private void OnDestroy()
	{
		// Pairs with the registration in Start, so the manager keeps no reference to a destroyed
		// view.
		NotificationMgr.Instance.RemoveObserver(this);
	}

	/// <summary>
	/// Idle nudge: the first reminder fires after 20 seconds without a reset. Subtracting 5 rather
	/// than zeroing puts the counter at 15, so further reminders follow every 5 seconds until a
	/// correct answer or InitOnLevelLoadOver sets it back to 0.
	/// </summary>
	void Update()
	{
		_timeSinceLastCorrectAnswer += Time.deltaTime;
		if (_timeSinceLastCorrectAnswer > 20f)
		{
			// Each firing starts a separate short coroutine. Nothing cancels a shake that is still
			// running when the next one starts.
			StartCoroutine(_remindUseClueOrHint());
			_timeSinceLastCorrectAnswer -= 5f;
		}
	}

	private void InitButtonState()
	{
		// All three tool buttons start with their count and cost layers hidden. UpdateButtonState
		// reveals the layers once the level has loaded.
		_buttonWithCountAndCostHint = btnHint.GetComponent<ButtonWithCountAndCostItem>();
		_buttonWithCountAndCostShuffle = btnShuffle.GetComponent<ButtonWithCountAndCostItem>();
		_buttonWithCountAndCostClue = btnShowClue.GetComponent<ButtonWithCountAndCostItem>();

		_transIconForHint = btnHint.transform.Find("ImageIcon");
		
		// Shuffle and clue costs are set only here. The hint cost is also refreshed every second
		// in _updateDiscountInfoRepeatedly.
		int shuffleCost = Singleton<ItemDataMgr>.Instance.ShuffleCostAfterDiscount();
		_buttonWithCountAndCostShuffle.SetCostCount(shuffleCost);
		_buttonWithCountAndCostShuffle.ShowCountLayer(false);
		_buttonWithCountAndCostShuffle.ShowCostLayer(false);
		_transIconForShuffle = btnShuffle.transform.Find("ImageIcon");
		
		int clueCost = Singleton<ItemDataMgr>.Instance.ClueCostAfterDiscount();
		_buttonWithCountAndCostClue.SetCostCount(clueCost);
		_buttonWithCountAndCostClue.ShowCountLayer(false);
		_buttonWithCountAndCostClue.ShowCostLayer(false);
		_transIconForClue = btnShowClue.transform.Find("ImageIcon");
		
		int hintCost = Singleton<ItemDataMgr>.Instance.HintCostAfterDiscount();
		_buttonWithCountAndCostHint.SetCostCount(hintCost);
		_buttonWithCountAndCostHint.ShowCountLayer(false);
		_buttonWithCountAndCostHint.ShowCostLayer(false);

		// These must be read before InitOnLevelLoadOver, because its force-clue branch shifts
		// bottomRightLayer.
		_clueBtnPositionOriginal = btnShowClue.transform.localPosition;
		_bottomRightPositionOriginal = bottomRightLayer.localPosition;
		InitOnLevelLoadOver();
	}
	
	//当前关卡信息初始化完成, 包括当前关卡拖拽操作初始化
	private void InitOnLevelLoadOver()
	{
		//根据不同的关卡、操作设置显示
		//1.首次进入游戏场景
		if (Singleton<LevelDataMgr>.Instance.CurrentLevelID == GameConst.LevelID_FirstLevel && Singleton<LevelDataMgr>.Instance.IsTopLevel())
		{
			//首次进入游戏
			btnExtraCollection.gameObject.SetActive(false);
			// On the very first level, every tool button is hidden. The clue tip is hidden either
			// by collapsing its mask or, in always-clue mode, by making it transparent.
			btnHint.gameObject.SetActive(false);
			btnShuffle.gameObject.SetActive(false);
			btnShowClue.gameObject.SetActive(false);
			if (!GameConst.AlwaysClue)
			{
				clueContentMask.sizeDelta = new Vector2(0, ClueBgHeight);
			}
			else
			{
				cgClueTip.alpha = 0f;
			}
		}
		else if (Singleton<LevelDataMgr>.Instance.CurrentLevelID == GameConst.LevelID_Teach_ForceClue && Singleton<LevelDataMgr>.Instance.IsTopLevel())
		{
			//第二关教学
			if (Singleton<LevelDataMgr>.Instance.IsTopLevel() && Singleton<ExtraWordMgr>.Instance.CollectCountTotal > 0)
			{
				btnExtraCollection.gameObject.SetActive(true);
			}
			else
			{
				btnExtraCollection.gameObject.SetActive(false);
			}
			
			// The flag is set by handleNotification after the force-clue tutorial runs. On a
			// replay of that level, the theme is therefore shown open instead of collapsed.
			if (Singleton<EventDataMgr>.Instance.IsTeachTriggeredForceClue)
			{
				btnShowClue.gameObject.SetActive(false);
				textClueContent.text = Singleton<LevelDataMgr>.Instance.CurLevelInfo.ThemeName;
				clueContentMask.sizeDelta = new Vector2(ClueBgWidth, ClueBgHeight);
			}
			else
			{
				if (!GameConst.AlwaysClue)
				{
					clueContentMask.sizeDelta = new Vector2(0, ClueBgHeight);
				}
				else
				{
					cgClueTip.alpha = 0f;
				}
			}
			
			// Whatever happened above, the tool buttons are hidden on this level. That includes
			// the clue button, even when the theme was just shown.
			btnHint.gameObject.SetActive(false);
			btnShuffle.gameObject.SetActive(false);
			btnShowClue.gameObject.SetActive(false);
			// Centres the clue tip for the teaching level. The else branch below restores the
			// saved position, so leaving this level undoes the shift.
			_adjustClueToBottomMid(true);
		}
		else
		{
			//顺序初始化界面, 因为clueTip的位置依赖于是否有extraWordIcon
			_adjustClueToBottomMid(false);
			
			
			
			// The extra-word button appears only on the highest unlocked level, and only after at
			// least one extra word has been collected.
			if (Singleton<LevelDataMgr>.Instance.IsTopLevel() && Singleton<ExtraWordMgr>.Instance.CollectCountTotal > 0)
			{
				btnExtraCollection.gameObject.SetActive(true);
			}
			else
			{
				btnExtraCollection.gameObject.SetActive(false);
			}
			
			// When the level already has its clue revealed, the button gives way to the open theme
			// text at full width.
			if (Singleton<LevelDataMgr>.Instance.CheckShowClueTip())
			{
				btnShowClue.gameObject.SetActive(false);
				textClueContent.text = Singleton<LevelDataMgr>.Instance.CurLevelInfo.ThemeName;
				clueContentMask.sizeDelta = new Vector2(ClueBgWidth, ClueBgHeight);
				if (GameConst.AlwaysClue)
				{
					cgClueTip.alpha = 0f;
				}
			}
			
			btnHint.gameObject.SetActive(true);
			btnShuffle.gameObject.SetActive(true);
		}
		// Every branch resets the idle timer, so the reminder waits its full 20 seconds on a fresh
		// level.
		_timeSinceLastCorrectAnswer = 0;
	}
	
	private void UpdateButtonState()
	{
		// Clue and shuffle show how many the player owns. Hint shows only its coin cost and has no
		// count layer.
		_buttonWithCountAndCostClue.ShowCountLayer(true);
		int clueCount = Singleton<ItemDataMgr>.Instance.Clue;
		_buttonWithCountAndCostClue.SetItemCount(clueCount);
		
		_buttonWithCountAndCostShuffle.ShowCountLayer(true);
		int shuffleCount = Singleton<ItemDataMgr>.Instance.Shuffle;
		_buttonWithCountAndCostShuffle.SetItemCount(shuffleCount);
		
		_buttonWithCountAndCostHint.ShowCostLayer(true);
	}
	
	void UpdateTitleInfo()
	{
		// For example, level id 12 gives "LEVEL 12".
		textTitle.text = "LEVEL " + Singleton<LevelDataMgr>.Instance.CurrentLevelID;
	}

	private void _updateDiscountInfoRepeatedly()
	{
		bool showHintDiscount = Singleton<ItemDataMgr>.Instance.IsDiscountAvailableForHint();
		bool showShuffleDiscount = Singleton<ItemDataMgr>.Instance.IsDiscountAvailableForShuffle();
		bool showClueDiscount = Singleton<ItemDataMgr>.Instance.IsDiscountAvailableForClue();
		
		_buttonWithCountAndCostHint.ShowDiscountLayer(showHintDiscount);
		_buttonWithCountAndCostShuffle.ShowDiscountLayer(showShuffleDiscount);
		_buttonWithCountAndCostClue.ShowDiscountLayer(showClueDiscount);

		if (showHintDiscount)
		{
			int discountForHint = Singleton<ItemDataMgr>.Instance.ItemData.discountPercentageForHint;
			long timeForHint = Singleton<ItemDataMgr>.Instance.ItemData.disCountPeriodTimeForHint;
			// FromFileTime turns the stored file-time ticks into local time. Subtracting now gives
			// the time remaining on the discount, which goes negative once it has expired.
			_buttonWithCountAndCostHint.CountDownClick(System.DateTime.FromFileTime(timeForHint)-System.DateTime.Now);
			_buttonWithCountAndCostHint.SetDiscount(discountForHint);
		}
		// The hint cost is rewritten every tick whether or not a discount is active, so the
		// displayed price falls back when the discount ends.
		_buttonWithCountAndCostHint.SetCostCount(Singleton<ItemDataMgr>.Instance.HintCostAfterDiscount());
		
		if (showShuffleDiscount)
		{
			int discountForShuffle = Singleton<ItemDataMgr>.Instance.ItemData.discountPercentageForShuffle;
			long timeForShuffle = Singleton<ItemDataMgr>.Instance.ItemData.disCountPeriodTimeForShuffle;
			_buttonWithCountAndCostShuffle.CountDownClick(System.DateTime.FromFileTime(timeForShuffle)-System.DateTime.Now);
			_buttonWithCountAndCostShuffle.SetDiscount(discountForShuffle);
		}
		
		if (showClueDiscount)
		{
			int discountForClue = Singleton<ItemDataMgr>.Instance.ItemData.discountPercentageForClue;
			long timeForClue = Singleton<ItemDataMgr>.Instance.ItemData.disCountPeriodTimeForClue;
			_buttonWithCountAndCostClue.CountDownClick(System.DateTime.FromFileTime(timeForClue)-System.DateTime.Now);
			_buttonWithCountAndCostClue.SetDiscount(discountForClue);
		}
	}

	private void _updateColorTheme()
	{
		ColorThemeType theme = Singleton<LevelDataMgr>.Instance.CurrentColorTheme;
		// Hint and shuffle share the same circle background, and Setting and More share the small
		// circle.
		btnHint.image.sprite = GameSprites.Instance.GetBtnCircleBg(theme);
		btnShowClue.image.sprite = GameSprites.Instance.GetBtnForClue(theme);
		btnShuffle.image.sprite = GameSprites.Instance.GetBtnCircleBg(theme);
		btnExtraCollection.image.sprite = GameSprites.Instance.GetBtnForExtraWord(theme);
		btnSetting.image.sprite = GameSprites.Instance.GetBtnCircleSmallBg(theme);
		btnMore.image.sprite = GameSprites.Instance.GetBtnCircleSmallBg(theme);
	}

	/// <summary>
	/// With forceMid, bottomRightLayer is shifted by the world vector from clueTipLayer to
	/// bottomMidPointTemp. For example, tip at (3,1) and midpoint at (0,1) move the layer by
	/// (-3,0). Without forceMid, the layer returns to its saved local position.
	/// </summary>
	private void _adjustClueToBottomMid(bool forceMid)
	{
		if (forceMid)
		{
			Vector3 vectorMove = bottomMidPointTemp.position - clueTipLayer.position;
			bottomRightLayer.position = vectorMove + bottomRightLayer.position;
		}
		else
		{
			bottomRightLayer.localPosition = _bottomRightPositionOriginal;
		}
	}

	private IEnumerator _showClueTip(bool isShow)
	{
		if (isShow)
		{
			// Disabling the button stops a second tap from replaying the reveal while it is
			// already shown.
			btnShowClue.interactable = false;
			cgClueTip.alpha = 1;
			
			if (clueAnimator!=null)
			{
				cgClueTip.alpha = 1;
				// Starting at scale zero, the four 0.2-second steps pop the tip to 1.1, 0.8, 1.1
				// and then settle at 1.0, for 0.8 seconds in total. The one-second wait below lets
				// the pop finish before the completion message is sent.
				cgClueTip.transform.localScale = Vector3.zero;
				textClueContent.text = Singleton<LevelDataMgr>.Instance.CurLevelInfo.ThemeName;
				Sequence sequnceTip = DOTween.Sequence();
				sequnceTip.Append(cgClueTip.transform.DOScale(1.1f*Vector3.one,0.2f).SetEase(Ease.Linear))
					.Append(cgClueTip.transform.DOScale(0.8f*Vector3.one,0.2f).SetEase(Ease.Linear))
					.Append(cgClueTip.transform.DOScale(1.1f*Vector3.one,0.2f).SetEase(Ease.Linear))
					.Append(cgClueTip.transform.DOScale(Vector3.one,0.2f).SetEase(Ease.Linear));
				sequnceTip.Play();
				yield return new WaitForSeconds(1f);
				NotificationMgr.Instance.SendNotification("msg_showclue_animation_over",null);
			}
			// Runs on the show path whether or not clueAnimator is assigned.
			Singleton<LevelDataMgr>.Instance.UseClue();
		}
		else
		{
			// Hiding the tip fades the button's CanvasGroup in always-clue mode. Otherwise it
			// collapses the mask and moves the button back.
			if (GameConst.AlwaysClue)
			{
				var objClueTip = btnShowClue.GetComponent<CanvasGroup>();
				objClueTip.DOFade(0f,0.5f);
			}
			else
			{
				clueContentMask.sizeDelta = new Vector2(0, ClueBgHeight);
				btnShowClue.transform.localPosition = _clueBtnPositionOriginal;
			}
		}
		yield return true;
	}
	#region instance interface

	public void LoseFocus()
	{
		// If cgGameUI is unassigned, neither the input toggle nor the notification happens.
		if (cgGameUI != null)
		{
			Debugger.LogD("GameUI LoseFocus");
			cgGameUI.interactable = false;
			cgGameUI.blocksRaycasts = false;
			
			//停止计时				
			NotificationMgr.Instance.SendNotification("msg_playground_ui_lost_Focus");
		}
	}

	public void GetFocus()
	{
		if (cgGameUI != null)
		{
			Debugger.LogD("GameUI GetFocus");
			cgGameUI.interactable = true;
			cgGameUI.blocksRaycasts = true;

			//重新开始计时
			NotificationMgr.Instance.SendNotification("msg_playground_ui_got_focus");
		}
	}

	//按键处理
	void On_btn_More_Click(GameObject p_go)
	{
		// Every handler returns early while _blockButtonEvent is set, which happens during the
		// hint-and-shuffle tutorial.
		if ( _blockButtonEvent )
		{
			return;
		}
		
		// The level is recorded as quit before the exit animation starts.
		Singleton<GTADataMgr>.Instance.OnLevelEnd(EndLevelType.Quit);
		GotoLevelSelectView();
	}

	void On_btn_Setting_Click(GameObject p_go)
	{
		if ( _blockButtonEvent )
		{
			return;
		}

		GameViewMgr.Instance.PopupDialogByDef("SettingDialog");
	}

	void On_btn_Shop_Click(GameObject p_go)
	{
		if ( _blockButtonEvent )
		{
			return;
		}
		
		GameViewMgr.Instance.PopupDialogByDef("ShopDialog");
	}

	void On_btn_ExtraCollection_Click(GameObject p_go)
	{
		if ( _blockButtonEvent )
		{
			return;
		}
		
		GameViewMgr.Instance.PopupDialogByDef("ExtraWordCollectionDialog");
	}

	void On_btn_Clue_Click(GameObject p_go)
	{
		if ( _blockButtonEvent )
		{
			return;
		}
		
		// With stock, one clue is spent here. Without stock, this class does not call UseItem; the
		// cost dialog is opened instead, and only its callback shows the clue.
		if ( Singleton<ItemDataMgr>.Instance.Clue > 0 )
		{
			Singleton<ItemDataMgr>.Instance.UseItem(ItemType.clue, 1);
			
			Singleton<GTADataMgr>.Instance.OnUseItem(ItemType.clue,1,ItemSourceType.FromTeach, true);
			StartCoroutine(_showClueTip(true));
		}
		else
		{
			Hashtable hTable = new Hashtable();
			hTable.Add("type", ItemType.clue);
			
			GameViewMgr.Instance.PopupDialogByDef("GoldCoinOrAdCostDialog", hTable, (resultTable) =>
			{
				// The callback expects a boolean "result" and, when that is true, an
				// ItemSourceType "source". A missing key makes the unboxing cast throw.
				bool result = (bool)resultTable["result"];
				if (result)
				{
					if ((ItemSourceType)resultTable["source"] == ItemSourceType.FromRewardVideo)
					{
						Singleton<GTADataMgr>.Instance.OnUseItem(ItemType.clue,1,ItemSourceType.FromRewardVideo, false);
					}
					else
					{
						Singleton<GTADataMgr>.Instance.OnUseItem(ItemType.clue,1,ItemSourceType.FromSpendingCoin, false);
					}
					
					StartCoroutine(_showClueTip(true));
				}
			});
		}
	}

	void On_btn_Shuffle_Click(GameObject p_go)
	{
		if ( _blockButtonEvent )
		{
			return;
		}
		
		// Same flow as the clue button: spend owned stock directly, or let GoldCoinOrAdCostDialog
		// decide before shuffling.
		if ( Singleton<ItemDataMgr>.Instance.Shuffle > 0 )
		{
			Singleton<ItemDataMgr>.Instance.UseItem(ItemType.shuffle, 1);
			
			Singleton<GTADataMgr>.Instance.OnUseItem(ItemType.shuffle,1,ItemSourceType.FromTeach, true);
			gameController.Shuffle();
		}
		else
		{
			Debugger.LogD("show shuffle cost dialog");
			Hashtable hTable = new Hashtable();
			hTable.Add("type", ItemType.shuffle);

			GameViewMgr.Instance.PopupDialogByDef("GoldCoinOrAdCostDialog", hTable, (resultTable) =>
			{
				bool result = (bool)resultTable["result"];
				if ( result )
				{
					if ((ItemSourceType)resultTable["source"] == ItemSourceType.FromRewardVideo)
					{
						Singleton<GTADataMgr>.Instance.OnUseItem(ItemType.shuffle,1,ItemSourceType.FromRewardVideo, false);
					}
					else
					{
						Singleton<GTADataMgr>.Instance.OnUseItem(ItemType.shuffle,1,ItemSourceType.FromSpendingCoin, false);
					}
					gameController.Shuffle();
				}
			});
		}
	}

	void On_btn_Hint_Click(GameObject p_go)
	{
		if ( _blockButtonEvent )
		{
			return;
		}

		// Hint checks no stock here and leaves any cost handling to hintController.UseHint.
		gameController.hintController.UseHint(true);

		// Disabling the button for half a second stops rapid repeat taps from using several hints
		// at once.
		btnHint.interactable = false;

		GameUtils.WaitForSecondsDo(0.5f, () => { btnHint.interactable = true; });
	}

	void OnDialogCostResult(Hashtable resultTable)
	{
	}

	void OnWinLevelClosed()
	{
	}

	public void GotoLevelSelectView()
	{
		// GameUI must sit under a PlayGround. TranmitData and its table are created on demand so
		// the "to" key can always be written before the exit animation.
		PlayGround pg = GetComponentInParent<PlayGround>();
		if ( pg.TranmitData == null )
		{
			pg.TranmitData = new TransmitVO();
		}

		if ( pg.TranmitData.hashTable == null )
		{
			pg.TranmitData.hashTable = new Hashtable();
		}

		pg.TranmitData.hashTable["to"] = "LevelSelectScreen2";

		pg.RunAnimationOnExit();
	}

	public IEnumerator StartExtraWordFly(List<GameObject> charBtnFlyList)
	{
		foreach (var go in charBtnFlyList)
		{
			// Keeping the world position while re-parenting makes each letter start its flight
			// from where it was on the board.
			go.transform.SetParent(effectLayer, true);
			go.transform.localScale = Vector3.one;
			Sequence sequence = DOTween.Sequence();
			// Each letter grows to 1.2 in 0.2 seconds and pauses 0.2 seconds. It then flies to the
			// collection button while shrinking to zero and spinning 720 degrees over 0.5 seconds,
			// and is destroyed at 0.515 seconds, just after those tweens end.
			sequence.Append(go.transform.DOScale(1.2f * Vector3.one, 0.2f)).AppendInterval(0.2f)
				.AppendCallback(() =>
				{
					go.transform.DOMove(btnExtraCollection.transform.position, 0.5f);
					go.transform.DOScale(Vector3.zero, 0.5f);
					go.transform.DORotate(new Vector3(0f, 0f, 720f), 0.5f, RotateMode.FastBeyond360);
				}).AppendInterval(0.515f).AppendCallback(() => { Destroy(go); });
			sequence.Play();
		}
		// All letters are started in the loop at once, and the coroutine returns without waiting
		// for the flights to finish.
		yield return true;
	}
	
	//关卡引导第一次触发额外单词拦截
	private IEnumerator OnTriggerTeachFirstExtraWord(string strExtraWord)
	{
		btnExtraCollection.gameObject.SetActive(true);
		// The button needs a CanvasGroup. It becomes visible and then fades in over 0.5 seconds.
		btnExtraCollection.GetComponent<CanvasGroup>().alpha = 0f;
		btnExtraCollection.GetComponent<CanvasGroup>().DOFade(1f,0.5f);
		
		// The focus block holds input for one second, covering the fade, before the two dialogs
		// open.
		GameViewMgr.Instance.CurrentScreen.AddFocusBlock();
		yield return new WaitForSeconds(1f);
		GameViewMgr.Instance.CurrentScreen.RemoveFocusBlock();

		var extraWordDialog = GameViewMgr.Instance.PopupDialogByDef("ExtraWordCollectionDialog");
		var extraWordTeachDialog = GameViewMgr.Instance.PopupDialogByDef("ExtraWordCollectionTeachDialog");
		// The teaching dialog receives the collection dialog and the triggering word so it can
		// point at them.
		extraWordTeachDialog.GetComponent<ExtraWordCollectionTeachDialog>().ExtraWordDialog = extraWordDialog;
		extraWordTeachDialog.GetComponent<ExtraWordCollectionTeachDialog>().StrExtraWord = strExtraWord;
	}

	private IEnumerator OnTriggerWelcomeAndEnjoy()
	{
		yield return new WaitForSeconds(1f);
		
		Hashtable table = new Hashtable();
		table.Add("content", DictLocalizationMgr.GetText("teach_content_step_4"));
		GameViewMgr.Instance.PopupDialogByDef("TitleAndContentDialog",table, 
			(hashTable) =>
			{
				// The newbie step is recorded from the dialog callback, not when the dialog opens.
				Singleton<GTADataMgr>.Instance.OnNewbieProgress(NewbieStep.showTeachEnjoyTheGame);
			});
		yield return true;
	}

	private void OnTriggerTeachForceUseClue()
	{
		int num = DictGameConstMgr.GetValueByKey<int>("clueNumFromTutorial");
		// The tutorial grant amount comes from configuration. UpdateButtonState then shows the new
		// clue count on the button.
		Singleton<ItemDataMgr>.Instance.AddItem(ItemType.clue,num,ItemSourceType.FromTeach);
		
		UpdateButtonState();
		if (!GameConst.AlwaysClue)
		{
			btnShowClue.gameObject.SetActive(true);
		}
		var clueTip = GameViewMgr.Instance.PopupDialogByDef("ClueTipTeachDialog", null,
			(table) =>
			{
				Singleton<GTADataMgr>.Instance.OnNewbieProgress(NewbieStep.useClueByForce);
			});
		if (!GameConst.AlwaysClue)
		{
			// The dialog is handed whichever element is visible in this mode: the clue button, or
			// the clue tip in always-clue mode.
			clueTip.GetComponent<ClueTipTeachDialog>().ReorderBtnClue(btnShowClue);
		}
		else
		{
			clueTip.GetComponent<ClueTipTeachDialog>().ReorderClueTip(cgClueTip.transform);
		}
	}

	private void OnTriggerTeachHintAndShuffle()
	{
		int shuffleNum = DictGameConstMgr.GetValueByKey<int>("shuffleNumFromTutorial");
		Singleton<ItemDataMgr>.Instance.AddItem(ItemType.shuffle,shuffleNum,ItemSourceType.FromTeach);
		
		int num = DictGameConstMgr.GetValueByKey<int>("coinNumFromTutorial");
		Singleton<ItemDataMgr>.Instance.AddItem(ItemType.coin,num,ItemSourceType.FromTeach);
		
		// The shuffle count stays hidden during the tutorial. _onHintAndShuffleOver reveals it
		// with an effect after the dialog closes.
		_buttonWithCountAndCostShuffle.ShowCountLayer(false);
		
		// Tool taps stay blocked until the dialog callback clears this flag.
		_blockButtonEvent = true;
		
		var buttonList = new List<Button>();
		buttonList.Add(btnHint);
		buttonList.Add(btnShuffle);
		var dialog = GameViewMgr.Instance.PopupDialogByDef("HintAndShuffleTeachDialog", null, 
			(table) =>
			{
				_blockButtonEvent = false;
				StartCoroutine(_onHintAndShuffleOver());
			});
		dialog.GetComponent<HintAndShuffleTeachDialog>().ReorderCharButton(buttonList);
	}

	private void OnTriggerTeachLevelGridReward()
	{
		var charButtonWithReward = new List<CharButton>();
		// Only board letters flagged WithReward are passed to the dialog for highlighting.
		foreach (var charBtn in gameController.UsingCharButtonList)
		{
			if (charBtn.WithReward)
			{
				charButtonWithReward.Add(charBtn);
			}
		}

		var dialog = GameViewMgr.Instance.PopupDialogByDef("LevelGridRewardTeachDialog", null, null);
		dialog.GetComponent<LevelGridRewardTeachDialog>().ReorderCharButton(charButtonWithReward);
	}

	private void OnTriggerTeachNoAds()
	{
		GameViewMgr.Instance.PopupDialogByDef("NoAdsTeachDialog", null, null);
	}

	private void OnTriggerOnNoSolution()
	{
		BaseView dialog = GameViewMgr.Instance.PopupDialogByDef("NoSolutionDialog", null, (resultTable) =>
		{
			// Accepting logs the shuffle under the source the dialog reports, then shuffles.
			// Declining clears the remaining level rewards and restarts the level, with an extra
			// duration record when it is the top level.
			bool result = (bool) resultTable["result"];
			if (result)
			{
				if ((ItemSourceType) resultTable["source"] == ItemSourceType.FromRewardVideo)
				{
					Singleton<GTADataMgr>.Instance.OnUseItem(ItemType.shuffle, 1, ItemSourceType.FromRewardVideo, true);
				}
				else
				{
					Singleton<GTADataMgr>.Instance.OnUseItem(ItemType.shuffle, 1, ItemSourceType.FromSpendingCoin, true);
				}

				gameController.Shuffle();
			}
			else
			{
				Singleton<LevelDataMgr>.Instance.ClearLevelRewardLeft();
				Singleton<GTADataMgr>.Instance.OnLevelEnd(EndLevelType.Restart);
				gameController.LoadLevelFromWordSDK(LoadLevelType.Restart);

				if (Singleton<LevelDataMgr>.Instance.IsTopLevel())
				{
					Singleton<GTADataMgr>.Instance.OnPassOrRestartTopLevel(EndLevelType.Restart,Singleton<LevelDataMgr>.Instance.GetTopLevelDuration());
				}
			}
		});
	}
	
	
	private IEnumerator _remindUseClueOrHint()
	{
		//随机震动一个
		bool shakeClue = false;
		// When the clue is already revealed, the hint is always shaken. Otherwise Random.Range(0,
		// 2) returns 0 or 1, giving a 50/50 choice between hint and clue.
		if (!Singleton<LevelDataMgr>.Instance.CheckShowClueTip())
		{
			shakeClue = Random.Range(0, 2) == 0;
		}
		Transform transformShake = _transIconForHint;
		if (shakeClue)
		{
			transformShake = _transIconForClue;
		}
		// The icon moves to local x = 8 and back twice, four 0.1-second yoyo legs in 0.4 seconds,
		// ending where it started. The 8 is an absolute position, not an offset.
		transformShake.DOLocalMoveX(8f, 0.1f).SetLoops(4, LoopType.Yoyo);
		
		yield return true;
	}
	
	private IEnumerator _onHintAndShuffleOver()
	{
		UpdateButtonState();
		
		//特效
		GameObject hitGo = Instantiate(GameEffect.Instance.effectSuperscriptHit);
		hitGo.SetActive(true);
		// The effect is parented to the shuffle button's count layer at the count text's local
		// position, and is destroyed after one second.
		hitGo.transform.parent = btnShuffle.GetComponent<ButtonWithCountAndCostItem>().countLayer;
		hitGo.transform.localPosition = btnShuffle.GetComponent<ButtonWithCountAndCostItem>().textCount.transform.localPosition;
		hitGo.transform.localScale = Vector3.one;
		AudioUtils.PlaySound(Audios.jiaobiao_02.ToString());
		
		GameUtils.WaitForSecondsDo(1f, () => { Destroy(hitGo); });
		
		// Coins fly half a second after the badge effect starts, with five coins from
		// screenPositionForTeachCoinReward.
		yield return new WaitForSeconds(0.5f);
		
		//金币飞出特效
		ParticlesMngr.instance.PlayFlyCoinAnim(screenPositionForTeachCoinReward,
			CoinManager.Current.coinIcon,
			5,
			CurveManager.instance.coinFly);

	}

	private IEnumerator _extraWordIconStartShake()
	{
		yield return new WaitForSeconds(1f);
		if (extraWordIcon != null)
		{
			StartCoroutine(GameEffect.Instance.PlayEffectExtraWordShake());
		}

		// The IsInvoking check keeps repeated collections from stacking checks. While the reward
		// stays full, the cycle repeats every 4.5 seconds: a shake one second in, then a new check
		// 3.5 seconds later.
		if (!IsInvoking("CheckExtraWordFull"))
		{
			Invoke("CheckExtraWordFull", 3.5f);
		}
	}

	private void OnCollectExtraWord()
	{
		StartCoroutine(_extraWordIconStartShake());
	}

	private void CheckExtraWordFull()
	{
		// Restarts the shake cycle only while ExtraWordMgr reports the reward as full, so the loop
		// stops once it is claimed.
		if (Singleton<ExtraWordMgr>.Instance.CheckWordRewardFull())
		{
			StartCoroutine(_extraWordIconStartShake());
		}
	}
	
	//进入游戏关卡时候的自由掉落动作执行完成
	private void _processOnDropDownOver()
	{
		//根据不同的关卡、操作设置显示
		if (Singleton<LevelDataMgr>.Instance.CurrentLevelID == GameConst.LevelID_FirstLevel && Singleton<LevelDataMgr>.Instance.IsTopLevel())
		{
			//首次进入游戏
		}
		else if (Singleton<LevelDataMgr>.Instance.CurrentLevelID == GameConst.LevelID_Teach_ForceClue && Singleton<LevelDataMgr>.Instance.IsTopLevel())
		{
			//第二关教学
			StartCoroutine(_showClueTip(true));
		}
		else
		{
			// On every level except the first, the drop-in finishing shows the clue tip, which
			// also calls UseClue on LevelDataMgr.
			StartCoroutine(_showClueTip(true));
		}
	}
	#endregion

	#region notification handling

	/// <summary>
	/// Names listed here without a case in handleNotification fall to default and are ignored.
	/// msg_goldcoin_count_changed and msg_reward_ads_close are handled this way.
	/// </summary>
	public IList<string> ListNotificationInterests()
	{
		IList<string> notificationInterests = new List<string>();
		notificationInterests.Add("msg_level_on_load");
		notificationInterests.Add("msg_levelstart_ani_over");
		notificationInterests.Add("msg_levelinitdropover");
		notificationInterests.Add("msg_normal_level_win");//普通关卡胜利过关
		notificationInterests.Add("msg_on_answer_correct");
		notificationInterests.Add("msg_game_got_stuck");
		notificationInterests.Add("first_game_popup_close");
		notificationInterests.Add("ReverseNotifyClose");
		notificationInterests.Add("msg_interstitial_ads_close");
		notificationInterests.Add("msg_reward_ads_close");
		notificationInterests.Add("msg_goldcoin_count_changed");
		notificationInterests.Add("msg_clue_count_changed");
		notificationInterests.Add("msg_shuffle_count_changed");
		notificationInterests.Add("msg_color_theme_changed");
		//引导额外单词家弹出信息框
		notificationInterests.Add("msg_teach_force_slide_over");
		notificationInterests.Add("msg_teach_first_extra_word");
		//引导强制显示clue
		notificationInterests.Add("msg_teach_force_use_clue");
		notificationInterests.Add("msg_teach_hint_and_shuffle");
		notificationInterests.Add("msg_teach_level_grid_reward");
		//CharBtn drag飞并收集
		notificationInterests.Add("msg_on_collect_extra_word");
		notificationInterests.Add("msg_on_get_extra_word_reward");
		return notificationInterests;
	}

	public void handleNotification(Notification notification)
	{
		switch (notification.Name)
		{
			case "msg_level_on_load":
				// The layout is set first, then the title, then the counts, so the buttons made
				// visible by the layout show current numbers.
				InitOnLevelLoadOver();
				UpdateTitleInfo();
				UpdateButtonState();
				break;
			case "msg_levelstart_ani_over":
				// The no-ads tutorial shows at most once, and only after an interstitial has
				// closed; that close sets IsTriggerAds below.
				if (Singleton<EventDataMgr>.Instance.IsTriggerAds && !Singleton<EventDataMgr>.Instance.IsTeachTriggerNoAds)
				{
					OnTriggerTeachNoAds();
					//只有第一次是激活去广告 仅教学
					Singleton<EventDataMgr>.Instance.IsTeachTriggerNoAds = true;
				}
				break;
			case "msg_normal_level_win":
				break;
			case "msg_on_answer_correct":
				// A correct answer restarts the 20-second idle countdown used by Update.
				_timeSinceLastCorrectAnswer = 0;
				break;
			case "msg_levelinitdropover":
				_processOnDropDownOver();
				break;
			case "msg_game_got_stuck":
				//计算 玩家方块被卡主
				Singleton<GTADataMgr>.Instance.GameStuckCount++;
				OnTriggerOnNoSolution();
				break;
			case "first_game_popup_close":
				break;
			case "ReverseNotifyClose":
				break;
			
			case "msg_interstitial_ads_close":
				//这里处理激活去广告教学
				Singleton<EventDataMgr>.Instance.IsTriggerAds = true;
				break;
			case "msg_clue_count_changed":
				UpdateButtonState();
				break;
			case "msg_shuffle_count_changed":
				UpdateButtonState();
				break;
			case "msg_color_theme_changed":
				_updateColorTheme();
				break;
			case "msg_teach_force_slide_over":
				StartCoroutine(OnTriggerWelcomeAndEnjoy());
				break;
			case "msg_teach_first_extra_word":
				// The body is expected to hold the extra word that triggered the tutorial.
				var strExtraWord = notification.Body.ToString();
				StartCoroutine(OnTriggerTeachFirstExtraWord(strExtraWord));
				break;
			case "msg_teach_force_use_clue":
				//触发新手引导 强制显示clue
				OnTriggerTeachForceUseClue();
				// The flag is set after the tutorial opens. InitOnLevelLoadOver reads it to decide
				// how the force-clue level looks on later loads.
				Singleton<EventDataMgr>.Instance.IsTeachTriggeredForceClue = true;
				break;
			case "msg_teach_hint_and_shuffle":
				OnTriggerTeachHintAndShuffle();
				Singleton<EventDataMgr>.Instance.IsTeachTriggeredHintAndShuffle = true;
				break;
			case "msg_teach_level_grid_reward":
				OnTriggerTeachLevelGridReward();
				Singleton<EventDataMgr>.Instance.IsTeachTriggeredLevelGridReward = true;
				break;
			case "msg_on_collect_extra_word":
				OnCollectExtraWord();
				break;
			case "msg_on_get_extra_word_reward":
				// A reward message runs the same full check as the timed one. If the reward is
				// full, this starts another shake cycle.
				CheckExtraWordFull();
				break;
			
			default:
				break;
		}
	}
	#endregion
}
