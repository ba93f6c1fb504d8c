/*
 * Three seconds after Start, it may offer the package dialog, then checks the daily reward dialog,
 * which is shown at most once per day and only past a configured level.
 */
using System;
using System.Collections;
using SelbeRix.Common;
using SelbeRix.Utils;
using UnityEngine;

public class HscrnDialogHelper : MonoBehaviour
{
    public void Start()
    {
        // Invoke finds CheckPackage by its name, so renaming that method stops it from running.
        Invoke("CheckPackage", 3);
    }

    void CheckDailyReward()
    {
        if (DictGameConstMgr.GetValueByKey<int>("firstDailyRewardLevel") < Singleton<LevelDataMgr>.Instance.TopLevelID)
        {
            // The key is the current local date plus /got, so the dialog can pop again on each new
            // day until that event is triggered.
            if (!EventDataMgr.IsEventTriggered(string.Format("{0}/got", DateTime.Now.ToString("yyyy-MM-dd"))))
                GameViewMgr.Instance.PopupDialogByDef("DailyRewardDialog", null, null);
        }
    }

    void CheckPackage()
    {
        if (Singleton<EventDataMgr>.Instance.CheckShouldRecommendGift())
        {
            // The package dialog is skipped only when all three one-time packages are bought.
            if (!(EventDataMgr.IsEventTriggered(string.Format("{0}_bought", "pkg_once_2"))
                && EventDataMgr.IsEventTriggered(string.Format("{0}_bought", "pkg_once_3"))
                && EventDataMgr.IsEventTriggered(string.Format("{0}_bought", "pkg_once_4"))))
            {
                // The daily reward check goes to the dialog as its callback instead of running
                // now.
                GameViewMgr.Instance.PopupDialogByDef("PackageDialog", null, delegate(Hashtable hs)
                {
                    CheckDailyReward();
                });
                return;
            }
        }
        CheckDailyReward();
    }

}
