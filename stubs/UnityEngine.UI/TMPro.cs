// Stand-in for TextMeshPro: TMP_Text / TextMeshProUGUI (text and colour) and TMP_InputField (text, caret,
// focus, character limit, Backspace). TypeText is the player's typing hook.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : Graphic
    {
        [SerializeField] protected string m_text = "";
        public virtual string text { get => m_text; set => m_text = value; }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_InputField : Selectable
    {
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [SerializeField] string m_Text = "";
        [SerializeField] int m_CharacterLimit;
        [SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        int m_Caret, m_FocusFrame;
        bool m_Focused;

        public OnChangeEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
        public int characterLimit { get => m_CharacterLimit; set => m_CharacterLimit = Math.Max(0, value); }
        public int caretPosition { get => Math.Min(m_Caret, m_Text.Length); set => m_Caret = Math.Clamp(value, 0, m_Text.Length); }
        public bool isFocused => m_Focused;
        public string text { get => m_Text; set => SetText(value); }

        void SetText(string value)
        {
            value ??= "";
            if (m_CharacterLimit > 0 && value.Length > m_CharacterLimit) value = value.Substring(0, m_CharacterLimit);
            if (m_Text == value) return;
            m_Text = value;
            m_OnValueChanged.Invoke(m_Text);
        }

        public void ActivateInputField()
        {
            if (m_Focused || !IsActive() || !IsInteractable()) return;
            m_Focused = true;
            m_FocusFrame = Time.frameCount;
            Select();
        }
        public void DeactivateInputField() => m_Focused = false;

        public override void OnPointerDown(PointerEventData eventData) { if (IsInteractable()) ActivateInputField(); }
        public override void OnSelect(BaseEventData eventData) => ActivateInputField();
        public override void OnDeselect(BaseEventData eventData) => DeactivateInputField();
        protected override void OnDisable() => DeactivateInputField();

        // Keys reach a field focused before this frame, after the frame's Update, as Unity's deferred activation does.
        protected virtual void LateUpdate()
        {
            if (!m_Focused || m_FocusFrame >= Time.frameCount || !Input.GetKeyDown(KeyCode.Backspace) || caretPosition == 0) return;
            m_Caret = caretPosition - 1;
            m_Text = m_Text.Remove(m_Caret, 1);
            m_OnValueChanged.Invoke(m_Text);
        }

        // Non-Unity hook for the player: focus the field and type the text into it, replacing what it held.
        public void TypeText(string typed)
        {
            if (!IsActive() || !IsInteractable()) return;
            ActivateInputField();
            m_Caret = int.MaxValue;
            SetText(typed);
        }
    }
}
