// Stand-in for UnityEngine.UI.InputField (engine not available): single-line text shown in its Text;
// setting text fires onValueChanged, leaving the field (deselect or DeactivateInputField) fires
// onEndEdit. No keyboard input is read.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }
        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        [SerializeField] protected Text m_TextComponent;
        [SerializeField] protected string m_Text = "";
        SubmitEvent m_OnEndEdit = new SubmitEvent();
        OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        CanvasRenderer caretRenderer;
        bool focused;

        internal override void OnCloned()
        {
            base.OnCloned();
            m_OnEndEdit = new SubmitEvent();
            m_OnValueChanged = new OnChangeEvent();
            focused = false;
        }

        public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; UpdateLabel(); } }
        public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }
        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        public string text
        {
            get { return m_Text; }
            set
            {
                // Unity also applies the character limit, content type and validation, and strips
                // newlines and tabs only for single-line fields. This stub has none of those
                // checks and always removes newlines and tabs.
                var v = (value ?? "").Replace("\0", "").Replace("\n", "").Replace("\t", "");
                if (v == m_Text) return;
                m_Text = v;
                UpdateLabel();
                m_OnValueChanged.Invoke(m_Text);
            }
        }

        void UpdateLabel()
        {
            if (m_TextComponent != null)
                m_TextComponent.text = m_Text;
        }

        // Like the engine, a caret object is made beside the text component.
        protected override void OnEnable()
        {
            base.OnEnable();
            if (caretRenderer == null && m_TextComponent != null)
            {
                var go = new GameObject(transform.name + " Input Caret", typeof(RectTransform), typeof(CanvasRenderer));
                go.hideFlags = HideFlags.DontSave;
                go.transform.SetParent(m_TextComponent.transform.parent, false);
                go.transform.SetAsFirstSibling();
                go.layer = gameObject.layer;
                var rt = (RectTransform)go.transform;
                var tr = m_TextComponent.rectTransform;
                rt.anchorMin = tr.anchorMin; rt.anchorMax = tr.anchorMax; rt.pivot = tr.pivot;
                rt.sizeDelta = tr.sizeDelta; rt.anchoredPosition = tr.anchoredPosition;
                caretRenderer = go.GetComponent<CanvasRenderer>();
                caretRenderer.SetMaterial(Graphic.defaultGraphicMaterial, Texture2D.whiteTexture);
                go.AddComponent<LayoutElement>().ignoreLayout = true;
            }
            UpdateLabel();
        }
        protected override void OnDisable() { focused = false; base.OnDisable(); }

        public void ActivateInputField()
        {
            if (m_TextComponent == null || !IsActive() || !IsInteractable()) return;
            focused = true;
        }
        public void DeactivateInputField()
        {
            if (!focused) return;
            focused = false;
            UpdateLabel();
            m_OnEndEdit.Invoke(m_Text);
        }

        public override void OnSelect(BaseEventData eventData) { base.OnSelect(eventData); ActivateInputField(); }
        public override void OnDeselect(BaseEventData eventData) { DeactivateInputField(); base.OnDeselect(eventData); }
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left) ActivateInputField();
        }
    }
}
