using UnityEngine;

/// <summary>
/// Base of every screen and dialog that GameViewMgr shows. It holds the data the view was opened
/// with and a focus-block count: the view has focus (takes input) only while no block is left.
/// The animation methods are hooks: a view plays its own enter and exit, reports the end through
/// OnEnterAnimationOver / OnExitAnimationOver, and a dialog then asks GameViewMgr to remove it.
/// </summary>
public class BaseView : MonoBehaviour
{
    private int _focusBlockCount = 0;

    /// <summary>
    /// The table and callback the view was opened with; GameViewMgr sets it before the enter
    /// animation runs.
    /// </summary>
    public TransmitVO TranmitData { get; set; }

    public int FocusBlockCount
    {
        get { return _focusBlockCount; }
    }

    public bool IsFocused
    {
        get { return _focusBlockCount == 0; }
    }

    /// <summary>
    /// Each block must be lifted by one RemoveFocusBlock before the view has focus again.
    /// </summary>
    public virtual void AddFocusBlock()
    {
        _focusBlockCount++;
    }

    /// <summary>
    /// Lifts one block; the count never goes below zero. True when no block is left, so an
    /// override re-enables its input only when the last block goes.
    /// </summary>
    public virtual bool RemoveFocusBlock()
    {
        if (_focusBlockCount > 0)
        {
            _focusBlockCount--;
        }
        return IsFocused;
    }

    public virtual void RunAnimationOnEnter()
    {
    }

    public virtual void RunAnimationOnExit()
    {
    }

    public virtual void OnEnterAnimationOver()
    {
    }

    public virtual void OnExitAnimationOver()
    {
    }

    /// <summary>
    /// Whether the back key may close this view; a view that makes the player choose says no.
    /// </summary>
    public virtual bool IsResponseToBackKey()
    {
        return true;
    }
}
