/*
 * Handles typed debug commands once a one-second delay has passed after Start, which is when it
 * registers with BackdoorService and takes the sibling BaseView. Call lowercases the command and
 * tests it against each known name in turn, changing level, coin, ad-cooldown or cheat state
 * through the data managers. A recognised command shows a success dialog, sends a completion
 * notification and runs the view's exit animation. Anything else shows an unavailable-command
 * dialog. OnDestroy unregisters the listener.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using SelbeRix.Backdoor;
using System;
using System.Collections;
using SelbeRix.Utils;

public class RambleBackDoor : MonoBehaviour,IBackdoorListener
{
    BaseView view;

    void Start()
    {        
        StartCoroutine(StartLater());
    }

    void OnDestroy()
    {
        BackdoorService.RemoveCommandListener(this);
    }

    IEnumerator StartLater()
    {
        // Registration and the view lookup both happen after this delay, so view is set before any
        // command can arrive.
        yield return new WaitForSeconds(1);
        BackdoorService.AddCommandListener(this);
        view = GetComponent<BaseView>();
    }
    public void Call(BackdoorCommand callCommand)
    {
        bool isSucceed = false;

        // This command returns at once, before any dialog or notification.
        if (callCommand.Command.ToLower().Equals("hdqw8d"))
        {
            
            return;
        }

        if (callCommand.Command.ToLower().Equals("hzadtest"))
        {
            Heyzap.HeyzapAds.ShowMediationTestSuite();
            isSucceed = true;
        }

        if (callCommand.Command.ToLower().Equals("gotolevel"))
        {
            int iVal = 0;
            // Input that is not an integer leaves isSucceed false, so the unavailable dialog is
            // shown.
            if (int.TryParse(callCommand.InputValue, out iVal))
            {
                LevelDataMgr.Instance.TopLevelID = iVal;
                isSucceed = true;
            }
        }

        if (callCommand.Command.ToLower().Equals("clearcd"))
        {
            RambleAdsManager.ClearAdCDNow();
            isSucceed = true;
        }

        if (callCommand.Command.ToLower().Equals("showleftcd"))
        {
            NativeAlertDialog.OpenAlertDialog("剩余时间", RambleAdsManager.GetLeftNextAdTime().ToString(), "Ok");
            isSucceed = true;
        }

        // Both coin commands share coinVal and only run when InputValue parses as an integer.
        int coinVal = 0;
        if (callCommand.Command.ToLower().Equals("subcoin") && int.TryParse(callCommand.InputValue, out coinVal))
        {
            ItemDataMgr.Instance.UseItem(ItemType.coin, coinVal);
            isSucceed = true;
        }

        if (callCommand.Command.ToLower().Equals("addcoin") && int.TryParse(callCommand.InputValue, out coinVal))
        {
            ItemDataMgr.Instance.AddItem(ItemType.coin, coinVal, ItemSourceType.FromBackDoor);
            isSucceed = true;
        }

        if (callCommand.Command.ToLower().Equals("quickpass")) //测试秒过关
        {
            LevelDataMgr.Instance.CheatIsQuickPass = true;
            isSucceed = true;
        }

        if (callCommand.Command.ToLower().Equals("quickhint")) //测试快速提示状态
        {
            LevelDataMgr.Instance.CheatIsQuickHint = true;
            isSucceed = true;
        }

        if (callCommand.Command.ToLower().Equals("quickstuck")) //测试快速无路指示
        {
            LevelDataMgr.Instance.CheatIsQuickStuck = true;
            isSucceed = true;
        }

        if (callCommand.Command.ToLower().Equals("checkgrid")) //测试网格线
        {
            LevelDataMgr.Instance.CheatIsCheckGrid = true;
            isSucceed = true;
        }

        if (callCommand.Command.ToLower().Equals("deleteleveldata")) //清楚关卡数据
        {
            LevelDataMgr.Instance.ResetLevelProgress();
            isSucceed = true;
        }

        if (callCommand.Command.ToLower().Equals("deleteeventdata")) //清楚活动数据
        {
            EventDataMgr.Instance.ResetEventData();
            isSucceed = true;
        }

        if (callCommand.Command.ToLower().Equals("deleteitemdata")) //清楚物品数据
        {
            ItemDataMgr.Instance.ResetData();
            isSucceed = true;
        }


        // Every matched command ends up here, because the checks are separate ifs rather than a
        // chain.
        if (isSucceed)
        {
            NativeAlertDialog.OpenAlertDialog("设置成功", "设置成功", "Ok");
            NotificationMgr.Instance.SendNotification("msg_cheat_command_over");
            view.RunAnimationOnExit();
        }
        else
        {
            NativeAlertDialog.OpenAlertDialog("UnAvailable Command", "please try again", "Ok");
        }
    }
}
