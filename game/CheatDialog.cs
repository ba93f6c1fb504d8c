using UnityEngine;

/// <summary>
/// The cheat dialog; RambleBackDoor runs its command and then closes it.
/// </summary>
public class CheatDialog : BaseView
{
    public override void RunAnimationOnExit()
    {
        base.RunAnimationOnExit();
        GetComponent<DialogAnim>().Exit();
    }

    public override void OnExitAnimationOver()
    {
        base.OnExitAnimationOver();
        GameViewMgr.Instance.RemoveDialog(this);
    }
}
