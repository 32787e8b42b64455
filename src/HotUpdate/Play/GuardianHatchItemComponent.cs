/*
 * Caches references to the widgets of one guardian hatch list entry. Each reference is looked up
 * once, by a fixed child path under the transform passed to the constructor. The constructor is
 * the only code here and the only place the fields are set; callers then use the public fields
 * directly. Everything hangs under Trans, which holds Bg, an Icon group, an Info group with the
 * coin and upgrade buttons and a progress bar, and Lock_Grp.
 */
namespace HotUpdate.Play
{
    using System;
    using UnityEngine;
    using UnityEngine.UI;
    using DG.Tweening;
    using HotUpdate.UIExtern;

    public class GuardianHatchItemComponent : ComponentBase
    {
        /// <summary>
        /// HideInInspector hides these public fields from Unity's Inspector; each one is assigned
        /// in the constructor by path lookup.
        /// </summary>
        [HideInInspector]
        public S3Button coin;
        [HideInInspector]
        public S3Button upgradBtn;
        [HideInInspector]
        public Image lightBar;
        [HideInInspector]
        public Image bg;
        [HideInInspector]
        public Image icon;
        [HideInInspector]
        public Image icon_Ima;
        /// <summary>
        /// Typed as Image even though the name ends in _Txt; the number itself is the Text child
        /// Num_Txt, held in num_Txt.
        /// </summary>
        [HideInInspector]
        public Image numBg_Txt;
        [HideInInspector]
        public Image fulIma;
        [HideInInspector]
        public Image coin_Ima;
        [HideInInspector]
        public Image progress;
        [HideInInspector]
        public Image lock_Ima;
        [HideInInspector]
        public Text progressTxt;
        [HideInInspector]
        public Text coin_Txt;
        [HideInInspector]
        public Text full_Txt;
        [HideInInspector]
        public Text lvTxt;
        [HideInInspector]
        public Text lock_Txt;
        [HideInInspector]
        public Text name_Tex;
        [HideInInspector]
        public Text btn_Tex;
        [HideInInspector]
        public Text num_Txt;
        [HideInInspector]
        public Text add_Tex;
        [HideInInspector]
        public GameObject info;
        [HideInInspector]
        public GameObject lock_Grp;
        [HideInInspector]
        public GameObject trans;
        
        /// <summary>
        /// C# runs base(transform) before this body, so mTransform is read only after the base
        /// constructor. Each Find takes a slash-separated path relative to mTransform, and no
        /// lookup depends on another, so their order doesn't matter. A path with no match makes
        /// Find return null, and the chained call then throws and ends construction.
        /// </summary>
        public GuardianHatchItemComponent(Transform transform) : base(transform)
        {
            coin = mTransform.Find("Trans/Info/Coin").GetComponent<S3Button>();
            upgradBtn = mTransform.Find("Trans/Info/UpgradBtn").GetComponent<S3Button>();
            lightBar = mTransform.Find("Trans/Info/Progress/LightBar").GetComponent<Image>();
            bg = mTransform.Find("Trans/Bg").GetComponent<Image>();
            icon = mTransform.Find("Trans/Icon").GetComponent<Image>();
            icon_Ima = mTransform.Find("Trans/Icon/Icon_Ima").GetComponent<Image>();
            numBg_Txt = mTransform.Find("Trans/Icon/NumBg_Txt").GetComponent<Image>();
            fulIma = mTransform.Find("Trans/Info/FulIma").GetComponent<Image>();
            coin_Ima = mTransform.Find("Trans/Info/Coin/Coin_Ima").GetComponent<Image>();
            progress = mTransform.Find("Trans/Info/Progress").GetComponent<Image>();
            lock_Ima = mTransform.Find("Trans/Lock_Grp/Lock_Ima").GetComponent<Image>();
            progressTxt = mTransform.Find("Trans/Info/ProgressTxt").GetComponent<Text>();
            // Coin_Txt sits directly under Info as a sibling of the Coin button, unlike Coin_Ima,
            // which is a child of Coin.
            coin_Txt = mTransform.Find("Trans/Info/Coin_Txt").GetComponent<Text>();
            full_Txt = mTransform.Find("Trans/Info/Full_Txt").GetComponent<Text>();
            lvTxt = mTransform.Find("Trans/Info/LvTxt").GetComponent<Text>();
            lock_Txt = mTransform.Find("Trans/Lock_Grp/Lock_Txt").GetComponent<Text>();
            name_Tex = mTransform.Find("Trans/Info/Name_Tex").GetComponent<Text>();
            btn_Tex = mTransform.Find("Trans/Info/UpgradBtn/Btn_Tex").GetComponent<Text>();
            num_Txt = mTransform.Find("Trans/Icon/NumBg_Txt/Num_Txt").GetComponent<Text>();
            add_Tex = mTransform.Find("Trans/Info/Add_Tex").GetComponent<Text>();
            info = mTransform.Find("Trans/Info").gameObject;
            lock_Grp = mTransform.Find("Trans/Lock_Grp").gameObject;
            trans = mTransform.Find("Trans").gameObject;
        }
    }
}
