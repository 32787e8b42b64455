/*
 * Binds one guild shop entry: an ItemBg button, background, icon, mask and cost images, and four
 * text labels, all direct children of the entry's root Transform.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using UnityEngine.EventSystems;
using HotUpdate.Play;

namespace HotUpdate.Play 
{
    public class GuildShopItemComponent : ComponentBase 
    {
        [HideInInspector] public S3Button itemBg;
        [HideInInspector] public Image bg;
        [HideInInspector] public Image bgOn;
        [HideInInspector] public Image itemIcon;
        [HideInInspector] public Image mask;
        [HideInInspector] public Image costIcon;
        [HideInInspector] public Text itemNum;
        [HideInInspector] public Text limitTxt;
        [HideInInspector] public Text costNum;
        [HideInInspector] public Text overTxt;

        /// <summary>
        /// Every path is a single name, so each field is a direct child of the Transform passed in.
        /// The constructor must receive the entry's own root, not the list that contains it.
        /// </summary>
        public GuildShopItemComponent(Transform transform)  : base(transform)
        {
            itemBg = mTransform.Find("ItemBg").GetComponent<S3Button>();
            bg = mTransform.Find("Bg").GetComponent<Image>();
            bgOn = mTransform.Find("BgOn").GetComponent<Image>();
            itemIcon = mTransform.Find("ItemIcon").GetComponent<Image>();
            mask = mTransform.Find("Mask").GetComponent<Image>();
            costIcon = mTransform.Find("CostIcon").GetComponent<Image>();
            itemNum = mTransform.Find("ItemNum").GetComponent<Text>();
            limitTxt = mTransform.Find("LimitTxt").GetComponent<Text>();
            costNum = mTransform.Find("CostNum").GetComponent<Text>();
            overTxt = mTransform.Find("OverTxt").GetComponent<Text>();
        }

    }
}
