/*
 * Looks up the images, texts and container object of one list item under fixed child paths of its
 * transform. The code that fills the item can then set them directly.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ActivitySystemItemComponent : ComponentBase
    {
        [HideInInspector]
        public Image icon_Bg;
        [HideInInspector]
        public Image icon_Ima;
        [HideInInspector]
        public Image hD_Ima;
        [HideInInspector]
        public Text name_Txt;
        [HideInInspector]
        public Text time;
        [HideInInspector]
        public GameObject tran;
        public ActivitySystemItemComponent(Transform transform):base(transform)
        {
            // Each path sits under "Tran", so the prefab needs every one of these children at
            // exactly these paths. If Find returns null, the GetComponent call on it throws.
            icon_Bg = mTransform.Find("Tran/Icon_Bg").GetComponent<Image>();
            icon_Ima = mTransform.Find("Tran/Icon_Ima").GetComponent<Image>();
            hD_Ima = mTransform.Find("Tran/HD_Ima").GetComponent<Image>();
            name_Txt = mTransform.Find("Tran/Name_Txt").GetComponent<Text>();
            time = mTransform.Find("Tran/Time").GetComponent<Text>();
            tran = mTransform.Find("Tran").gameObject;
        }
    }
}
