/*
 * Lifts a list of buttons onto btnParentLayer while the hint and shuffle tip is shown. On exit it
 * puts them back under the first button's original parent. When the exit animation ends, it
 * invokes TranmitData.callBack with null and removes the dialog.
 */
using System.Collections.Generic;
using SelbeRix.UI;
using UnityEngine;
using UnityEngine.UI;

public class HintAndShuffleTeachDialog : BaseView
{

    public Image imageBg;
    public Transform btnParentLayer;
    public Button btnOk;

    private List<Button> _btnList;
    private Transform _btnParentOriginal;
    private bool _isExiting;

    // Use this for initialization
    void Start()
    {
        // Assigning with "=" replaces any earlier click handler on the OK button.
        EventTriggerListener.Get(btnOk.gameObject).onClick = On_ButtonOk_Click;
   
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
        
    }


    public void ReorderCharButton(List<Button> buttonList)
    {

        _btnList = buttonList;
        // The list must not be empty; the first button's parent is where every button is returned.
        _btnParentOriginal = _btnList[0].transform.parent;

        // The move is delayed 0.5 seconds, and skipped once the dialog is closing; the world
        // positions are kept so the buttons do not jump on screen.
        GameUtils.WaitForSecondsDo(0.5f, () =>
        {
            if (_isExiting)
                return;
            foreach (Button btn in _btnList)
            {
                btn.transform.SetParent(btnParentLayer, true);
            }
        });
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
    }

    override public void RunAnimationOnExit()
    {
        base.RunAnimationOnExit();
        // Set before the buttons are restored, so a delayed move that fires later does nothing.
        _isExiting = true;

        // ReorderCharButton must have been called first, because _btnList is read here.
        foreach (Button btn in _btnList)
        {
            btn.transform.SetParent(_btnParentOriginal, true);
        }

        DialogAnim anim = GetComponent<DialogAnim>();
        anim.Exit();
    }

    override public void OnEnterAnimationOver()
    {
        base.OnEnterAnimationOver();

    }

    override public void OnExitAnimationOver()
    {
        base.OnExitAnimationOver();
        if (TranmitData.callBack != null)
            TranmitData.callBack.Invoke(null);


        GameViewMgr.Instance.RemoveDialog(this);


    }

   
}
