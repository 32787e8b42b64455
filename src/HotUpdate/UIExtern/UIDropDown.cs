/*
 * Dropdown that colours an option's label with selectedColor while its toggle is on, and restores
 * the remembered normal colour when it turns off. Toggles are hooked only for items whose text
 * colour differs from selectedColor, and that colour is stored in a single field shared by all
 * items.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.UIExtern
{
    public class UIDropDown:Dropdown
    {
        public Color selectedColor = Color.black;
        
        Color textColor = Color.black;
        protected override DropdownItem CreateItem(DropdownItem itemTemplate)
        {
            var item = base.CreateItem(itemTemplate);

            if (item.text.color != selectedColor)
            {
                textColor = item.text.color;
                item.toggle.onValueChanged.AddListener(isOn => OnItemToggleChanged(item, isOn));
            }
            return item;
        }

        void OnItemToggleChanged(DropdownItem sender, bool isOn)
        {
            sender.text.color = isOn ? selectedColor : textColor;
        }
    }
}
