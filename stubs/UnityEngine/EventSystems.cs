// Stand-in for UnityEngine.EventSystems: the current selection and the pointer handler
// interfaces the scripts implement; the host delivers pointer events by calling them.
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }
        public InputButton button { get; set; }
        public GameObject pointerPress { get; set; }
        public PointerEventData(EventSystem eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public class EventSystem : Behaviour
    {
        private static EventSystem instance;
        /// <summary>There is always one: the selection lives here.</summary>
        public static EventSystem current { get { return instance ?? (instance = new EventSystem()); } set { instance = value; } }
        public GameObject currentSelectedGameObject { get { return Selectable.focused != null && Selectable.focused ? Selectable.focused.gameObject : null; } }
    }
}
