// Stand-in for UnityEngine.EventSystems: UIBehaviour, the pointer/drag/select handler interfaces, event data
// and EventSystem (the current selection). The player calls the handlers of the object it points at.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }

    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class BaseEventData
    {
        /// <summary>
        /// The argument is dropped here, while Unity's event data keeps its event system.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public InputButton button { get; set; }
        public Vector2 position { get; set; }
    }

    public class EventSystem : UIBehaviour
    {
        static EventSystem s_Current;
        GameObject m_Selected;
        bool selecting;

        public static EventSystem current { get => s_Current != null ? s_Current : null; set => s_Current = value; }
        public GameObject currentSelectedGameObject => m_Selected != null ? m_Selected : null;

        protected override void OnEnable() => s_Current = this;
        /// <summary>
        /// Unity keeps a list of enabled event systems and falls back to the next one. This stub
        /// leaves current null.
        /// </summary>
        protected override void OnDisable() { if (s_Current == this) s_Current = null; }

        public void SetSelectedGameObject(GameObject selected)
        {
            // A nested call is silently ignored here, while Unity logs an error first.
            if (selecting || selected == currentSelectedGameObject) return;
            selecting = true;
            try
            {
                var data = new BaseEventData(this);
                if (currentSelectedGameObject != null)
                    foreach (var h in m_Selected.GetComponents<IDeselectHandler>()) h.OnDeselect(data);
                m_Selected = selected;
                if (selected != null)
                    foreach (var h in selected.GetComponents<ISelectHandler>()) h.OnSelect(data);
            }
            finally { selecting = false; }
        }
    }
}
