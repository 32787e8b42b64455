/*
 * Finds the background, icon, lock, extra image, name text and "Tran" container of one list item
 * under fixed child paths. Code that fills the item then uses them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class SystemItemComponent : ComponentBase
    {
        [HideInInspector]
        public Image icon_Bg;
        [HideInInspector]
        public Image icon_Ima;
        [HideInInspector]
        public Image lock_Ima;
        [HideInInspector]
        public Image hD_Ima;
        [HideInInspector]
        public Text name_Txt;
        [HideInInspector]
        public GameObject tran;

        public SystemItemComponent(Transform transform) : base(transform)
        {
            icon_Bg = mTransform.Find("Tran/Icon_Bg").GetComponent<Image>();
            icon_Ima = mTransform.Find("Tran/Icon_Ima").GetComponent<Image>();
            // The lock image is nested under the icon image, so it follows the icon's position and
            // visibility.
            lock_Ima = mTransform.Find("Tran/Icon_Ima/lock_Ima").GetComponent<Image>();
            hD_Ima = mTransform.Find("Tran/HD_Ima").GetComponent<Image>();
            name_Txt = mTransform.Find("Tran/Name_Txt").GetComponent<Text>();
            tran = mTransform.Find("Tran").gameObject;
        }
    }
}
