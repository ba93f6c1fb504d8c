/*
 * Shows a simple dialog whose title and body come from the "title" and "content" entries of its
 * TransmitData hashtable, empty when absent. Both buttons close it, and once the exit animation
 * ends it invokes the caller's callback with null and removes itself from GameViewMgr.
 */
using SelbeRix;
using SelbeRix.UI;
using UnityEngine;
using UnityEngine.UI;

public class TitleAndContentDialog : BaseView
{
    public Image imageBg;
    public Text textTitle;
    public Text textContent;
    
	// Use this for initialization
	void Start ()
    {
        ButtonMsgMark.RegisterButtonEvent4View(this);

        initData();

        updateByTranmitVO();
    }

    private void initData()
    {
    }

    // Update is called once per frame
    void Update ()
    {
		
	}

    //转换数据信息 文本＋图片
    private void updateByTranmitVO()
    {
        // Needs a non-null hashTable, so the dialog must be opened with one.
        if (TranmitData.hashTable.ContainsKey("content"))
        {
            textContent.text = TranmitData.hashTable["content"].ToString();
        }
        else
        {
            textContent.text = string.Empty;
        }

        if (TranmitData.hashTable.ContainsKey("title"))
        {
            textTitle.text = TranmitData.hashTable["title"].ToString();
        }
        else
        {
            textTitle.text = string.Empty;
        }
    }

    public void On_ButtonOk_Click(GameObject go)
    {
        RunAnimationOnExit();
    }

    public void On_Close_Click(GameObject go)
    {
        RunAnimationOnExit();
    }

    //根动画
    public override void RunAnimationOnEnter()
    {
        // Entry completes at once, so the texts are filled during PopupDialogByDef, before Start
        // fills them again.
        base.RunAnimationOnEnter();
        OnEnterAnimationOver();

    }

    public override void RunAnimationOnExit()
    {
        base.RunAnimationOnExit();

        DialogAnim thisanim = GetComponent<DialogAnim>();
        thisanim.Exit();
    }


    public override void OnEnterAnimationOver()
    {
        base.OnEnterAnimationOver();

        updateByTranmitVO();
    }
    public override void OnExitAnimationOver()
    {
        base.OnExitAnimationOver();

        if (TranmitData.callBack != null)
        {
            TranmitData.callBack.Invoke(null);
        }

        GameViewMgr.Instance.RemoveDialog(this);
    }
}
