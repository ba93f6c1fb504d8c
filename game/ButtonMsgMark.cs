/**
 * ButtonMsgMark
 * 用于注册一个消息接收者，再该节点下的所有按钮将会添加事件回调
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


/// <summary>
/// Forwards clicks to MsgReceiver via SendMessage named after the clicked object, e.g. a button
/// named Play calls On_Play_Click.
/// </summary>
[RequireComponent(typeof(Button), typeof(EventTriggerListener))]
public class ButtonMsgMark : MonoBehaviour
{
    private Button target;
    private MonoBehaviour msgReceiver;

    public MonoBehaviour MsgReceiver
    {
        get
        {
            return msgReceiver;
        }
        set
        {
            msgReceiver = value;
        }
    }

    void OnEnable()
    {
        if (target == null)
            target = GetComponent<Button>();

        // Added in OnEnable and removed in OnDisable, so re-enabling never stacks handlers.
        EventTriggerListener.Get(target.gameObject).onClick += RaiseButtonEvent;
    }

    void OnDisable()
    {
        EventTriggerListener.Get(target.gameObject).onClick -= RaiseButtonEvent;
    }

    void RaiseButtonEvent(GameObject go)
    {
        // Clicks on non-interactable buttons are dropped.
        if (!target.interactable)
            return;

        if (msgReceiver == null)
        {
            Debug.LogError("消息接收者为空");
            return;
        }

        msgReceiver.SendMessage(string.Format("On_{0}_Click", go.name), go, SendMessageOptions.DontRequireReceiver);
    }


    public static void RegisterButtonEvent4View(MonoBehaviour p_msgReceiver)
    {
        if (p_msgReceiver == null)
            return;

        // true includes inactive children, so hidden buttons are wired too.
        ButtonMsgMark[] btnMarks = p_msgReceiver.GetComponentsInChildren<ButtonMsgMark>(true);
        for (int i = 0; i < btnMarks.Length; i++)
        {
            btnMarks[i].MsgReceiver = p_msgReceiver;
        }
    }
}
