/*
 * Resolves the widgets of one shop cell, all under a child named Trans, once at construction. It
 * keeps them in public fields that MysteriousShopItem reads and toggles in Refresh. Because every
 * widget sits beneath Trans, rotating that node in DoOverturn turns the whole visible cell while
 * the root stays put. If a path is missing, Transform.Find returns null and the GetComponent call
 * after it throws.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using AOT;

namespace HotUpdate.Play
{
    public class MysteriousShopItemComponent : ComponentBase
    {
        /// <summary>
        /// The only button in this lookup; MysteriousShopItem points its click at the prize's item
        /// details, separate from the root's buy button.
        /// </summary>
        [HideInInspector]
        public S3Button itemIcon;
        [HideInInspector]
        public Image advertIcon;
        [HideInInspector]
        public Image bg;
        [HideInInspector]
        public Image mask;
        [HideInInspector]
        public Image discount;
        [HideInInspector]
        public Image free;
        /// <summary>
        /// Its GameObject is what MysteriousShopItem registers with HDManager in OnRegister.
        /// </summary>
        [HideInInspector]
        public Image hD;
        [HideInInspector]
        public Image costIcon;
        /// <summary>
        /// The node that DoOverturn rotates; it is the parent of every other widget here.
        /// </summary>
        [HideInInspector]
        public GameObject trans;
        [HideInInspector]
        public Text name;
        [HideInInspector]
        public Text advertTxt;
        [HideInInspector]
        public Text overTxt;
        [HideInInspector]
        public Text costNum;
        [HideInInspector]
        public Text freeTxt1;
        [HideInInspector]
        public Text freeTxt2;
        [HideInInspector]
        public Text discountTxt;
        /// <summary>
        /// Shows remaining/total for a purchase limit or free-times cap, and is hidden when neither
        /// is set.
        /// </summary>
        [HideInInspector]
        public Text limitTxt;
        [HideInInspector]
        public Text itemNum;
        public MysteriousShopItemComponent(Transform transform) : base(transform)
        {
            itemIcon = mTransform.Find("Trans/ItemIcon").GetComponent<S3Button>();
            advertIcon = mTransform.Find("Trans/AdvertIcon").GetComponent<Image>();
            bg = mTransform.Find("Trans/Bg").GetComponent<Image>();
            mask = mTransform.Find("Trans/Mask").GetComponent<Image>();
            discount = mTransform.Find("Trans/Discount").GetComponent<Image>();
            free = mTransform.Find("Trans/Free").GetComponent<Image>();
            hD = mTransform.Find("Trans/HD").GetComponent<Image>();
            costIcon = mTransform.Find("Trans/CostIcon").GetComponent<Image>();
            trans = mTransform.Find("Trans").gameObject;
            name = mTransform.Find("Trans/Name").GetComponent<Text>();
            advertTxt = mTransform.Find("Trans/AdvertTxt").GetComponent<Text>();
            overTxt = mTransform.Find("Trans/OverTxt").GetComponent<Text>();
            costNum = mTransform.Find("Trans/CostNum").GetComponent<Text>();
            freeTxt1 = mTransform.Find("Trans/FreeTxt1").GetComponent<Text>();
            freeTxt2 = mTransform.Find("Trans/FreeTxt2").GetComponent<Text>();
            discountTxt = mTransform.Find("Trans/DiscountTxt").GetComponent<Text>();
            limitTxt = mTransform.Find("Trans/LimitTxt").GetComponent<Text>();
            itemNum = mTransform.Find("Trans/ItemNum").GetComponent<Text>();
        }
    }
}
