// Stand-in for Unity: TMPro.TMP_InputField; text set by code is validated, cut to characterLimit, shown in its TMP label and raises onValueChanged; leaving the field raises onEndEdit.
using System;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_InputField : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public enum ContentType
        {
            Standard = 0,
            Autocorrected = 1,
            IntegerNumber = 2,
            DecimalNumber = 3,
            Alphanumeric = 4,
            Name = 5,
            EmailAddress = 6,
            Password = 7,
            Pin = 8,
            Custom = 9
        }

        public enum LineType
        {
            SingleLine = 0,
            MultiLineSubmit = 1,
            MultiLineNewline = 2
        }

        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class SelectionEvent : UnityEvent<string>
        {
        }

        private string textValue = "";
        private int characterLimitValue;
        private ContentType contentTypeValue = ContentType.Standard;
        private LineType lineTypeValue = LineType.SingleLine;
        private bool focused;
        private int caret;
        private int selectionAnchor;
        private int selectionFocus;
        private TMP_Text textComponentValue;
        private Graphic placeholderValue;
        private OnChangeEvent valueChanged = new OnChangeEvent();
        private SubmitEvent endEdit = new SubmitEvent();
        private SubmitEvent submit = new SubmitEvent();
        private SelectionEvent selected = new SelectionEvent();
        private SelectionEvent deselected = new SelectionEvent();

        /// <summary>The label showing the text.</summary>
        public TMP_Text textComponent
        {
            // Unity returns null for a label that was never assigned. This getter instead fills
            // the field on first read with a TextMeshProUGUI from Placeholders.Grow at "Text
            // Area/Text", so UpdateLabel has a label to write to.
            get => textComponentValue ??= Placeholders.Grow<TextMeshProUGUI>(this, "Text Area/Text");
            set
            {
                textComponentValue = value;
                UpdateLabel();
            }
        }

        /// <summary>The graphic shown while the text is empty.</summary>
        public Graphic placeholder
        {
            // Unlike Unity, an unassigned placeholder is filled on first read from
            // Placeholders.Grow at "Text Area/Placeholder", not left null.
            get => placeholderValue ??= Placeholders.Grow<TextMeshProUGUI>(this, "Text Area/Placeholder");
            set
            {
                placeholderValue = value;
                UpdateLabel();
            }
        }

        public OnChangeEvent onValueChanged
        {
            get => valueChanged;
            set => valueChanged = value;
        }

        public SubmitEvent onEndEdit
        {
            get => endEdit;
            set => endEdit = value;
        }

        public SubmitEvent onSubmit
        {
            get => submit;
            set => submit = value;
        }

        public SelectionEvent onSelect
        {
            get => selected;
            set => selected = value;
        }

        public SelectionEvent onDeselect
        {
            get => deselected;
            set => deselected = value;
        }

        public OnValidateInput onValidateInput { get; set; }

        public bool readOnly { get; set; }

        public char asteriskChar { get; set; } = '*';

        public bool isFocused => focused;

        public int characterLimit
        {
            get => characterLimitValue;
            set
            {
                characterLimitValue = Math.Max(0, value);
                if (characterLimitValue > 0 && textValue.Length > characterLimitValue)
                    text = textValue.Substring(0, characterLimitValue);
            }
        }

        public ContentType contentType
        {
            get => contentTypeValue;
            set
            {
                contentTypeValue = value;
                if (value != ContentType.Standard && value != ContentType.Autocorrected && value != ContentType.Password && value != ContentType.Custom)
                    lineTypeValue = LineType.SingleLine;
            }
        }

        public LineType lineType
        {
            get => lineTypeValue;
            // The setter only stores the value. TMP's setter also switches a Standard or
            // Autocorrected contentType to Custom, which this stub never does.
            set => lineTypeValue = value;
        }

        public int caretPosition
        {
            get => caret;
            set => caret = Mathf.Clamp(value, 0, textValue.Length);
        }

        public int selectionStringAnchorPosition
        {
            get => selectionAnchor;
            set => selectionAnchor = Mathf.Clamp(value, 0, textValue.Length);
        }

        public int selectionStringFocusPosition
        {
            get => selectionFocus;
            set => selectionFocus = Mathf.Clamp(value, 0, textValue.Length);
        }

        private InputField.CharacterValidation Validation
        {
            get
            {
                switch (contentTypeValue)
                {
                    case ContentType.IntegerNumber:
                    case ContentType.Pin:
                        return InputField.CharacterValidation.Integer;
                    case ContentType.DecimalNumber:
                        return InputField.CharacterValidation.Decimal;
                    case ContentType.Alphanumeric:
                        return InputField.CharacterValidation.Alphanumeric;
                    case ContentType.Name:
                        return InputField.CharacterValidation.Name;
                    case ContentType.EmailAddress:
                        return InputField.CharacterValidation.EmailAddress;
                    default:
                        return InputField.CharacterValidation.None;
                }
            }
        }

        public string text
        {
            get => textValue;
            set => SetText(value, true);
        }

        public void SetTextWithoutNotify(string input) => SetText(input, false);

        protected virtual void SetText(string value, bool sendCallback)
        {
            value ??= "";
            if (textValue == value)
                return;
            value = value.Replace("\0", string.Empty);
            if (lineTypeValue == LineType.SingleLine)
                value = value.Replace("\n", "").Replace("\t", "");
            var validation = Validation;
            if (onValidateInput != null || validation != InputField.CharacterValidation.None)
            {
                var sb = new StringBuilder();
                foreach (char ch in value)
                {
                    char c = onValidateInput != null ? onValidateInput(sb.ToString(), sb.Length, ch) : InputValidation.Validate(validation, sb.ToString(), sb.Length, ch);
                    if (c != 0)
                        sb.Append(c);
                }
                value = sb.ToString();
            }
            if (characterLimitValue > 0 && value.Length > characterLimitValue)
                value = value.Substring(0, characterLimitValue);
            if (textValue == value)
                return;
            textValue = value;
            caret = Math.Min(caret, textValue.Length);
            selectionAnchor = Math.Min(selectionAnchor, textValue.Length);
            selectionFocus = Math.Min(selectionFocus, textValue.Length);
            UpdateLabel();
            if (sendCallback)
                valueChanged.Invoke(textValue);
        }

        /// <summary>The label shows the text (masked for a password or pin); the placeholder shows while it is empty.</summary>
        public void ForceLabelUpdate() => UpdateLabel();

        private void UpdateLabel()
        {
            var label = textComponent;
            if (label != null)
                label.text = contentTypeValue == ContentType.Password || contentTypeValue == ContentType.Pin ? new string(asteriskChar, textValue.Length) : textValue;
            var hint = placeholder;
            if (hint != null)
                hint.enabled = string.IsNullOrEmpty(textValue);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            UpdateLabel();
        }

        protected override void OnDisable()
        {
            DeactivateInputField();
            base.OnDisable();
        }

        public void ActivateInputField()
        {
            if (!IsActive() || !IsInteractable() || focused)
                return;
            // Focus is taken at once, so isFocused is true before this returns. TMP only flags the
            // field here and focuses it on its next LateUpdate.
            focused = true;
            // The caret and both selection ends go to the end of the text, leaving nothing
            // selected. TMP, by default (onFocusSelectAll), selects the whole text on focus.
            caret = selectionAnchor = selectionFocus = textValue.Length;
        }

        /// <summary>Takes the focus away; a field that had it raises onEndEdit.</summary>
        public void DeactivateInputField(bool clearSelection = false)
        {
            // clearSelection is ignored in this stub, so the caret and selection indices keep
            // their values after focus is lost.
            if (!focused)
                return;
            focused = false;
            endEdit.Invoke(textValue);
        }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            selected.Invoke(textValue);
            ActivateInputField();
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            DeactivateInputField();
            deselected.Invoke(textValue);
            base.OnDeselect(eventData);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;
            ActivateInputField();
        }

        public virtual void OnSubmit(BaseEventData eventData)
        {
            if (!IsActive() || !IsInteractable())
                return;
            if (focused)
            {
                submit.Invoke(textValue);
                DeactivateInputField();
            }
            else
                ActivateInputField();
        }
    }
}
