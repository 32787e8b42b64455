/*
 * Dropdown subclass with no added members.
 */
using UnityEngine.UI;

namespace HotUpdate.UIExtern
{
    public class UIDropDownItem:Dropdown
    {
        
    }
}
