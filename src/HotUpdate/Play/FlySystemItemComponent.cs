/*
 * Gathers the background, wing, icon images and name text of one item from fixed child paths under
 * its transform. Code that fills the item then uses them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class FlySystemItemComponent : ComponentBase
    {
        [HideInInspector]
        public Image icon_Bg;
        [HideInInspector]
        public Image leftWing;
        [HideInInspector]
        public Image rightWing;
        [HideInInspector]
        public Image icon_Ima;
        [HideInInspector]
        public Text name_Txt;
        public FlySystemItemComponent(Transform transform):base(transform)
        {
            // Unlike the other item layouts, these children sit directly under the root with no
            // "Tran" container. Each name must exist there, or GetComponent on the null Find
            // result throws.
            icon_Bg = mTransform.Find("Icon_Bg").GetComponent<Image>();
            leftWing = mTransform.Find("LeftWing").GetComponent<Image>();
            rightWing = mTransform.Find("RightWing").GetComponent<Image>();
            icon_Ima = mTransform.Find("Icon_Ima").GetComponent<Image>();
            name_Txt = mTransform.Find("Name_Txt").GetComponent<Text>();
        }
    }
}
