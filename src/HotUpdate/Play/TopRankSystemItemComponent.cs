/*
 * Looks up one item's images, texts, its "Tran" container and a separate tip object with its text,
 * all from fixed child paths. Code that fills the item then uses them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class TopRankSystemItemComponent : ComponentBase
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
        public Text time;
        [HideInInspector]
        public GameObject tran;
        [HideInInspector]
        public GameObject tip;
        [HideInInspector]
        public Text tip_Txt;
        public TopRankSystemItemComponent(Transform transform):base(transform)
        {
            icon_Bg = mTransform.Find("Tran/Icon_Bg").GetComponent<Image>();
            icon_Ima = mTransform.Find("Tran/Icon_Ima").GetComponent<Image>();
            lock_Ima = mTransform.Find("Tran/Icon_Ima/lock_Ima").GetComponent<Image>();
            hD_Ima = mTransform.Find("Tran/HD_Ima").GetComponent<Image>();
            name_Txt = mTransform.Find("Tran/Name_Txt").GetComponent<Text>();
            time = mTransform.Find("Tran/Time").GetComponent<Text>();
            tran = mTransform.Find("Tran").gameObject;
            // "Tip" sits beside "Tran" directly under the root, so it can be shown or hidden on
            // its own, apart from the item body.
            tip = mTransform.Find("Tip").gameObject;
            // The tip text is found relative to the tip object, so its path is "Tip/tipTxt" from
            // the root.
            tip_Txt = tip.transform.Find("tipTxt").GetComponent<Text>();
        }
    }
}
