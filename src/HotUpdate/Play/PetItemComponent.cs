/*
 * Binds, in its constructor, the images, texts and info group of one item view by fixed child
 * paths and keeps them in public fields. A missing child makes Transform.Find return null, so the
 * chained call throws and the item cannot be built.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play {
    public class PetItemComponent : ComponentBase {
        [HideInInspector]
        public Image itemBg_Ima;
        [HideInInspector]
        public Image itemIcon_ima;
        [HideInInspector]
        public Image selected_Ima;
        [HideInInspector]
        public Image itemLock_Ima;
        [HideInInspector]
        public Image image;
        [HideInInspector]
        public Image wuxing_Img;
        [HideInInspector]
        public Image itemUse_Ima;
        [HideInInspector]
        public Image canMerge_Ima;
        [HideInInspector]
        public Image canUp_Ima;
        [HideInInspector]
        public Image lvGrp;
        [HideInInspector]
        public Image matPro_Grp;
        [HideInInspector]
        public Image fillArea;
        [HideInInspector]
        public Text lv_Txt;
        [HideInInspector]
        public Text pro_Txt;
        [HideInInspector]
        public GameObject info_Grp;

        public PetItemComponent(Transform transform) : base(transform) {
            // Paths are resolved relative to mTransform from ComponentBase.
            itemBg_Ima = mTransform.Find("ItemBg_Ima").GetComponent<Image>();
            itemIcon_ima = mTransform.Find("ItemIcon_ima").GetComponent<Image>();
            selected_Ima = mTransform.Find("Selected_Ima").GetComponent<Image>();
            itemLock_Ima = mTransform.Find("ItemLock_Ima").GetComponent<Image>();
            // This image is a child of the lock image's object, so it is hidden whenever that
            // parent object is deactivated.
            image = mTransform.Find("ItemLock_Ima/Image").GetComponent<Image>();
            wuxing_Img = mTransform.Find("Wuxing_Img").GetComponent<Image>();
            // The badges and the level and progress groups all sit under Info_Grp, so deactivating
            // info_Grp hides every one of them.
            itemUse_Ima = mTransform.Find("Info_Grp/ItemUse_Ima").GetComponent<Image>();
            canMerge_Ima = mTransform.Find("Info_Grp/CanMerge_Ima").GetComponent<Image>();
            canUp_Ima = mTransform.Find("Info_Grp/CanUp_Ima").GetComponent<Image>();
            lvGrp = mTransform.Find("Info_Grp/LvGrp").GetComponent<Image>();
            matPro_Grp = mTransform.Find("Info_Grp/MatPro_Grp").GetComponent<Image>();
            // fillArea and pro_Txt both live inside MatPro_Grp.
            fillArea = mTransform.Find("Info_Grp/MatPro_Grp/FillArea").GetComponent<Image>();
            lv_Txt = mTransform.Find("Info_Grp/LvGrp/Lv_Txt").GetComponent<Text>();
            pro_Txt = mTransform.Find("Info_Grp/MatPro_Grp/Pro_Txt").GetComponent<Text>();
            info_Grp = mTransform.Find("Info_Grp").gameObject;
        }
    }
}
