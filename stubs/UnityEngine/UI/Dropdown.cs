// Stand-in for Unity: UnityEngine.UI.Dropdown; options and value (clamped, raising onValueChanged, shown in the caption); Show builds the list from the template, picking an item sets the value.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable, IPointerClickHandler, ISubmitHandler, ICancelHandler
    {
        protected internal class DropdownItem : MonoBehaviour, IPointerEnterHandler, ICancelHandler
        {
            private Text textValue;
            private Image imageValue;
            private Toggle toggleValue;

            public Text text
            {
                // A missing label is created as a placeholder child named "Item Label"; in Unity
                // an unassigned item text stays null.
                get => textValue ??= Placeholders.Grow<Text>(this, "Item Label");
                set => textValue = value;
            }

            public Image image
            {
                get => imageValue;
                set => imageValue = value;
            }

            public RectTransform rectTransform => transform as RectTransform;

            public Toggle toggle
            {
                get => toggleValue ??= GetComponent<Toggle>();
                set => toggleValue = value;
            }

            public virtual void OnPointerEnter(PointerEventData eventData)
            {
                if (EventSystem.current != null)
                    EventSystem.current.SetSelectedGameObject(gameObject);
            }

            public virtual void OnCancel(BaseEventData eventData)
            {
                var dropdown = GetComponentInParent<Dropdown>();
                if (dropdown)
                    dropdown.Hide();
            }
        }

        [Serializable]
        public class OptionData
        {
            private string textValue;
            private Sprite imageValue;

            public OptionData()
            {
            }

            public OptionData(string text)
            {
                textValue = text;
            }

            public OptionData(Sprite image)
            {
                imageValue = image;
            }

            public OptionData(string text, Sprite image)
            {
                textValue = text;
                imageValue = image;
            }

            public string text
            {
                get => textValue;
                set => textValue = value;
            }

            public Sprite image
            {
                get => imageValue;
                set => imageValue = value;
            }
        }

        [Serializable]
        public class OptionDataList
        {
            private List<OptionData> optionList = new List<OptionData>();

            public List<OptionData> options
            {
                get => optionList;
                set => optionList = value;
            }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int>
        {
        }

        private List<OptionData> optionList = new List<OptionData>();
        private int valueField;
        private DropdownEvent valueChanged = new DropdownEvent();
        private RectTransform templateValue;
        private Text captionTextValue;
        private Image captionImageValue;
        private Text itemTextValue;
        private Image itemImageValue;
        private GameObject dropdownList;
        private readonly List<DropdownItem> items = new List<DropdownItem>();

        public RectTransform template
        {
            // This getter and the caption getters create a placeholder child ("Template", "Label",
            // "Image") when unassigned; Unity returns the null field, so there Show logs the
            // template error instead.
            get => templateValue ??= Placeholders.Grow<RectTransform>(this, "Template");
            set => templateValue = value;
        }

        public Text captionText
        {
            get => captionTextValue ??= Placeholders.Grow<Text>(this, "Label");
            set
            {
                captionTextValue = value;
                RefreshShownValue();
            }
        }

        public Image captionImage
        {
            get => captionImageValue ??= Placeholders.Grow<Image>(this, "Image");
            set
            {
                captionImageValue = value;
                RefreshShownValue();
            }
        }

        public Text itemText
        {
            get => itemTextValue;
            set => itemTextValue = value;
        }

        public Image itemImage
        {
            get => itemImageValue;
            set => itemImageValue = value;
        }

        public List<OptionData> options
        {
            get => optionList;
            set
            {
                optionList = value ?? new List<OptionData>();
                RefreshShownValue();
            }
        }

        public DropdownEvent onValueChanged
        {
            get => valueChanged;
            set => valueChanged = value;
        }

        public int value
        {
            get => valueField;
            set => Set(value, true);
        }

        public void SetValueWithoutNotify(int input) => Set(input, false);

        private void Set(int v, bool sendCallback)
        {
            if (v == valueField || optionList.Count == 0)
                return;
            valueField = Mathf.Clamp(v, 0, optionList.Count - 1);
            RefreshShownValue();
            if (sendCallback)
                valueChanged.Invoke(valueField);
        }

        protected override void Start()
        {
            base.Start();
            RefreshShownValue();
        }

        /// <summary>Shows the chosen option's text and image in the caption.</summary>
        public void RefreshShownValue()
        {
            var data = optionList.Count > 0 ? optionList[Mathf.Clamp(valueField, 0, optionList.Count - 1)] : new OptionData();
            var caption = captionText;
            if (caption != null)
                caption.text = data.text ?? "";
            if (captionImageValue != null)
            {
                captionImageValue.sprite = data.image;
                captionImageValue.enabled = data.image != null;
            }
        }

        public void AddOptions(List<OptionData> options)
        {
            optionList.AddRange(options);
            RefreshShownValue();
        }

        public void AddOptions(List<string> options)
        {
            foreach (var s in options)
                optionList.Add(new OptionData(s));
            RefreshShownValue();
        }

        public void AddOptions(List<Sprite> options)
        {
            foreach (var s in options)
                optionList.Add(new OptionData(s));
            RefreshShownValue();
        }

        public void ClearOptions()
        {
            optionList.Clear();
            valueField = 0;
            RefreshShownValue();
        }

        public bool IsExpanded => dropdownList != null;

        /// <summary>Opens the list: a copy of the template holding an item (made by CreateItem) for each option, the chosen one on.</summary>
        public void Show()
        {
            if (!IsActive() || !IsInteractable() || dropdownList != null)
                return;
            var tmpl = template;
            if (tmpl == null)
            {
                Debug.LogError("The dropdown template is not assigned. The template needs to be assigned and must have a child GameObject with a Toggle component serving as the item.", this);
                return;
            }
            // Unlike Unity, no blocker is created behind the list, the list gets no sorting canvas
            // of its own and is not moved to stay inside the canvas, and it appears without a
            // fade.
            dropdownList = CreateDropdownList(tmpl.gameObject);
            dropdownList.name = "Dropdown List";
            dropdownList.SetActive(true);
            var itemTemplate = dropdownList.GetComponentInChildren<DropdownItem>(true);
            if (itemTemplate == null)
            {
                // With no Toggle under the copied template, a placeholder Toggle is created at
                // "Viewport/Content/Item"; Unity logs the invalid-template error instead.
                var toggle = dropdownList.GetComponentInChildren<Toggle>(true) ?? Placeholders.Grow<Toggle>(dropdownList.transform, "Viewport/Content/Item");
                if (toggle != null)
                {
                    itemTemplate = toggle.gameObject.AddComponent<DropdownItem>();
                    itemTemplate.toggle = toggle;
                }
            }
            if (itemTemplate == null)
            {
                Debug.LogError("The dropdown template is not valid. The template must have a child GameObject with a Toggle component serving as the item.", tmpl);
                return;
            }
            itemTemplate.gameObject.SetActive(true);
            items.Clear();
            for (int i = 0; i < optionList.Count; i++)
            {
                int index = i;
                var data = optionList[i];
                var item = CreateItem(itemTemplate);
                if (item == null)
                    continue;
                item.gameObject.SetActive(true);
                item.gameObject.name = "Item " + i + (data.text != null ? ": " + data.text : "");
                if (item.text != null)
                    item.text.text = data.text ?? "";
                if (item.image != null)
                {
                    item.image.sprite = data.image;
                    item.image.enabled = data.image != null;
                }
                if (item.toggle != null)
                {
                    item.toggle.isOn = i == valueField;
                    item.toggle.onValueChanged.AddListener(x => OnSelectItem(index));
                }
                items.Add(item);
            }
            itemTemplate.gameObject.SetActive(false);
        }

        protected virtual GameObject CreateDropdownList(GameObject template) => Instantiate(template, transform, false);

        protected virtual void DestroyDropdownList(GameObject dropdownList) => Destroy(dropdownList);

        protected virtual DropdownItem CreateItem(DropdownItem itemTemplate) => Instantiate(itemTemplate, itemTemplate.transform.parent, false);

        protected virtual void DestroyItem(DropdownItem item)
        {
        }

        /// <summary>Closes the list.</summary>
        public void Hide()
        {
            if (dropdownList == null)
                return;
            foreach (var item in items)
                if (item != null)
                    DestroyItem(item);
            items.Clear();
            // The list is destroyed at once and the selection is left as it is; Unity fades the
            // list out, destroys it after the fade, removes the blocker and selects the dropdown
            // again.
            DestroyDropdownList(dropdownList);
            dropdownList = null;
        }

        private void OnSelectItem(int index)
        {
            var toggle = index < items.Count ? items[index].toggle : null;
            if (toggle != null && !toggle.isOn)
                toggle.SetIsOnWithoutNotify(true);
            value = index;
            Hide();
        }

        public virtual void OnPointerClick(PointerEventData eventData) => Show();

        public virtual void OnSubmit(BaseEventData eventData) => Show();

        public virtual void OnCancel(BaseEventData eventData) => Hide();

        protected override void OnDisable()
        {
            Hide();
            base.OnDisable();
        }
    }
}
