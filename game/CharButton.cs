/*
 * Represents one pooled grid cell that shows a character and tracks its interaction state. Pool
 * hooks call Init on first use and Reset on reuse, and both restore visuals, the trigger area and
 * theme colors read from LevelDataMgr and GameSprites. Press, cancel and hint calls move State
 * between Free, Unpressed, Pressed and Hinted, switching the cover, bottom and hint images and the
 * text colors taken from GameTween. Elimination and shuffle run DOTween animations on the
 * transform. Elimination ends by returning the button to the pool, and CanReuse reports false
 * while either animation's state is set.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using SelbeRix.Common;
using SelbeRix.Utils;


/// <summary>
/// 字符按钮
/// </summary>
public class CharButton : MonoRecyclableObject
{
	[SerializeField]
	private Text textChar;
	public GameObject content;
	public Image bottomImage;
	public Image hintImage;
	public Image coverImage;
	public Image rewardImage;
	public Transform effectLayer;
	public P_BasicEventTrigger triggerArea;

	/// <summary>
	/// A character button is initially in free state. When it is pressed, it becomes pressed.
	/// Same for hinted.
	/// </summary>
	public enum State
	{
		Free,
		Unpressed,
		Pressed,
		Hinted,
		WrongAnswerTween,
		EliminateTween
	}
	
	private RectTransform _rectTransform;
	private State _state = State.Free;
	private bool hinted = false;
	private int _buttonID =0;
	private bool _withReward = false;
	/// <summary>
	/// Default cover scale; Reset and onNewAddEffecttivePress put the cover back to it before it
	/// grows to full size.
	/// </summary>
	private Vector3 _coverScaleOriginal = 0.86f * Vector3.one;
	[SerializeField]
	public Vec2 real_coordinate;//格子的真实坐标

	/// <summary>
	/// Only EliminateTween blocks reuse; both OnEliminateTween and OnShuffleDisappearTween set it.
	/// </summary>
	public bool CanReuse
	{
		get
		{
			if (this.state == State.EliminateTween)
			{
				return false;
			}
			else
			{
				return true;
			}
		}
	}
	public RectTransform rectTransform
	{
		get
		{
			// Cached on first access.
			if (!_rectTransform)
				_rectTransform = GetComponent<RectTransform>();
			return _rectTransform;
		}
	}

	/// <summary>
	/// 获取字符按钮的状态
	/// </summary>
	public State state
	{
		get
		{
			return _state;
		}
	}

	public int ButtonID
	{
		get
		{
			return _buttonID;
		}
		set
		{
			_buttonID = value;
		}
	}

	/// <summary>
	/// The character shown on the button.
	/// </summary>
	public string character
	{
		set
		{
			textChar.text = value;
		}
		get
		{
			return textChar.text;
		}
	}

	public bool WithReward
	{
		get
		{
			return _withReward;
		}
	}

	/// <summary>
	/// Set the tween to be completed.
	/// </summary>
	public void SetTweenComplete()
	{
		// DOKill(false) stops every tween on the transform without jumping to its end values, so
		// callers set the final scale and position themselves.
		base.transform.DOKill(false);
	}

	public override void IRecycledInit(object arg = null)
	{
		Init();
	}
	public void Init()
	{
		Reset();
		SetUnrecyclable();
		SetExposed();
		SetReward(false);
		ButtonID = 0;
		// Runs after Reset has already applied the current _coverScaleOriginal to the cover, so
		// the captured scale equals that value; the second Reset then applies it again.
		_coverScaleOriginal = coverImage.transform.localScale;

		Reset();
	}

	/// <summary>
	/// Reuse skips SetReward and ButtonID, so those values carry over from the previous use unless
	/// set again.
	/// </summary>
	public override void IRecycledReset(object arg = null)
	{
		SetUnrecyclable();
		SetExposed();
		Reset();
	}
	
	public void SetInnerScale(Vector2 p_vec2Scale)
	{
		content.transform.localScale = p_vec2Scale;
	}

	public float GetInnerScale()
	{
		return content.transform.localScale.x;
	}
	
	/// <summary>
	/// Reset the character button.
	/// </summary>
	public void Reset()
	{
		// Returns to Free but leaves the hinted flag as it is, so a later OnCancelPress can still
		// return to Hinted.
		_state = State.Free;

		SetTweenComplete();
		base.gameObject.SetActive(true);
		base.gameObject.transform.localScale = Vector3.one;
		base.transform.rotation = Quaternion.Euler(Vector3.zero);
		content.SetActive(true);
		bottomImage.gameObject.SetActive(true);
		hintImage.gameObject.SetActive(false);
		coverImage.gameObject.SetActive(false);
		SetTriggerEnable(true);
		textChar.color = MonoSingleton<GameTween>.Instance.CharacterButtonUnpressedColor;
		// The cover color and hint sprite are read again from the current level's color theme on
		// every reset.
		ColorThemeType color_theme = Singleton<LevelDataMgr>.Instance.CurrentColorTheme;
		coverImage.color = GameSprites.Instance.GetColorThemeColor(color_theme);
		coverImage.transform.localScale = _coverScaleOriginal;

		hintImage.overrideSprite = GameSprites.Instance.GetCharButtonHint(color_theme);
	}
	
	public void SetTriggerEnable(bool enabled = true)
	{
		triggerArea.gameObject.SetActive(enabled);
	}
	
	/// <summary>
	/// 把字符按钮设置为不活跃的，以备回收
	/// </summary>
	public void SetDisableAndRecycable()
	{
		SetRecyclable();
		base.gameObject.SetActive(false);
	}

	public void CharacterButtonEnable()
	{
		base.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// 设置是否为奖励按钮
	/// </summary>
	/// <param name="withReward">是否为奖励按报</param>
	public void SetReward(bool withReward, bool isShowNow = true)
	{
		_withReward = withReward;
		rewardImage.gameObject.SetActive(withReward);
		if (isShowNow)
		{
			rewardImage.color = Color.white;
		}
		else
		{
			// Hidden rewards start transparent so ShowRewardEffect can fade them in over 0.5s; the
			// image is active either way when withReward is true.
			rewardImage.color = new Color(1,1,1,0);
		}
	}
	
	public void ShowRewardEffect()
	{
		rewardImage.DOFade(1, 0.5f);
	}
	
	/// <summary>
	/// 当角色按钮按下时做出的调整
	/// </summary>
	public void OnEffectivePress()
	{
		// Guarded so repeated pointer passes over a pressed button don't re-sort it;
		// SetAsLastSibling draws it above its neighbours.
		if (_state != State.Pressed)
		{
			_state = State.Pressed;

			rectTransform.SetAsLastSibling();
			coverImage.gameObject.SetActive(true);
			textChar.color = MonoSingleton<GameTween>.Instance.CharacterButtonPressedColor;
		}
	}

	public void onNewAddEffecttivePress()
	{
		// Snaps the cover back to its stored scale and grows it to full size over 0.2s; no tween
		// runs if the stored scale is already one.
		coverImage.transform.localScale = _coverScaleOriginal;
		if (!coverImage.transform.localScale.Equals(Vector3.one))
		{
			coverImage.transform.DOScale(Vector3.one, 0.2f);
		}
	}

	/// <summary>
	/// 当角色按钮取消按时的调整
	/// </summary>
	public void OnCancelPress()
	{
		// Only a Pressed button responds. It returns to Hinted if OnHinted was called since the
		// last OnCancelHinted, otherwise to Unpressed, and the text color follows.
		if (_state == State.Pressed)
		{
			_state = hinted ? State.Hinted : State.Unpressed;
			
			coverImage.gameObject.SetActive(false);
			if (_state == State.Unpressed)
			{
				textChar.color = MonoSingleton<GameTween>.Instance.CharacterButtonUnpressedColor;
			}
			if (_state == State.Hinted)
			{
				textChar.color = MonoSingleton<GameTween>.Instance.CharacterButtonHintColor;
			}
		}
	}

	/// <summary>
	/// 当角色按钮在提示模式时的调整
	/// </summary>
	public void OnHinted()
	{
		// The flag outlives presses so OnCancelPress can return here.
		hinted = true;

		_state = State.Hinted;
		bottomImage.gameObject.SetActive(false);
		hintImage.gameObject.SetActive(true);
		textChar.color = MonoSingleton<GameTween>.Instance.CharacterButtonHintColor;
	}
	
	/// <summary>
	/// 当角色按钮取消提示时的调整
	/// </summary>
	public void OnCancelHinted(bool recover_char_color)
	{
		hinted = false;

		bottomImage.gameObject.SetActive(true);
		hintImage.gameObject.SetActive(false);

		// State becomes Free whatever it was before, Pressed included; the cover image is left as
		// it is.
		_state = State.Free;

		if (recover_char_color)
		{
			textChar.color = MonoSingleton<GameTween>.Instance.CharacterButtonUnpressedColor;
		}
	}

	/// <summary>
	/// 字符的下落动画
	/// 用在落地消除之后
	/// </summary>
	public void OnMoveTween(Vector3 target_pos, float delay = 0.0f)
	{
		// Moves in world space over GameTween's fall time, after the optional delay.
		transform.DOMove(target_pos, MonoSingleton<GameTween>.Instance.character_button_fall_time).SetDelay(delay);
	}
	
	/// <summary>
	/// 字符的消除动画
	/// </summary>
	public void OnEliminateTween()
	{
		_state = State.EliminateTween;
		// Disabling the trigger area stops further pointer input during the shrink.
		triggerArea.gameObject.SetActive(false);
		transform.DOScale(Vector3.zero, 0.4f).OnComplete(OnEliminateTweenFinish);;
	}

	private void OnEliminateTweenFinish()
	{
		// After the 0.4s shrink the button resets to Free, is marked recyclable and is
		// deactivated, which returns it to the pool.
		SetTweenComplete();
		_state = State.Free;
		this.SetDisableAndRecycable();
	}
	

	public void OnShuffleDisappearTween()
	{
		// Shares EliminateTween with elimination so CanReuse is false, but adds no completion
		// callback, so the state stays there until a Reset or Init.
		_state = State.EliminateTween;
		triggerArea.gameObject.SetActive(false);
		transform.DORotate(new Vector3(0f, 0f, 180), 0.4f);
		transform.DOScale(Vector3.zero, 0.4f);
	}
    
	public void OnShuffleAppearTween()
	{
		// Starts at zero scale, rotated -180 degrees around z, and tweens both back over 0.4s; the
		// state and trigger area are left unchanged.
		transform.localScale = Vector3.zero;
		transform.Rotate(new Vector3(0f, 0f, -180));
		transform.DORotate(new Vector3(0f, 0f, 0), 0.4f);
		transform.DOScale(Vector3.one, 0.4f);
	}
	
	private IEnumerator Rotate(float dur)
	{
		float t = Time.time;
		// Spins at 1800 degrees per second until dur elapses, so a dur of 0.2 gives about one full
		// turn, then snaps the rotation back to zero.
		while ((Time.time - t) < dur)
		{
			transform.Rotate(Vector3.forward, 1800f * Time.deltaTime);
			yield return null;
		}

		transform.rotation = Quaternion.Euler(Vector3.zero);
	}

	public void TweenOnInit(Vector3 frompos, Vector3 targetpos, float delay, bool audio)
	{
		// Kills running tweens before jumping to frompos so an unfinished move can't drag the
		// button elsewhere.
		SetTweenComplete();
		transform.position = frompos;

		if (audio)
		{
			// With audio set, a sound plays when the move completes, not when it starts.
			transform.DOMove(targetpos, MonoSingleton<GameTween>.Instance.character_button_init_dur)
				.SetEase(MonoSingleton<GameTween>.Instance.character_button_init_curve)
				.OnComplete(AudioOnCharButtonInit);
		}
		else
		{
			transform.DOMove(targetpos, MonoSingleton<GameTween>.Instance.character_button_init_dur)
				.SetEase(MonoSingleton<GameTween>.Instance.character_button_init_curve);
		}
	}

	private void AudioOnCharButtonInit()
	{
		AudioUtils.PlaySound(Audios.huaci_10.ToString());
	}

	public void SetTriggerPosition(Vector3 position, bool local)
	{
	}
}
