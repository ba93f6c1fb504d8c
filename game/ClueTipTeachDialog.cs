using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tutorial for the clue. It lifts the clue button, or the clue tip when the clue is always shown,
/// onto its own layer above the overlay, and puts it back when it closes.
/// </summary>
public class ClueTipTeachDialog : BaseView
{
    public Image imageBg;
    public Transform btnParentLayer;

    private Transform _lifted;
    private Transform _liftedParentOriginal;
    private bool _exiting = false;

    void Start()
    {
        ButtonMsgMark.RegisterButtonEvent4View(this);
    }

    public void ReorderBtnClue(Button btnClue)
    {
        Lift(btnClue.transform);
    }

    public void ReorderClueTip(Transform clueTip)
    {
        Lift(clueTip);
    }

    /// <summary>
    /// Lifted half a second later, once the dialog has scaled in, keeping its place on screen.
    /// </summary>
    private void Lift(Transform target)
    {
        _lifted = target;
        _liftedParentOriginal = target.parent;
        GameUtils.WaitForSecondsDo(0.5f, () =>
        {
            if (!_exiting)
            {
                target.SetParent(btnParentLayer, true);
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

    public override void RunAnimationOnExit()
    {
        base.RunAnimationOnExit();
        _exiting = true;
        if (_lifted != null)
        {
            _lifted.SetParent(_liftedParentOriginal, true);
        }
        GetComponent<DialogAnim>().Exit();
    }

    public override void OnExitAnimationOver()
    {
        base.OnExitAnimationOver();
        if (TranmitData.callBack != null)
        {
            TranmitData.callBack(null);
        }
        GameViewMgr.Instance.RemoveDialog(this);
    }
}
