/*
 * Collects four images of one item from fixed, case-sensitive child paths under its transform.
 * Code that fills the item then uses them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class GodblessSystemItemComponent : ComponentBase
    {
        [HideInInspector]
        public Image bg;
        [HideInInspector]
        public Image icon_group;
        [HideInInspector]
        public Image icon_img;
        [HideInInspector]
        public Image hD;
        public GodblessSystemItemComponent(Transform transform):base(transform)
        {
            // Child names mix cases ("bg", "icon_group", "HD"). Transform.Find matches names
            // exactly, so the prefab must use these spellings.
            bg = mTransform.Find("bg").GetComponent<Image>();
            icon_group = mTransform.Find("icon_group").GetComponent<Image>();
            icon_img = mTransform.Find("icon_img").GetComponent<Image>();
            hD = mTransform.Find("HD").GetComponent<Image>();
        }
    }
}
