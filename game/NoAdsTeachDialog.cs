/*
 * Shows an informational dialog whose OK and close buttons both start the exit animation. The
 * enter phase finishes immediately. When the exit ends, the caller's callback receives null and
 * the dialog removes itself.
 */
using SelbeRix.IAP;
using UnityEngine;
using UnityEngine.UI;

public class NoAdsTeachDialog : BaseView
{
    public Image imageBg;


    #region 方法
    void Start()
    {
        ButtonMsgMark.RegisterButtonEvent4View(this);
        initData();
        updateByTranmitVO();
    }

    void initData()
    {
    }

    void Update()
    {
    }

    void updateByTranmitVO()
    {
    }

    #endregion

    #region 点击事件
    public void On_ButtonOk_Click(GameObject go)
    {
        RunAnimationOnExit();
    }

    public void On_Close_Click(GameObject go)
    {
        RunAnimationOnExit();
    }


    #endregion


    #region 动画

    /// <summary>
    /// 执行进入动画
    /// </summary>
    public override void RunAnimationOnEnter()
    {
        base.RunAnimationOnEnter();

        // No enter animation runs, so OnEnterAnimationOver is called within the same call.
        OnEnterAnimationOver();
    }

    /// <summary>
    /// 执行退出动画
    /// </summary>
    public override void RunAnimationOnExit()
    {
        base.RunAnimationOnExit();
        DialogAnim dialoganim = GetComponent<DialogAnim>();
        // A DialogAnim component is required on this object.
        dialoganim.Exit();
    }

    /// <summary>
    /// 当进入动画执行完成
    /// </summary>
    public override void OnEnterAnimationOver()
    {
        base.OnEnterAnimationOver();
        updateByTranmitVO();
    }

    /// <summary>
    /// 当退出动画执行完成
    /// </summary>
    public override void OnExitAnimationOver()
    {
        base.OnExitAnimationOver();
        if (TranmitData.callBack != null)
        {
            // The callback always receives null, so callers get no result data from this dialog.
            TranmitData.callBack(null);
        }
        GameViewMgr.Instance.RemoveDialog(this);
    }
    #endregion

}
