/*
 * Looks up the images and texts of one shop list item under fixed child paths of its transform.
 * Code that fills the item then uses them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ShopSystemItemComponent : ComponentBase
    {
        [HideInInspector]
        public Image bg;
        [HideInInspector]
        public Image icon;
        [HideInInspector]
        public Image hD;
        [HideInInspector]
        public Text hdCount;
        [HideInInspector]
        public Text name_Txt;
        [HideInInspector]
        public Text time_Txt;
        public ShopSystemItemComponent(Transform transform):base(transform)
        {
            bg = mTransform.Find("Bg").GetComponent<Image>();
            icon = mTransform.Find("Icon").GetComponent<Image>();
            hD = mTransform.Find("HD").GetComponent<Image>();
            // The count text is a child of "HD", so hiding that object also hides the count.
            hdCount = mTransform.Find("HD/HdCount").GetComponent<Text>();
            name_Txt = mTransform.Find("Name_Txt").GetComponent<Text>();
            time_Txt = mTransform.Find("Time_Txt").GetComponent<Text>();
        }
    }
}
