/*
 * Gathers an invite title, message and recipients from optional delegates and sends a Facebook
 * friend invite unless a validity check rejects them. Delegates left null keep the defaults: an
 * empty title, an empty message and a zero-length user array.
 */
using Facebook.Unity;
using SelbeRix.Facebook;
using UnityEngine;

public class PritaNexInviteFriendsButton : MonoBehaviour
{
    public enum InputContentType
    {
        none,
        tittle,
        message,
        users,
    }

    public delegate string GetInfoHandler();
    public delegate string[] GetArrayInfoHandler();
    /// <summary>
    /// Returns none when the content is acceptable, or otherwise the field that is invalid.
    /// </summary>
    public delegate InputContentType CheckInvalidHandler(string tittle, string msg, string[] users);

    public GetInfoHandler onGetTittle;  //邀请窗口显示的题目
    public GetInfoHandler onGetMsg;     //邀请窗口显示的正文

    public CheckInvalidHandler checkInvalid;
    public GetArrayInfoHandler onGetUsers; //用户id序列，空值或null则聊天窗口显示好友列表
    public System.Action< InputContentType> onInvalidInput;
    public FacebookDelegate<IAppRequestResult> inviteCallBack;

    /// <summary>
    /// When true, the invite is sent without calling checkInvalid.
    /// </summary>
    public bool dontCheckValid;

    public void OnButtonClick()
    {
        var tittle = string.Empty;
        var msg = string.Empty;
        var users = new string[0];
        if (onGetTittle != null)
        {
            tittle = onGetTittle.Invoke();
        }

        if (onGetMsg != null)
        {
            msg = onGetMsg.Invoke();
        }

        if (onGetUsers != null)
        {
            users = onGetUsers.Invoke();
        }

        if (!dontCheckValid)
        {
            if (checkInvalid != null)
            {
                var ret = checkInvalid.Invoke(tittle, msg, users);
                if (ret == InputContentType.none)
                {
                    FacebookService.InviteFriends(tittle, msg, users, inviteCallBack);
                }
                else
                {
                    // onInvalidInput is invoked without a null check, so it needs to be set
                    // whenever checkInvalid can reject.
                    onInvalidInput.Invoke(ret);
                }
            }
            else
            {
                // With checking on but no checkInvalid set, no invite is sent; only an error is
                // logged.
                Debug.LogError("有效性检查方法不存在！");
            }
        }
        else
        {
            FacebookService.InviteFriends(tittle, msg, users, inviteCallBack);
        }
    }
}
