/*
 * Turns local notifications on or off, sending 1 for on and 0 for off.
 */
using SelbeRix.Notification;
using UnityEngine;

public class PritaNexNotificationsToggleButton : MonoBehaviour
{
    public void OnChangedClick(bool isOn)
    {
        LocalNotifyServices.SetEnable(isOn ? 1 : 0);
    }
}
