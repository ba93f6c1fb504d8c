/*
 * When ifShow is set, draws OnGUI buttons: one logs GameUtils.DateDiff for two inspector-built
 * dates, and the other calls an empty method.
 */
using System;
using UnityEngine;

public class TestDateNotification : MonoBehaviour {
    public bool ifShow;


    public int[] time1info;

    public int[] time2info;

    void OnGUI() {
        if (ifShow) {
            if (GUILayout.Button("ShowTimeDistance")) {
                ShowTimeDistance();
            }

            if (GUILayout.Button("AddNotification")) {
                AddNotification();
            }
        }



    }

    private void ShowTimeDistance() {

        // Each array needs six entries in the order the constructor takes them: year, month, day,
        // hour, minute, second.
        DateTime time1 = new DateTime(time1info[0], time1info[1], time1info[2], time1info[3], time1info[4], time1info[5]);

        DateTime time2 = new DateTime(time2info[0], time2info[1], time2info[2], time2info[3], time2info[4], time2info[5]);
        Debug.Log(GameUtils.DateDiff(time1, time2));

    }

    private void AddNotification() {


    }

}
