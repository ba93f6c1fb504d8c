/*
 * Declares the entry and exit animation calls a dialog implements.
 */
using UnityEngine;

public interface IDialogAnim
{
    void Enter();
    void Exit();
}
