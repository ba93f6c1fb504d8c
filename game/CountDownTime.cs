/*
 * Shows a remaining time and lowers it by one second each second through InvokeRepeating, starting
 * once SetLeftTime is called.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class CountDownTime : MonoBehaviour
{
    public Text text;
    private TimeSpan leftTime;


    private void CountDown() {
        leftTime = TimeSpan.FromSeconds(leftTime.TotalSeconds - 1);
        // Unlike the first display, these parts are not zero-padded, so 1 h 5 min 9 s reads
        // "1:5:9".
        text.text = string.Format("{0}:{1}:{2}", leftTime.Hours, leftTime.Minutes, leftTime.Seconds);
    }

    public void SetLeftTime(TimeSpan timeSpan)
    {
        leftTime = timeSpan;
        text.text = timeSpan.ToString("hh\\:mm\\:ss");
        InvokeRepeating("CountDown", 1f, 1f);
    }
}
