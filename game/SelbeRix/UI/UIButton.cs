using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace SelbeRix.UI
{
    /// <summary>
    /// A tap target that tells its listeners which button was tapped.
    /// </summary>
    public class UIButton : MonoBehaviour, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent<UIButton> { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            onClick.Invoke(this);
        }
    }
}
