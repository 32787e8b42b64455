// Stand-in for Unity: UnityEngine.UI.InputField; text set by code is validated, cut to characterLimit, shown in its label and raises onValueChanged; leaving the field raises onEndEdit.
using System;
using System.Text;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable, IPointerClickHandler, ISubmitHandler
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

        public enum InputType
        {
            Standard = 0,
            AutoCorrect = 1,
            Password = 2
        }

        public enum CharacterValidation
        {
            None = 0,
            Integer = 1,
            Decimal = 2,
            Alphanumeric = 3,
            Name = 4,
            EmailAddress = 5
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
        public class EndEditEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        private string textValue = "";
        private int characterLimitValue;
        private ContentType contentTypeValue = ContentType.Standard;
        private LineType lineTypeValue = LineType.SingleLine;
        private CharacterValidation validationValue = CharacterValidation.None;
        private InputType inputTypeValue = InputType.Standard;
        private bool focused;
        private int caret;
        private OnChangeEvent valueChanged = new OnChangeEvent();
        private SubmitEvent endEdit = new SubmitEvent();
        private SubmitEvent submit = new SubmitEvent();

        /// <summary>The label, under the name Unity serializes it by (view data names it so).</summary>
        private Text m_TextComponent;
        private Graphic placeholderValue;

        /// <summary>The label showing the text.</summary>
        public Text textComponent
        {
            // When no label is set, the getter fills one from Placeholders.Grow, whereas Unity's
            // textComponent returns null until one is assigned.
            get => m_TextComponent ??= Placeholders.Grow<Text>(this, "Text");
            set
            {
                m_TextComponent = value;
                UpdateLabel();
            }
        }

        /// <summary>The graphic shown while the text is empty.</summary>
        public Graphic placeholder
        {
            // When no placeholder is set, the getter fills one from Placeholders.Grow, whereas
            // Unity's placeholder returns null until one is assigned.
            get => placeholderValue ??= Placeholders.Grow<Text>(this, "Placeholder");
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

        public OnValidateInput onValidateInput { get; set; }

        public char asteriskChar { get; set; } = '*';

        public bool readOnly { get; set; }

        /// <summary>Whether the on-screen keyboard hides its own input line (there is no on-screen keyboard here).</summary>
        public bool shouldHideMobileInput { get; set; }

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
                switch (value)
                {
                    case ContentType.IntegerNumber:
                    case ContentType.Pin:
                        validationValue = CharacterValidation.Integer;
                        break;
                    case ContentType.DecimalNumber:
                        validationValue = CharacterValidation.Decimal;
                        break;
                    case ContentType.Alphanumeric:
                        validationValue = CharacterValidation.Alphanumeric;
                        break;
                    case ContentType.Name:
                        validationValue = CharacterValidation.Name;
                        break;
                    case ContentType.EmailAddress:
                        validationValue = CharacterValidation.EmailAddress;
                        break;
                    case ContentType.Custom:
                        break;
                    default:
                        validationValue = CharacterValidation.None;
                        break;
                }
                // Autocorrected gets InputType.Standard here, where Unity gives AutoCorrect, and
                // Password keeps the current line type, where Unity forces SingleLine.
                inputTypeValue = value == ContentType.Password || value == ContentType.Pin ? InputType.Password : InputType.Standard;
                if (value == ContentType.Standard || value == ContentType.Autocorrected || value == ContentType.Password)
                    return;
                lineTypeValue = LineType.SingleLine;
            }
        }

        public CharacterValidation characterValidation
        {
            get => validationValue;
            set
            {
                validationValue = value;
                contentTypeValue = ContentType.Custom;
            }
        }

        public LineType lineType
        {
            get => lineTypeValue;
            // Unity's setter also switches a Standard or Autocorrected content type to Custom;
            // this one only stores the value.
            set => lineTypeValue = value;
        }

        public InputType inputType
        {
            get => inputTypeValue;
            // Unity's setter also switches the content type to Custom; this one only stores the
            // value.
            set => inputTypeValue = value;
        }

        public bool multiLine => lineTypeValue != LineType.SingleLine;

        public int caretPosition
        {
            get => caret;
            set => caret = Mathf.Clamp(value, 0, textValue.Length);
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
            if (onValidateInput != null || validationValue != CharacterValidation.None)
            {
                var sb = new StringBuilder();
                foreach (char ch in value)
                {
                    // Unity validates only the first characterLimit characters of the input, so
                    // with a limit of 3 and Integer validation "a1b2c3" gives "1" there; here the
                    // whole input is validated before the cut, which gives "123".
                    char c = onValidateInput != null ? onValidateInput(sb.ToString(), sb.Length, ch) : Validate(sb.ToString(), sb.Length, ch);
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
            if (caret > textValue.Length)
                caret = textValue.Length;
            UpdateLabel();
            if (sendCallback)
                valueChanged.Invoke(textValue);
        }

        /// <summary>Whether the character may be added at the position under the field's validation (0 when not).</summary>
        protected char Validate(string text, int pos, char ch) => InputValidation.Validate(validationValue, text, pos, ch);

        /// <summary>The label shows the text (masked for a password); the placeholder shows while it is empty.</summary>
        public void ForceLabelUpdate() => UpdateLabel();

        private void UpdateLabel()
        {
            var label = textComponent;
            if (label != null)
                label.text = inputTypeValue == InputType.Password ? new string(asteriskChar, textValue.Length) : textValue;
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

        /// <summary>Gives the field the keyboard focus (the caret goes to the end).</summary>
        public void ActivateInputField()
        {
            if (!IsActive() || !IsInteractable() || focused)
                return;
            // Unity only flags the field and focuses it on its next update, so isFocused stays
            // false until then; here the focus is immediate.
            focused = true;
            caret = textValue.Length;
        }

        /// <summary>Takes the focus away; a field that had it raises onEndEdit.</summary>
        public void DeactivateInputField()
        {
            if (!focused)
                return;
            focused = false;
            endEdit.Invoke(textValue);
        }

        /// <summary>
        /// The shift argument is ignored; in Unity, shift extends the selection instead of moving
        /// the whole caret.
        /// </summary>
        public void MoveTextEnd(bool shift) => caret = textValue.Length;

        public void MoveTextStart(bool shift) => caret = 0;

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            ActivateInputField();
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            DeactivateInputField();
            base.OnDeselect(eventData);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;
            ActivateInputField();
        }

        /// <summary>Enter: raises onSubmit and leaves the field.</summary>
        public virtual void OnSubmit(BaseEventData eventData)
        {
            if (!IsActive() || !IsInteractable())
                return;
            // Unity's OnSubmit only starts editing an unfocused field; it neither raises onSubmit
            // nor ends editing of a focused one.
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
