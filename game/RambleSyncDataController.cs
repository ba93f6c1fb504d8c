/*
 * Syncs the single field topLevel between the local level data and the server copy.
 * CompareFieldData decides which side is ahead and logs the gap, and UpdateLocalArchiveData writes
 * the server value into LevelDataMgr and then notifies listeners. SyncData pushes the local top
 * level to the user's Facebook data when logged in and the flag asks for it, and clears the flag
 * only if the push succeeds.
 */
using System.Collections.Generic;
using UnityEngine;
using SelbeRix.Analytics.GTA;
using SelbeRix.Common;
using System;
using SelbeRix.Facebook;
using DG.Tweening;

public class RambleSyncDataController : HiSyncDataController
{
    public const string topLevelKey = "topLevel";

    public override void UpdateLocalArchiveData(Dictionary<string, string> data)
    {
        foreach (KeyValuePair<string, string> valPair in data)
        {
            if (valPair.Key == topLevelKey)
            {
                // int.Parse throws on a value that is not an integer. Keys other than topLevel are
                // ignored.
                LevelDataMgr.Instance.TopLevelID = int.Parse(valPair.Value);
            }
        }

        // This is sent even when data had no topLevel entry.
        NotificationMgr.Instance.SendNotification("onAfterUpdateLocalData");

    }

    public override Action<bool> GetCallBackAfterSetServerData()
    {
        return null;
    }
    public override List<string> GetInerestingFields()
    {
        List<string> interestingFields = new List<string>();

        interestingFields.Add(topLevelKey);

        return interestingFields;
    }
    public override int CompareFieldData(string field, string serverVal)
    {
        if (field == topLevelKey)
        {
            // For example, a local value of 12 and a server value of 15 log "3" and return 1; a
            // local value of 15 and a server value of 12 return -1.
            int serverIntVal = int.Parse(serverVal);
            GameApp.Instance.gtaService.LogEvent("fb_conn_end", new Dictionary<ParamKey, string> {{ParamKey.param1, (serverIntVal - LevelDataMgr.Instance.TopLevelID).ToString()}});
            return LevelDataMgr.Instance.TopLevelID > serverIntVal ? -1 : (LevelDataMgr.Instance.TopLevelID < serverIntVal ? 1:0);
        }
        return 0;
    }

    public override string GetLocalFieldData(string field)
    {
        // Returns null for any field other than topLevel.
        return field == topLevelKey ? LevelDataMgr.Instance.TopLevelID.ToString() : null;
    }

    public void SyncData()
    {
        if (FacebookService.IsLoggedIn())
        {
            Dictionary<string, int> syncKV = new Dictionary<string, int>();

            if(EventDataMgr.Instance.IsTopLevelNeedSynced)
            {
                syncKV.Add(topLevelKey, LevelDataMgr.Instance.TopLevelID);
            }

            // Nothing is sent when topLevel has no pending change.
            if (syncKV.Count > 0)
            {
                FacebookService.SetUserFBDataLarge(FacebookService.GetUserId(), syncKV, (result) =>
                {
                    if (result)
                    {
                        EventDataMgr.Instance.IsTopLevelNeedSynced = false;
                    }
                });
            }
        }

    }

    public override string GetUserIdInEditor()
    {
        return "100000000000001";
    }
}
