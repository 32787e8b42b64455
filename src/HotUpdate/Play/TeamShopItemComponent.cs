/*
 * Binds the widgets of one shop entry to typed fields. Every node is a direct child of the entry's
 * own root, so each instance built from the same template resolves its own copies. A missing node
 * makes Find return null, and the constructor throws at that lookup.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate;
using SuperScrollView;
namespace HotUpdate.Play
    {
        public class TeamShopItemComponent: ComponentBase
    {
        [HideInInspector]
        public S3Button itemBg;
        [HideInInspector]
        public Image bg;
        [HideInInspector]
        public Image bgOn;
        [HideInInspector]
        public Image itemIcon;
        [HideInInspector]
        public Image mask;
        [HideInInspector]
        public Image costIcon;
        [HideInInspector]
        public Text itemNum;
        [HideInInspector]
        public Text limitTxt;
        [HideInInspector]
        public Text costNum;
        [HideInInspector]
        public Text overTxt;
        
        /// <summary>
        /// Passes the entry's root to ComponentBase before any lookup, since the Find calls go
        /// through the inherited mTransform.
        /// </summary>
        public TeamShopItemComponent(Transform transform)
        : base(transform)
        {
            itemBg = mTransform.Find(@"ItemBg").GetComponent<S3Button>();
            bg = mTransform.Find(@"Bg").GetComponent<Image>();
            bgOn = mTransform.Find(@"BgOn").GetComponent<Image>();
            itemIcon = mTransform.Find(@"ItemIcon").GetComponent<Image>();
            mask = mTransform.Find(@"Mask").GetComponent<Image>();
            costIcon = mTransform.Find(@"CostIcon").GetComponent<Image>();
            itemNum = mTransform.Find(@"ItemNum").GetComponent<Text>();
            limitTxt = mTransform.Find(@"LimitTxt").GetComponent<Text>();
            costNum = mTransform.Find(@"CostNum").GetComponent<Text>();
            overTxt = mTransform.Find(@"OverTxt").GetComponent<Text>();
        }
    }
    }
