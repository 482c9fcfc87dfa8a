// Stand-in for UnityEngine.UI.InputField (engine not available): text with the content type's
// validation and the character limit, shown in its Text (as asterisks for passwords) with the
// placeholder hidden while there is text; setting text fires onValueChanged, leaving the field
// (deselect or DeactivateInputField) fires onEndEdit. No keyboard input is read.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        public enum InputType { Standard, AutoCorrect, Password }
        public enum CharacterValidation { None, Integer, Decimal, Alphanumeric, Name, EmailAddress }
        public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);
        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }
        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        [SerializeField] protected Text m_TextComponent;
        [SerializeField] protected Graphic m_Placeholder;
        [SerializeField] ContentType m_ContentType = ContentType.Standard;
        [SerializeField] InputType m_InputType = InputType.Standard;
        [SerializeField] CharacterValidation m_CharacterValidation = CharacterValidation.None;
        [SerializeField] LineType m_LineType = LineType.SingleLine;
        [SerializeField] int m_CharacterLimit;
        [SerializeField] char m_AsteriskChar = '*';
        [SerializeField] bool m_ReadOnly;
        [SerializeField] protected string m_Text = "";
        SubmitEvent m_OnEndEdit = new SubmitEvent();
        OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        OnValidateInput m_OnValidateInput;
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
        public Graphic placeholder { get { return m_Placeholder; } set { m_Placeholder = value; UpdateLabel(); } }
        public ContentType contentType { get { return m_ContentType; } set { m_ContentType = value; EnforceContentType(); } }
        public InputType inputType { get { return m_InputType; } set { m_InputType = value; m_ContentType = ContentType.Custom; UpdateLabel(); } }
        public CharacterValidation characterValidation { get { return m_CharacterValidation; } set { m_CharacterValidation = value; m_ContentType = ContentType.Custom; } }
        public LineType lineType { get { return m_LineType; } set { m_LineType = value; m_ContentType = ContentType.Custom; } }
        public bool multiLine { get { return m_LineType != LineType.SingleLine; } }
        public char asteriskChar { get { return m_AsteriskChar; } set { m_AsteriskChar = value; UpdateLabel(); } }
        public bool readOnly { get { return m_ReadOnly; } set { m_ReadOnly = value; } }
        public int characterLimit
        {
            get { return m_CharacterLimit; }
            set { m_CharacterLimit = Math.Max(0, value); if (m_CharacterLimit > 0 && m_Text.Length > m_CharacterLimit) text = m_Text.Substring(0, m_CharacterLimit); }
        }
        public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }
        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        [Obsolete("onValueChange has been renamed to onValueChanged")]
        public OnChangeEvent onValueChange { get { return onValueChanged; } set { onValueChanged = value; } }
        public OnValidateInput onValidateInput { get { return m_OnValidateInput; } set { m_OnValidateInput = value; } }
        public bool isFocused { get { return focused; } }

        public string text
        {
            get { return m_Text; }
            set
            {
                var v = (value ?? "").Replace("\0", "");
                if (m_LineType == LineType.SingleLine) v = v.Replace("\n", "").Replace("\t", "");
                if (m_OnValidateInput != null || m_CharacterValidation != CharacterValidation.None)
                {
                    var sb = new System.Text.StringBuilder();
                    foreach (char ch in v)
                    {
                        char c = m_OnValidateInput != null ? m_OnValidateInput(sb.ToString(), sb.Length, ch) : Validate(sb.ToString(), sb.Length, ch);
                        if (c != 0) sb.Append(c);
                    }
                    v = sb.ToString();
                }
                if (m_CharacterLimit > 0 && v.Length > m_CharacterLimit) v = v.Substring(0, m_CharacterLimit);
                if (v == m_Text) return;
                m_Text = v;
                UpdateLabel();
                m_OnValueChanged.Invoke(m_Text);
            }
        }

        void EnforceContentType()
        {
            switch (m_ContentType)
            {
                case ContentType.Standard: m_InputType = InputType.Standard; m_CharacterValidation = CharacterValidation.None; break;
                case ContentType.Autocorrected: m_InputType = InputType.AutoCorrect; m_CharacterValidation = CharacterValidation.None; break;
                case ContentType.IntegerNumber: m_LineType = LineType.SingleLine; m_InputType = InputType.Standard; m_CharacterValidation = CharacterValidation.Integer; break;
                case ContentType.DecimalNumber: m_LineType = LineType.SingleLine; m_InputType = InputType.Standard; m_CharacterValidation = CharacterValidation.Decimal; break;
                case ContentType.Alphanumeric: m_LineType = LineType.SingleLine; m_InputType = InputType.Standard; m_CharacterValidation = CharacterValidation.Alphanumeric; break;
                case ContentType.Name: m_LineType = LineType.SingleLine; m_InputType = InputType.Standard; m_CharacterValidation = CharacterValidation.Name; break;
                case ContentType.EmailAddress: m_LineType = LineType.SingleLine; m_InputType = InputType.Standard; m_CharacterValidation = CharacterValidation.EmailAddress; break;
                case ContentType.Password: m_LineType = LineType.SingleLine; m_InputType = InputType.Password; m_CharacterValidation = CharacterValidation.None; break;
                case ContentType.Pin: m_LineType = LineType.SingleLine; m_InputType = InputType.Password; m_CharacterValidation = CharacterValidation.Integer; break;
            }
            text = m_Text;
            UpdateLabel();
        }

        // The character to add at pos (or 0 to drop it) under the character validation.
        protected char Validate(string s, int pos, char ch)
        {
            bool letter = ch >= 'A' && ch <= 'Z' || ch >= 'a' && ch <= 'z', digit = ch >= '0' && ch <= '9';
            char prev = pos > 0 ? s[pos - 1] : ' ';
            switch (m_CharacterValidation)
            {
                case CharacterValidation.None: return ch;
                case CharacterValidation.Integer:
                case CharacterValidation.Decimal:
                    if (digit) return ch;
                    if (ch == '-' && pos == 0 && !s.Contains("-")) return ch;
                    if (ch == '.' && m_CharacterValidation == CharacterValidation.Decimal && !s.Contains(".")) return ch;
                    return (char)0;
                case CharacterValidation.Alphanumeric: return letter || digit ? ch : (char)0;
                case CharacterValidation.Name:
                    if (char.IsLetter(ch)) return prev == ' ' ? char.ToUpper(ch) : char.IsLetter(prev) ? char.ToLower(ch) : ch;
                    if (ch == ' ' && pos > 0 && prev != ' ' && prev != '\'') return ch;
                    if (ch == '\'' && pos > 0 && char.IsLetter(prev) && !s.Contains("'")) return ch;
                    return (char)0;
                case CharacterValidation.EmailAddress:
                    if (letter || digit) return ch;
                    if (ch == '@') return s.IndexOf('@') == -1 ? ch : (char)0;
                    if ("!#$%&'*+-/=?^_`{|}~".IndexOf(ch) != -1) return ch;
                    if (ch == '.') return pos > 0 && prev != '.' && prev != '@' ? ch : (char)0;
                    return (char)0;
            }
            return ch;
        }

        void UpdateLabel()
        {
            if (m_TextComponent != null)
                m_TextComponent.text = m_InputType == InputType.Password ? new string(m_AsteriskChar, m_Text.Length) : m_Text;
            if (m_Placeholder != null) m_Placeholder.enabled = string.IsNullOrEmpty(m_Text);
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
        public virtual void OnSubmit(BaseEventData eventData)
        {
            if (!IsActive() || !IsInteractable()) return;
            if (focused) DeactivateInputField(); else ActivateInputField();
        }
    }
}
