// Stand-in for UnityEngine.UI: graphics, selectables (Button, Toggle, Slider), ToggleGroup, the grid layout group,
// and UnityEngine's Canvas and CanvasGroup. Interaction follows Unity's rules; Press() is the player's click.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] bool m_RaycastTarget = true;
        public virtual Color color { get => m_Color; set => m_Color = value; }
        public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
    }

    public class Image : Graphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Type m_Type;
        [SerializeField] bool m_PreserveAspect;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public Type type { get => m_Type; set => m_Type = value; }
        public bool preserveAspect { get => m_PreserveAspect; set => m_PreserveAspect = value; }
        /// <summary>
        /// Unity's raycast skips pixels whose alpha is below this threshold. Here the value is only
        /// stored.
        /// </summary>
        public float alphaHitTestMinimumThreshold { get; set; }
        public void SetNativeSize()
        {
            if (sprite != null && transform is RectTransform rt) rt.sizeDelta = sprite.rect.size;
        }
    }

    public class Selectable : UIBehaviour, IPointerDownHandler, ISelectHandler, IDeselectHandler
    {
        [SerializeField] bool m_Interactable = true;
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }

        /// <summary>
        /// Unity's IsInteractable is also false when a parent CanvasGroup forbids interaction. Here
        /// only this object's own flag counts.
        /// </summary>
        public virtual bool IsInteractable() => m_Interactable;

        public virtual void Select()
        {
            if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject);
        }
        public virtual void OnPointerDown(PointerEventData eventData) { if (IsInteractable()) Select(); }
        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnDeselect(BaseEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left) Press();
        }
        public void Press()
        {
            if (IsActive() && IsInteractable()) m_OnClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        [SerializeField] ToggleGroup m_Group;
        [SerializeField] bool m_IsOn;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public ToggleGroup group { get => m_Group; set => SetToggleGroup(value, true); }
        public bool isOn { get => m_IsOn; set => Set(value); }

        protected override void OnEnable() => SetToggleGroup(m_Group, false);
        protected override void OnDisable() => SetToggleGroup(null, false);

        void SetToggleGroup(ToggleGroup newGroup, bool setMember)
        {
            var old = m_Group;
            if (m_Group != null) m_Group.UnregisterToggle(this);
            if (setMember) m_Group = newGroup;
            if (newGroup != null && IsActive()) newGroup.RegisterToggle(this);
            if (newGroup != null && newGroup != old && m_IsOn && IsActive()) newGroup.NotifyToggleOn(this);
        }

        void Set(bool value)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            // In a group that allows no switch-off, the last toggle on stays on.
            if (m_Group != null && IsActive() && (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff)))
            {
                // Unity enters this branch only when the group itself is also active and enabled.
                // Here the group's own state is not checked.
                m_IsOn = true;
                m_Group.NotifyToggleOn(this);
            }
            onValueChanged.Invoke(m_IsOn);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left) Press();
        }
        public void Press()
        {
            if (IsActive() && IsInteractable()) isOn = !isOn;
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        [SerializeField] bool m_AllowSwitchOff;
        readonly List<Toggle> m_Toggles = new List<Toggle>();
        public bool allowSwitchOff { get => m_AllowSwitchOff; set => m_AllowSwitchOff = value; }

        public void RegisterToggle(Toggle toggle) { if (!m_Toggles.Contains(toggle)) m_Toggles.Add(toggle); }
        public void UnregisterToggle(Toggle toggle) => m_Toggles.Remove(toggle);
        public bool AnyTogglesOn() => m_Toggles.Any(t => t.isOn);
        /// <summary>
        /// Unity throws when the toggle is not registered in this group. Here it is not checked,
        /// and every other registered toggle is simply switched off.
        /// </summary>
        public void NotifyToggleOn(Toggle toggle)
        {
            foreach (var t in m_Toggles.ToList()) if (t != toggle) t.isOn = false;
        }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        [SerializeField] float m_MinValue, m_MaxValue = 1, m_Value;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();
        public SliderEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
        public float minValue { get => m_MinValue; set { m_MinValue = value; Set(m_Value); } }
        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; Set(m_Value); } }
        public float value { get => m_Value; set => Set(value); }

        void Set(float input)
        {
            float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            if (m_Value == v) return;
            m_Value = v;
            m_OnValueChanged.Invoke(v);
        }
    }

    // Layout groups place their active children by sibling index each frame while enabled (Unity's canvas
    // rebuild), from the top left of their rect.
    public abstract class LayoutGroup : UIBehaviour
    {
        protected virtual void LateUpdate() => Layout();
        internal void Layout()
        {
            var r = transform is RectTransform rt ? rt.rect : new Rect();
            var items = transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToList();
            if (items.Count > 0) Place(items, r);
        }
        protected abstract void Place(List<Transform> items, Rect r);
        protected static void Put(Transform t, Vector2 p)
        {
            if (t is RectTransform rt) rt.anchoredPosition = p; else t.localPosition = p;
        }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
        [SerializeField] Vector2 m_CellSize = new Vector2(100, 100), m_Spacing;
        [SerializeField] Constraint m_Constraint;
        [SerializeField] int m_ConstraintCount = 2;
        public Vector2 cellSize { get => m_CellSize; set => m_CellSize = value; }
        public Vector2 spacing { get => m_Spacing; set => m_Spacing = value; }
        public Constraint constraint { get => m_Constraint; set => m_Constraint = value; }
        public int constraintCount { get => m_ConstraintCount; set => m_ConstraintCount = Math.Max(1, value); }

        protected override void Place(List<Transform> items, Rect r)
        {
            Vector2 step = cellSize + spacing;
            int cols = constraint == Constraint.FixedColumnCount ? constraintCount
                : constraint == Constraint.FixedRowCount ? Mathf.CeilToInt(items.Count / (float)constraintCount)
                : Math.Max(1, Mathf.FloorToInt((r.width + spacing.x) / step.x));
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i] is RectTransform rt) rt.sizeDelta = cellSize;
                Put(items[i], new Vector2(r.x + (i % cols) * step.x + cellSize.x / 2, r.y + r.height - (i / cols) * step.y - cellSize.y / 2));
            }
        }
    }
}

// Canvas and CanvasGroup are in namespace UnityEngine, as in Unity's UI module.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        // Lays out every active layout group now, as Unity's canvas rebuild would.
        public static void ForceUpdateCanvases()
        {
            foreach (var g in Object.FindObjectsOfType<UI.LayoutGroup>()) if (g.isActiveAndEnabled) g.Layout();
        }
    }

    /// <summary>
    /// Unity's CanvasGroup has alpha, interactable and blocksRaycasts. This one is empty, so it
    /// changes neither drawing, interaction nor raycasts.
    /// </summary>
    public class CanvasGroup : Behaviour { }
}
