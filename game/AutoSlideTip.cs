/*
 * Plays a hand animation that traces a hint word across the grid, as a tip on early levels.
 * Notifications drive it: level loads switch it on or off, answers reset or advance an idle timer
 * and a wrong-answer counter, and a dialog cancels it. Update adds up idle time and, once past
 * GameConst.AutoTip_WaitTime, starts the SimulatePlay coroutine. That coroutine fades the hand in,
 * feeds each path cell to the GameController as a pointer enter, then fades out and ends the
 * selection. A cancel blocks further tips until _enterNewCircle runs.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using SelbeRix.Common;
using SelbeRix.Utils;
using UnityEngine;
using UnityEngine.UI;
using Debugger = SelbeRix.Utils.Debugger;

/**
	自动划词
	- 当划词10s内没有划词时,显示划词提示
	- 连续5次回答错误时,触发显示划词提示
 */
public class AutoSlideTip : MonoBehaviour, INotificationObserver
{
	public GameController gameController;
	public RectTransform handTransform;
	public HintController hintController;
	const float PLAY_SPEED = 0.6f;

	public bool AutoSlideEnabled
	{
		get { return _autoSlideEnabled;}
		set { _autoSlideEnabled = value; }
	}

	public bool _autoSlideEnabled = false;

	public bool AutoSlidePlaying
	{
		// A non-null coroutine handle means a play is running; SimulatePlay clears it at its end
		// and StopSimulatePlay clears it on cancel.
		get { return _simulatePlayCoroutine != null; }
	}

	Coroutine _simulatePlayCoroutine;
	Graphic _handGraphics;
	float _waitTime = 0;

	bool _isAllowShowTip = true;// 用户点击取消划词后,本轮不再显示划词

	void Start ()
	{
		NotificationMgr.Instance.RegisterObserver(this);
		Init();
	}

	void OnDestroy()
	{
		NotificationMgr.Instance.RemoveObserver(this);
	}

	public void Init()
	{
		// The hand stays hidden until a play shows it; the cached Graphic is what SimulatePlay
		// fades.
		handTransform.gameObject.SetActive(false);
		_handGraphics = handTransform.GetComponent<Graphic>();

		if (_simulatePlayCoroutine != null)
		{
			StopCoroutine(_simulatePlayCoroutine);
		}
	}

	void Update ()
	{
		if (!_autoSlideEnabled)
		{
			return;
		}
		if (AutoSlidePlaying)
		{
			return;
		}
		if (!_isAllowShowTip)
		{
			return;
		}
		// The timer is not reset when a play starts, so after a play ends the tip starts again on
		// the next frame until an answer, a new round or a cancel changes the state.
		_waitTime += Time.deltaTime;
		if (_waitTime > GameConst.AutoTip_WaitTime)
		{
			tryStartSlideWord();
		}
	}

	int _inCorrectTimes;
	/// <summary>
	/// Starts a new round: clears idle time and the wrong-answer count and lifts any cancel block.
	/// </summary>
	void _enterNewCircle()
	{
		Debugger.LogD("_enterNewCircle");
		_waitTime = 0;
		_isAllowShowTip = true;

		_inCorrectTimes = 0;
	}

	void _processOnCorrectAnswer()
	{
		// Correct answers reset the round only while the tip is enabled.
		if (AutoSlideEnabled)
		{
			_enterNewCircle();
		}
	}
	void _processOnInCorrectAnswer()
	{
		// Each wrong answer restarts the idle timer.
		_waitTime = 0;
		// 连续5次回答错误
		_inCorrectTimes ++;
		// On reaching GameConst.AutoTip_InCorrectAnswerCount the timer is set to exactly the wait
		// threshold. The next Update adds deltaTime, passes the strict > check and starts the tip
		// at once, even after a cancel, because the block is lifted here.
		if (_inCorrectTimes >= GameConst.AutoTip_InCorrectAnswerCount)
		{
			_inCorrectTimes = 0;
			_isAllowShowTip = true;
			// 触发划词提示
			_waitTime += GameConst.AutoTip_WaitTime;
		}
	}
	/// <summary>
	/// The first level never shows the tip. Levels up to GameConst.AutoTip_MaxLevelID enable it and
	/// start a fresh round, and later levels disable it.
	/// </summary>
	void _processOnLevelLoad()
	{
		//1级不开启
		if (Singleton<LevelDataMgr>.Instance.CurrentLevelID == GameConst.LevelID_FirstLevel)
		{
			AutoSlideEnabled = false;
		}
		else if(Singleton<LevelDataMgr>.Instance.CurrentLevelID <= GameConst.AutoTip_MaxLevelID){
			//5级内的开启
			AutoSlideEnabled = true;
			_enterNewCircle();
		}
		else
		{
			//5级之后的关闭
			AutoSlideEnabled = false;
		}
	}

	void tryStartSlideWord()
	{
		// Never starts while the player is pressing or while a play is already running.
		if (gameController.IsPress || AutoSlidePlaying)
		{
			return;
		}

		Vec2Path path = hintController.HintWordPath;

		_simulatePlayCoroutine = StartCoroutine(SimulatePlay(path));
	}

	IEnumerator SimulatePlay(Vec2Path path)
	{
		Debugger.LogD("SimulatePlay...");

		float total_tween_time = PLAY_SPEED;

		if(handTransform!= null){
			// Kills leftover tweens on the hand so an earlier fade or move cannot fight the new
			// one.
			handTransform.DOKill();
		}
		
		handTransform.position = gameController.basicGrid.GetCell3DPositon(path.from, false);
		handTransform.gameObject.SetActive(true);
		// Starts fully transparent so the 0.4s fade to white reads as a fade-in; the 0.5s wait
		// lets the fade finish before the hand moves.
		handTransform.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
		_handGraphics.DOColor(Color.white, 0.4f);

		yield return new WaitForSeconds(0.5f);

		handTransform.DOMove(gameController.basicGrid.GetCell3DPositon(path.to, false), total_tween_time).SetEase(Ease.Linear);

		// Visits Distance()+1 cells, the start cell included, waiting total_tween_time/Distance()
		// after each. For a distance of 3 that is four cells 0.2s apart, so the last cell is
		// entered at 0.6s, just as the hand's linear move ends.
		for (int i = 0; i <= path.Distance(); i++)
		{
			CharButton button = gameController.GetCharacterButton(path.GetMidVecByIndex(i));

			gameController.AutoOnCharacterButtonPointerEnter(button);

			yield return new WaitForSeconds(total_tween_time / path.Distance());
		}

		yield return new WaitForSeconds(1);

		// After a 1s hold the hand fades out; it stays active but transparent.
		_handGraphics.DOColor(new Color(1, 1, 1, 0), 0.3f);

		yield return new WaitForSeconds(0.3f);

		// Clears the simulated selection on the controller before the handle is dropped, which
		// lets Update start a play again.
		gameController.ResetPressedButtons();
		gameController.OnFinishSelectEnd();

		_simulatePlayCoroutine = null;
		yield return true;
	}

	/// <summary>
	/// Cancels a tip and blocks new ones until _enterNewCircle runs; the controller selection is
	/// cleared even when no play was running.
	/// </summary>
	public void StopSimulatePlay()
	{
		// 取消后划词将不再弹出，直到进入新一轮
		_isAllowShowTip = false;

		handTransform.gameObject.SetActive(false);
		if (_simulatePlayCoroutine != null)
		{
			StopCoroutine(_simulatePlayCoroutine);
			_simulatePlayCoroutine = null;
		}
		gameController.ResetPressedButtons();
		gameController.OnFinishSelectEnd();
	}

	#region P_INotificationInterest

	/// <summary>
	/// These are the names handleNotification switches on; any other name falls to its default
	/// case.
	/// </summary>
	public IList<string> ListNotificationInterests()
	{
		IList<string> list = new List<string>();
		list.Add("msg_on_answer_correct");
		list.Add("msg_on_answer_incorrect");
		list.Add("msg_level_on_load");
		list.Add("msg_pop_dialog");
		return list;
	}

	public void handleNotification(Notification notification)
	{
		switch (notification.Name)
		{
			case "msg_on_answer_correct":
				_processOnCorrectAnswer();
				break;

			case "msg_on_answer_incorrect":
				_processOnInCorrectAnswer();
				break;

			case "msg_level_on_load":
				_processOnLevelLoad();
				break;
			
			case "msg_pop_dialog":
				_isAllowShowTip = false;
				StopSimulatePlay();
				break;
			default:
				break;
		}
	}

	#endregion
}
