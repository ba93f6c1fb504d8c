using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;


/// <summary>
/// Lets code attach callbacks to pointer events on a UI object. Each event-system handler calls
/// Execute with its event type, which runs every registered entry of that type in the order it was
/// added. The Add overloads wrap one- or two-argument actions and their fixed arguments into
/// P_Aciton adapters that expose a parameterless Method, so all entries share one System.Action
/// shape.
/// </summary>
public class P_BasicEventTrigger : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler {
    /// <summary>
    /// Pairs one event type with the callback that runs for it.
    /// </summary>
    public class EventEntrance {
        public P_EventType TypeID;

        //回调函数
        public System.Action Callback = null;

        public EventEntrance(System.Action method, P_EventType type) {
            Callback = method;
            TypeID = type;
        }
    }

    public void OnPointerClick(PointerEventData eventData) {
        Execute(P_EventType.OnClick);

    }

    public void OnPointerDown(PointerEventData eventData) {
        Execute(P_EventType.OnDown);
    }

    public void OnPointerEnter(PointerEventData eventData) {
        Execute(P_EventType.OnEnter);
    }

    public void OnPointerExit(PointerEventData eventData) {
        Execute(P_EventType.OnExit);
    }

    public void OnPointerUp(PointerEventData eventData) {
        Execute(P_EventType.OnUp);
    }

    /// <summary>
    /// The count is read once before the loop, so entries added by a callback wait until the next
    /// event; entries with a null callback are skipped.
    /// </summary>
    private void Execute(P_EventType id) {
        //循环去找
        for (int i = 0, imax = delegates.Count; i < imax; ++i) {
            EventEntrance del = delegates[i];
            //当类型和回调函数均不为空时，执行
            if (del.TypeID == id && del.Callback != null) {
                
                del.Callback();
            }
        }
    }

    //声明一个该类的委托数组
    [HideInInspector]
    public List<EventEntrance> delegates = new List<EventEntrance>();

    //两参数
    public void Add(System.Action method, P_EventType type) {
        // The plain action is wrapped too, so every entry is stored the same way; adding the same
        // method twice makes it run twice.
        P_Aciton del = new P_Aciton(method);
        EventEntrance entrance = new EventEntrance(del.Method, type);
        delegates.Add(entrance);
    }

    public void Add<T>(System.Action<T> method, T paraT, P_EventType type) {
        // The argument given here is stored, so Add<int>(Show, 3, P_EventType.OnClick) calls
        // Show(3) on every click.
        P_Aciton<T> del = new P_Aciton<T>(method, paraT);
        EventEntrance entrance = new EventEntrance(del.Method, type);
        delegates.Add(entrance);
    }

    public void Add<T, V>(System.Action<T, V> method, T paraT, V paraV, P_EventType type) {
        P_Aciton<T, V> del = new P_Aciton<T, V>(method, paraT, paraV);
        EventEntrance entrance = new EventEntrance(del.Method, type);
        delegates.Add(entrance);
    }
}

//有无参数、参数类型不同，分别定义不同的类型
public class P_Aciton {
    public System.Action Method;

    public P_Aciton(System.Action method) {
        Method = method;
    }

}
public class P_Aciton<T> {
    public System.Action Method;
    private System.Action<T> OrgMethod;

    private T para;

    public P_Aciton(System.Action<T> method, T para) {
        OrgMethod = method;
        this.para = para;
        // Method is bound to Adapt, which calls the stored action with the stored argument.
        Method = Adapt;
    }

    public void Adapt() {
        OrgMethod(para);
    }
}
public class P_Aciton<T, V> {
    public System.Action Method;
    private System.Action<T, V> OrgMethod;

    private T Tpara;
    private V Vpara;

    public P_Aciton(System.Action<T, V> method, T tpara, V vpara) {
        OrgMethod = method;
        Tpara = tpara;
        Vpara = vpara;
        // Same scheme with two stored arguments, passed in the order they were given.
        Method = Adapt;
    }

    public void Adapt() {
        OrgMethod(Tpara, Vpara);
    }


}
