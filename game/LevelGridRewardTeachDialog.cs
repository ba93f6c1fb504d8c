/*
 * Lifts the reward char buttons onto btnParentLayer 0.5 s after ReorderCharButton and disables
 * their triggers while the tip shows. On exit it returns them to the first button's original
 * parent, enables them again and closes.
 */
using System.Collections.Generic;
using SelbeRix.UI;
using UnityEngine;
using UnityEngine.UI;

public class LevelGridRewardTeachDialog : BaseView
{

    public Image imageBg;
    public Transform btnParentLayer;

    private List<CharButton> charButtonList;
    private Transform _btnParentOriginal;
    private bool _isExiting;

    // Use this for initialization
    void Start()
    {
        ButtonMsgMark.RegisterButtonEvent4View(this);
        initData();
        updateByTranmitVO();
    }

    void OnDestroy()
    {
        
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


    public void ReorderCharButton(List<CharButton> rewardCharButtonList)
    {

        charButtonList = rewardCharButtonList;
        // Requires a non-empty list; all buttons return to this parent on exit.
        _btnParentOriginal = charButtonList[0].transform.parent;

        GameUtils.WaitForSecondsDo(0.5f, () =>
        {
            // Skips the move once exit has started, so buttons already restored are not lifted
            // again.
            if (_isExiting)
                return;
            foreach (CharButton btn in charButtonList)
            {
                btn.transform.SetParent(btnParentLayer, true);
                //唯一的按钮暂时不可按
                btn.SetTriggerEnable(false);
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
        // Calls the enter-over step at once, without waiting for an animation.
        OnEnterAnimationOver();
    }

    override public void RunAnimationOnExit()
    {
        base.RunAnimationOnExit();
        _isExiting = true;

        

        // ReorderCharButton must run before exit. Each button keeps its world position when
        // re-parented and becomes tappable again.
        foreach (CharButton btn in charButtonList)
        {
            btn.transform.SetParent(_btnParentOriginal, true);
            btn.SetTriggerEnable(true);
        }

       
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
    }

    
}
