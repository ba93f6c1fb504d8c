/*
 * Shows a finish effect and closes on OK. The exit animation runs and its end removes the dialog
 * from GameViewMgr, while the focus block switches input on canvasGroup.
 */
using DG.Tweening;
using SelbeRix.UI;
using UnityEngine;
using UnityEngine.UI;


public class FinishGameDialog : BaseView
{

    public GameObject effect;
    public CanvasGroup canvasGroup;

    void Start()
    {
        effect.SetActive(true);
    }

  

    public void OnbtnOKClick()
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

        DialogAnim anim = GetComponent<DialogAnim>();

        anim.Exit();
    }

    override public void OnExitAnimationOver()
    {
        base.OnExitAnimationOver();

        GameViewMgr.Instance.RemoveDialog(this);
    }




    public override void AddFocusBlock()
    {
        base.AddFocusBlock();
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;
    }

    public override bool RemoveFocusBlock()
    {
        // Input comes back only when the base reports the block lifted; the method returns the
        // base's IsFocused.
        if (base.RemoveFocusBlock())
        {
            canvasGroup.interactable = true;
            canvasGroup.blocksRaycasts = true;
        }

        return IsFocused;
    }
}
