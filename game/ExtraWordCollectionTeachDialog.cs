/*
 * Shows a localized tip with the extra word filled in. On close it removes both itself and the
 * dialog held in ExtraWordDialog. StrExtraWord should be set before Start or the enter pass for
 * the word to appear in the text.
 */
using SelbeRix.UI;
using UnityEngine;
using UnityEngine.UI;

public class ExtraWordCollectionTeachDialog : BaseView
{

    public Image imageBg;
    public Text textContent;

    private BaseView _extraWordDialog;
    private string _strExtraWord;
    public BaseView ExtraWordDialog
    {
        get
        {
            return _extraWordDialog;
        }
        set
        {
            _extraWordDialog = value;
        }
    }

    public string StrExtraWord
    {
        set
        {
            _strExtraWord = value;
        }
    }

    // Use this for initialization
    void Start()
    {
        ButtonMsgMark.RegisterButtonEvent4View(this);
        initData();
        updateByTranmitVO();
   }

    void initData()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void updateByTranmitVO()
    {
        string strShow = DictLocalizationMgr.GetText("teach_extra_word_tip");
        // The stored word replaces the {0} placeholder of the localized text.
        strShow = string.Format(strShow, _strExtraWord);
        textContent.text = strShow;
    }

    public void On_ButtonOk_Click(GameObject go)
    {
        RunAnimationOnExit();
    }

    public void On_Close_Click(GameObject go)
    {
        RunAnimationOnExit();
    }

    override public void RunAnimationOnEnter()
    {
        base.RunAnimationOnEnter();
        // Calls OnEnterAnimationOver at once, so the text refreshes without waiting for an
        // animation.
        OnEnterAnimationOver();
    }

    override public void RunAnimationOnExit()
    {
        base.RunAnimationOnExit();
        DialogAnim anim = GetComponent<DialogAnim>();
        anim.Exit();
    }

    override public void OnEnterAnimationOver()
    {
        base.OnEnterAnimationOver();

        updateByTranmitVO();
    }

    override public void OnExitAnimationOver()
    {
        base.OnExitAnimationOver();

        GameViewMgr.Instance.RemoveDialog(this);
        // The linked dialog is removed together with this one, so closing the tip closes it too.
        GameViewMgr.Instance.RemoveDialog(_extraWordDialog);
    }

    
}
