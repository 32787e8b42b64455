/*
 * Holds references to the VIP offer pop-up's UI nodes. These cover the close and buy buttons, the
 * current and target level displays, VIP exp, the countdown, the prize and attribute groups, and
 * the bottom toggle group for limited items. Every field is found by a fixed path under mTransform
 * in the constructor. The class therefore depends on that hierarchy staying the same, and it has
 * no behavior of its own.
 */
using HotUpdate.UI;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Playables;
using DG.Tweening;
using System;
using AOT;
using Random = UnityEngine.Random;
using SuperScrollView;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    /// <summary>
    /// mTransform, which every lookup below uses, comes from ComponentBase once base(transform) has
    /// run.
    /// </summary>
    public class ShopVipPopComponent : ComponentBase
    {
        // 关闭按钮
        [HideInInspector]
        public S3Button closeBtn;
        // 购买按钮
        [HideInInspector]
        public S3Button shopBuyBtn;
        // 奖励物品
        [HideInInspector]
        public S3Button prizeItem;
        // 背景图
        [HideInInspector]
        public Image botContianer;
        // 图标
        [HideInInspector]
        public Image expIcon;
        /// <summary>
        /// Image on the Exp group inside the buy button; expIcon and expValue are its children.
        /// </summary>
        [HideInInspector]
        public Image exp;
        // 图标
        [HideInInspector]
        public Image timeIcon;
        /// <summary>
        /// Image on the countdown group; timeIcon and timeTxt are its children.
        /// </summary>
        [HideInInspector]
        public Image time;
        // 组件
        [HideInInspector]
        public Image viewport;
        // 组件
        [HideInInspector]
        public Image line2;
        // 组件
        [HideInInspector]
        public Image line1;
        // 图标
        [HideInInspector]
        public Image toLvIcon;
        // 组件
        [HideInInspector]
        public Image prizeGroup;
        /// <summary>
        /// Image on the Mask node directly under the root.
        /// </summary>
        [HideInInspector]
        public Image mask;
        /// <summary>
        /// Image on ContentPanel/Arrow.
        /// </summary>
        [HideInInspector]
        public Image arrow;
        // 背景图
        [HideInInspector]
        public Image contentPanel;
        // 组件
        [HideInInspector]
        public Image curLvIcon;
        // 发光图标
        [HideInInspector]
        public Image lightIma;
        // 组件
        [HideInInspector]
        public Image vipExpIcon;
        // 组件
        [HideInInspector]
        public Image LimitItemGroupViewportI;
        // 发光图标
        [HideInInspector]
        public Image ToLevelLightImaI;
        // 文本
        [HideInInspector]
        public Text titleTxt2;
        // 文本
        [HideInInspector]
        public Text tipTxt1;
        // 文本
        [HideInInspector]
        public Text expValue;
        // 文本
        [HideInInspector]
        public Text timeTxt;
        // 文本
        [HideInInspector]
        public Text titleTxt;
        // 文本
        [HideInInspector]
        public Text rMBTxt;
        // 文本
        [HideInInspector]
        public Text tipTxt2;
        // 文本
        [HideInInspector]
        public Text toLvTxt;
        // 文本
        [HideInInspector]
        public Text vipExpNum;
        // 文本
        [HideInInspector]
        public Text curLvTxt;
        // 节点
        [HideInInspector]
        public GameObject vipExp;
        // 节点
        [HideInInspector]
        public GameObject attrInfo;
        // 节点
        [HideInInspector]
        public GameObject curLevel;
        // 节点
        [HideInInspector]
        public GameObject attrGroup;
        // 节点
        [HideInInspector]
        public GameObject prizeContent;
        // 节点
        [HideInInspector]
        public GameObject content;
        // 节点
        [HideInInspector]
        public GameObject titleGroup;
        // 节点
        [HideInInspector]
        public GameObject attrContent;
        // 节点
        [HideInInspector]
        public GameObject toLevel;
        // 组件
        [HideInInspector]
        public ToggleGroupEX limitItemGroup;
        // 构造函数
        public ShopVipPopComponent(Transform transform) : base(transform)
        {
            // Paths are relative to the root. If a node is renamed or moved, Find returns null and
            // the GetComponent call throws during construction, so the prefab and these strings
            // must change together.
            closeBtn = mTransform.Find("CloseBtn").GetComponent<S3Button>();
            shopBuyBtn = mTransform.Find("ContentPanel/ShopBuyBtn").GetComponent<S3Button>();
            // Only the single PrizeItem child of PrizeContent is referenced.
            prizeItem = mTransform.Find("ContentPanel/PrizeGroup/PrizeContent/PrizeItem").GetComponent<S3Button>();
            botContianer = mTransform.Find("BotContianer").GetComponent<Image>();
            expIcon = mTransform.Find("ContentPanel/ShopBuyBtn/Exp/ExpIcon").GetComponent<Image>();
            exp = mTransform.Find("ContentPanel/ShopBuyBtn/Exp").GetComponent<Image>();
            timeIcon = mTransform.Find("ContentPanel/Time/TimeIcon").GetComponent<Image>();
            time = mTransform.Find("ContentPanel/Time").GetComponent<Image>();
            viewport = mTransform.Find("ContentPanel/AttrGroup/Viewport").GetComponent<Image>();
            line2 = mTransform.Find("ContentPanel/TitleGroup/Line2").GetComponent<Image>();
            line1 = mTransform.Find("ContentPanel/TitleGroup/Line1").GetComponent<Image>();
            toLvIcon = mTransform.Find("ContentPanel/ToLevel/ToLvIcon").GetComponent<Image>();
            prizeGroup = mTransform.Find("ContentPanel/PrizeGroup").GetComponent<Image>();
            mask = mTransform.Find("Mask").GetComponent<Image>();
            arrow = mTransform.Find("ContentPanel/Arrow").GetComponent<Image>();
            contentPanel = mTransform.Find("ContentPanel").GetComponent<Image>();
            curLvIcon = mTransform.Find("ContentPanel/CurLevel/CurLvIcon").GetComponent<Image>();
            // Two children are named LightIma. This one is under CurLevel, while ToLevelLightImaI
            // takes the one under ToLevel.
            lightIma = mTransform.Find("ContentPanel/CurLevel/LightIma").GetComponent<Image>();
            vipExpIcon = mTransform.Find("ContentPanel/VipExp/VipExpIcon").GetComponent<Image>();
            // This Viewport and the Content object below both sit under
            // BotContianer/LimitItemGroup, the same node that provides limitItemGroup.
            LimitItemGroupViewportI = mTransform.Find("BotContianer/LimitItemGroup/Viewport").GetComponent<Image>();
            ToLevelLightImaI = mTransform.Find("ContentPanel/ToLevel/LightIma").GetComponent<Image>();
            titleTxt2 = mTransform.Find("ContentPanel/TitleGroup/TitleTxt2").GetComponent<Text>();
            tipTxt1 = mTransform.Find("ContentPanel/TipTxt1").GetComponent<Text>();
            expValue = mTransform.Find("ContentPanel/ShopBuyBtn/Exp/ExpValue").GetComponent<Text>();
            timeTxt = mTransform.Find("ContentPanel/Time/TimeTxt").GetComponent<Text>();
            titleTxt = mTransform.Find("ContentPanel/TitleTxt").GetComponent<Text>();
            rMBTxt = mTransform.Find("ContentPanel/ShopBuyBtn/RMBTxt").GetComponent<Text>();
            tipTxt2 = mTransform.Find("ContentPanel/TipBg/TipTxt2").GetComponent<Text>();
            toLvTxt = mTransform.Find("ContentPanel/ToLevel/ToLvTxt").GetComponent<Text>();
            vipExpNum = mTransform.Find("ContentPanel/VipExp/VipExpNum").GetComponent<Text>();
            curLvTxt = mTransform.Find("ContentPanel/CurLevel/CurLvTxt").GetComponent<Text>();
            // These are stored as GameObjects, so callers get the node itself and must fetch any
            // component on it.
            vipExp = mTransform.Find("ContentPanel/VipExp").gameObject;
            // attrInfo is the single AttrInfo child inside AttrContent, under the attribute
            // group's Viewport.
            attrInfo = mTransform.Find("ContentPanel/AttrGroup/Viewport/AttrContent/AttrInfo").gameObject;
            curLevel = mTransform.Find("ContentPanel/CurLevel").gameObject;
            attrGroup = mTransform.Find("ContentPanel/AttrGroup").gameObject;
            prizeContent = mTransform.Find("ContentPanel/PrizeGroup/PrizeContent").gameObject;
            content = mTransform.Find("BotContianer/LimitItemGroup/Viewport/Content").gameObject;
            titleGroup = mTransform.Find("ContentPanel/TitleGroup").gameObject;
            attrContent = mTransform.Find("ContentPanel/AttrGroup/Viewport/AttrContent").gameObject;
            toLevel = mTransform.Find("ContentPanel/ToLevel").gameObject;
            // The ToggleGroupEX is taken from LimitItemGroup itself, not from its Content child.
            limitItemGroup = mTransform.Find("BotContianer/LimitItemGroup").GetComponent<ToggleGroupEX>();
        }
    }
}
