/*
 * Starts a Facebook login when not logged in and not busy; on success, syncs saved data and
 * broadcasts fbConnected.
 */
using Facebook.Unity;
using UnityEngine;
using SelbeRix.Facebook;

public class PritaNexConnectFbButton : MonoBehaviour
{
    public void OnButtonLogInClick()
    {
        if (!FacebookService.IsLoggedIn() && !FacebookService.IsBusying())
        {
            FacebookService.LogIn(OnLogIn);
        }
    }

    private void OnLogIn(ILoginResult result)
    {
        // The result object is ignored; success is read from the service's login state.
        if (FacebookService.IsLoggedIn())
        {

            if (GameApp.Instance.syncDataMgr != null)
            {

                GameApp.Instance.syncDataMgr.CompareAndSyncData();

            }

            NotificationMgr.Instance.SendNotification("fbConnected");

        }
    }
}
