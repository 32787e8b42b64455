/*
 * Caches the image, text and container references of one list item by finding fixed child paths
 * under the item's transform. Code that fills the item can then reach them directly.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ClimbSystemItemComponent : ComponentBase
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
        public Text layer_Txt;
        [HideInInspector]
        public GameObject tran;
        public ClimbSystemItemComponent(Transform transform):base(transform)
        {
            icon_Bg = mTransform.Find("Tran/Icon_Bg").GetComponent<Image>();
            icon_Ima = mTransform.Find("Tran/Icon_Ima").GetComponent<Image>();
            // The lock image is a child of the icon image, not of "Tran". Moving or hiding the
            // icon therefore also moves or hides the lock.
            lock_Ima = mTransform.Find("Tran/Icon_Ima/lock_Ima").GetComponent<Image>();
            hD_Ima = mTransform.Find("Tran/HD_Ima").GetComponent<Image>();
            name_Txt = mTransform.Find("Tran/Name_Txt").GetComponent<Text>();
            layer_Txt = mTransform.Find("Tran/Layer_Txt").GetComponent<Text>();
            // The "Tran" container is kept as a GameObject, so it can be switched on or off as a
            // whole.
            tran = mTransform.Find("Tran").gameObject;
        }
    }
}
