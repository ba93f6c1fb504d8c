/*
 * Tracks runs of consecutive correct answers within a level and turns them into combo feedback.
 * Notifications drive it: a level load resets the run and enables combos on every level except the
 * first, each correct answer extends the run, and a not-a-word answer or a normal level win ends
 * it. From the second correct answer in a row, each further one updates the combo counters in
 * GTADataMgr and plays an encourage animation plus a combo sound chosen by run length. The static
 * instance is set in Awake and cleared in OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG;
using DG.Tweening;
using SelbeRix;
using SelbeRix.Notification;
using SelbeRix.Utils;

public class GameCombo : MonoBehaviour, INotificationObserver
{
    private static GameCombo s_instance = null;

    public static GameCombo Instance
    {
        get
        {
            return s_instance;
        }
    }

    // ui control 
    public GameController gameController;
    //------------------
    bool _isComboTriggered = false;
    // comboNum
    int _continuousRightAnswerCount = 0;
    /// <summary>
    /// True once two correct answers in a row have been counted, which is the point where showCombo
    /// starts firing.
    /// </summary>
    public bool IsShowingCombo
    {
        get
        {
            return _continuousRightAnswerCount >= 2;
        }
    }
    // encourage effect game object
    public GameObject[] encourageEffectArray;
    public GameObject fullScreenEffect;
    /// <summary>
    /// Starts false, so correct answers are ignored until a level-load notification enables combos.
    /// </summary>
    bool _isComboEnabledInThisLevel = false;

    void Awake()
    {
        s_instance = this;
    }

    // Use this for initialization
    void Start()
    {
        NotificationMgr.Instance.RegisterObserver(this);

        InitData();
    }

    void OnDestroy()
    {
        s_instance = null;
        NotificationMgr.Instance.RemoveObserver(this);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void InitData()
    {
        _hideFullScreenCombo();
    }

    void _processOnLoadLevel()
    {
        OnBreakCombo();

        //in level one , cancel combo effect
        if (Singleton<LevelDataMgr>.Instance.CurrentLevelID == GameConst.LevelID_FirstLevel)
        {
            _isComboEnabledInThisLevel = false;
        }
        else
        {
            _isComboEnabledInThisLevel = true;
        }
    }

    /// <summary>
    /// The first correct answer only arms the run (count 1, no effect); each later one adds to the
    /// count, the total combo tally and the best length, then plays the effect. Example: three
    /// correct in a row give count 3, GetComboLength 2, tip slot 1 and the second combo sound.
    /// </summary>
    void OnCorrectAnswer()
    {
        if (!_isComboEnabledInThisLevel)
        {
            return;
        }
        if (_isComboTriggered)
        {            
            _continuousRightAnswerCount++;

            GTADataMgr.Instance.ComboCount++;
            if (GTADataMgr.Instance.ComboMaxLength < this.GetComboLength())
            {
                GTADataMgr.Instance.ComboMaxLength = this.GetComboLength();
            }


            showCombo();
        }
        else
        {
            _continuousRightAnswerCount = 1;     // note : this 1 means not combo, not the mush length.
            _isComboTriggered = true;
        }
    }

    void OnBreakCombo()
    {
        _continuousRightAnswerCount = 0;
        _isComboTriggered = false;
    }

    /// <summary>
    /// Grows the full-screen effect to 1.5 times its size over 1.5 seconds, then restores its scale
    /// before hiding it so the next showing starts at normal size.
    /// </summary>
    private void _hideFullScreenComboWithAni()
    {
        fullScreenEffect.transform.DOScale(1.5f * Vector3.one, 1.5f).OnComplete(()=> 
        {
            fullScreenEffect.transform.localScale = Vector3.one;

            _hideFullScreenCombo();
        });
    }

    private void _hideFullScreenCombo()
    {
        fullScreenEffect.SetActive(false);
    }
    // ===========
    // begin SHOW COMBO 
    // =============
    void showCombo()
    {
        // small tip
        showComboEncourageTip();

        //sound
        Audios index = Audios.combo1;
        // Steps through the Audios enum from combo1, one entry per extra answer, and stays at
        // combo4. This relies on the enum order from combo1 to combo4.
        index = index + _continuousRightAnswerCount - 2;
        index = index > Audios.combo4 ? Audios.combo4 : index;
        AudioUtils.PlaySound(index.ToString());
    }

    void showComboEncourageTip()
    {
        // Maps run length to an effect slot clamped to 0..3: count 2 gives slot 0 and count 5 or
        // more gives slot 3, so encourageEffectArray needs at least four entries.
        int index = _continuousRightAnswerCount - 2;
        if (index < 0)
        {
            index = 0;
        }
        if (index > 3)
        {
            index = 3;
        }
        
        StartCoroutine(showComboEncourageTipByGo(encourageEffectArray[index]));
    }

    /// <summary>
    /// Shows the effect, plays its animation and hides it again after two seconds; without an
    /// Animator the object is left active and an error is logged.
    /// </summary>
    IEnumerator showComboEncourageTipByGo(GameObject p_go)
    {
        p_go.gameObject.SetActive(true);

        Animator animator = p_go.GetComponentInChildren<Animator>();
        if (animator != null)
        {
            animator.Play("Ani_great");
            yield return new WaitForSeconds(2f);
            p_go.gameObject.SetActive(false);
        }
        else
        {
            Debugger.LogDError("Animator is null");
        }
    }
    // ===========
    // END show combo
    // =============

    public int GetComboLength()
    {
        // Counts the answers after the one that armed the run, so count 4 gives length 3; zero
        // while no run is armed.
        if (_isComboTriggered)
        {
            return _continuousRightAnswerCount - 1;
        }
        return 0;
    }
    #region 通知回调
    public IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add("msg_level_on_load");
        list.Add("msg_on_answer_correct");
        list.Add("msg_on_answer_incorrect");
        list.Add("msg_normal_level_win");
        return list;
    }

    public void handleNotification(Notification notification)
    {
        switch (notification.Name)
        {
            case "msg_level_on_load":
                _processOnLoadLevel();
                break;
            case "msg_on_answer_correct":
                OnCorrectAnswer();
                break;
            // Only a not-a-word result ends the run; other incorrect results leave the count
            // untouched.
            case "msg_on_answer_incorrect":
                AnswerResult ar = (AnswerResult)notification.Body;
                if (ar == AnswerResult.NotAWord)
                {
                    OnBreakCombo();
                }
                break;
            case "msg_normal_level_win":
                OnBreakCombo();
                break;
            default:
                break;
        }
    }
    #endregion
}
