/*
 * Turns EventSystem pointer callbacks on this object into plain C# events for click, hover in and
 * hover out; each callback raises its event only when a handler is attached, and otherwise nothing
 * happens.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace TimeManagerEngine
{
    /// <summary>
    /// Принимает клики и наведение указателя на объект
    /// </summary>
    public class UIItem : MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
    {
        public event Action OnClick;
        public event Action OnHoverOver;
        public event Action OnHoverOut;

        public void OnPointerClick(PointerEventData eventData)
        {
            if (OnClick != null) OnClick();
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (OnHoverOver != null) OnHoverOver();
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (OnHoverOut != null) OnHoverOut();
        }
    }
}
