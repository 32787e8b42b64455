/*
 * Caches the parts of one slot element. These are an AddBtn image with its AddIma child, and an
 * Info group holding hp, background, icon, star and quality visuals plus a Mask with a Time text.
 * There is also a Hot image with its icon and number. The constructor only resolves these
 * references under mTransform and does not choose between the AddBtn and Info groups.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    public class StrongholdManageActorItemComponent : ComponentBase
    {
        [HideInInspector]
        public Image addBtn;
        [HideInInspector]
        public Image addIma;
        [HideInInspector]
        public Image info;
        [HideInInspector]
        public Image hp_ima;
        [HideInInspector]
        public Image bg;
        [HideInInspector]
        public Image icon;
        [HideInInspector]
        public Image star;
        [HideInInspector]
        public Image mask;
        [HideInInspector]
        public Image hot;
        [HideInInspector]
        public Image hotIcon;
        [HideInInspector]
        public Text starTxt;
        [HideInInspector]
        public Text quaTxt;
        [HideInInspector]
        public Text time;
        [HideInInspector]
        public Text hotNum;
        public StrongholdManageActorItemComponent(Transform transform) : base(transform)
        {
            // AddBtn is fetched as an Image, not an S3Button, so this class holds no button
            // component for it.
            addBtn = mTransform.Find("AddBtn").GetComponent<Image>();
            addIma = mTransform.Find("AddBtn/AddIma").GetComponent<Image>();
            info = mTransform.Find("Info").GetComponent<Image>();
            hp_ima = mTransform.Find("Info/hp_ima").GetComponent<Image>();
            bg = mTransform.Find("Info/bg").GetComponent<Image>();
            // hp_ima, bg and icon are looked up by their lower-case node names, and Transform.Find
            // matches names case-sensitively, so these paths must keep that spelling.
            icon = mTransform.Find("Info/icon").GetComponent<Image>();
            star = mTransform.Find("Info/Star").GetComponent<Image>();
            mask = mTransform.Find("Info/Mask").GetComponent<Image>();
            hot = mTransform.Find("Hot").GetComponent<Image>();
            hotIcon = mTransform.Find("Hot/HotIcon").GetComponent<Image>();
            starTxt = mTransform.Find("Info/Star/StarTxt").GetComponent<Text>();
            quaTxt = mTransform.Find("Info/QuaTxt").GetComponent<Text>();
            // time is nested under Mask inside Info, so it shows only while both the Info and Mask
            // GameObjects are active.
            time = mTransform.Find("Info/Mask/Time").GetComponent<Text>();
            hotNum = mTransform.Find("Hot/HotNum").GetComponent<Text>();
        }
    }
}
