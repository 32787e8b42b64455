/*
 * Binds a popup whose root holds a Mask button and a ContentPanel. Inside the panel are close and
 * cost buttons, three loose texts and a PackGroup that gathers the title, daily, instance, reward
 * and privilege nodes. The constructor fills each field once from a path under mTransform and
 * throws at the first missing path. Four nodes, among them PackGroup and its RewardGroup, are kept
 * as GameObjects, so no component is required on them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ShopSweepPopComponent : ComponentBase
    {
        /// <summary>
        /// mask is fetched as an S3Button here, so the Mask node needs that component or the field
        /// stays null.
        /// </summary>
        [HideInInspector] public HotUpdate.UIExtern.S3Button mask;
        [HideInInspector] public HotUpdate.UIExtern.S3Button closeBtn;
        [HideInInspector] public HotUpdate.UIExtern.S3Button costBtn;
        [HideInInspector] public UnityEngine.UI.Image contentPanel;
        [HideInInspector] public UnityEngine.UI.Image image;
        [HideInInspector] public UnityEngine.UI.Image dot;
        [HideInInspector] public UnityEngine.UI.Image reward_Ima;
        [HideInInspector] public UnityEngine.UI.Image instance_Dot;
        [HideInInspector] public UnityEngine.UI.Image expIcon;
        [HideInInspector] public UnityEngine.UI.Image exp;
        [HideInInspector] public UnityEngine.UI.Image Privilege_TxtDotI;
        [HideInInspector] public UnityEngine.UI.Text expValue;
        [HideInInspector] public UnityEngine.UI.Text privilege_Txt;
        [HideInInspector] public UnityEngine.UI.Text instance_txt;
        [HideInInspector] public UnityEngine.UI.Text text3;
        [HideInInspector] public UnityEngine.UI.Text title_Txt;
        [HideInInspector] public UnityEngine.UI.Text text2;
        [HideInInspector] public UnityEngine.UI.Text reward_Txt;
        [HideInInspector] public UnityEngine.UI.Text daily_Txt;
        [HideInInspector] public UnityEngine.UI.Text text1;
        [HideInInspector] public UnityEngine.UI.Text costBtnTxt;
        [HideInInspector] public UnityEngine.GameObject instancePrize_Grp;
        [HideInInspector] public UnityEngine.GameObject rewardGroup;
        [HideInInspector] public UnityEngine.GameObject privilege_Grp;
        [HideInInspector] public UnityEngine.GameObject packGroup;
        public ShopSweepPopComponent(Transform transform) : base(transform)
        {
            mask = mTransform.Find("Mask").GetComponent<HotUpdate.UIExtern.S3Button>();
            closeBtn = mTransform.Find("ContentPanel/CloseBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            costBtn = mTransform.Find("ContentPanel/CostBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
            contentPanel = mTransform.Find("ContentPanel").GetComponent<UnityEngine.UI.Image>();
            image = mTransform.Find("ContentPanel/Image").GetComponent<UnityEngine.UI.Image>();
            dot = mTransform.Find("ContentPanel/PackGroup/Dot").GetComponent<UnityEngine.UI.Image>();
            // reward_Ima lies inside InstancePrize_Grp, and reward_Txt lies inside reward_Ima, so
            // deactivating instancePrize_Grp hides both.
            reward_Ima = mTransform.Find("ContentPanel/PackGroup/InstancePrize_Grp/Reward_Ima").GetComponent<UnityEngine.UI.Image>();
            // instance_Dot is a child of the Instance_txt Text node, which is bound to
            // instance_txt below.
            instance_Dot = mTransform.Find("ContentPanel/PackGroup/Instance_txt/Instance_Dot").GetComponent<UnityEngine.UI.Image>();
            expIcon = mTransform.Find("ContentPanel/CostBtn/Exp/ExpIcon").GetComponent<UnityEngine.UI.Image>();
            exp = mTransform.Find("ContentPanel/CostBtn/Exp").GetComponent<UnityEngine.UI.Image>();
            // Privilege_TxtDotI is the Dot under Privilege_Txt, a different node from the dot
            // field, which is PackGroup/Dot. Both nodes are named Dot and are told apart only by
            // their paths.
            Privilege_TxtDotI = mTransform.Find("ContentPanel/PackGroup/Privilege_Grp/Privilege_Txt/Dot").GetComponent<UnityEngine.UI.Image>();
            expValue = mTransform.Find("ContentPanel/CostBtn/Exp/ExpValue").GetComponent<UnityEngine.UI.Text>();
            privilege_Txt = mTransform.Find("ContentPanel/PackGroup/Privilege_Grp/Privilege_Txt").GetComponent<UnityEngine.UI.Text>();
            instance_txt = mTransform.Find("ContentPanel/PackGroup/Instance_txt").GetComponent<UnityEngine.UI.Text>();
            // text1, text2 and text3 are direct ContentPanel children outside PackGroup, so
            // deactivating packGroup leaves them as they are.
            text3 = mTransform.Find("ContentPanel/Text3").GetComponent<UnityEngine.UI.Text>();
            title_Txt = mTransform.Find("ContentPanel/PackGroup/Title_Txt").GetComponent<UnityEngine.UI.Text>();
            text2 = mTransform.Find("ContentPanel/Text2").GetComponent<UnityEngine.UI.Text>();
            reward_Txt = mTransform.Find("ContentPanel/PackGroup/InstancePrize_Grp/Reward_Ima/Reward_Txt").GetComponent<UnityEngine.UI.Text>();
            daily_Txt = mTransform.Find("ContentPanel/PackGroup/Daily_Txt").GetComponent<UnityEngine.UI.Text>();
            text1 = mTransform.Find("ContentPanel/Text1").GetComponent<UnityEngine.UI.Text>();
            // costBtnTxt shares the CostBtn node with exp, expIcon and expValue. Unlike the item
            // components, no Cost child of this button is looked up.
            costBtnTxt = mTransform.Find("ContentPanel/CostBtn/CostBtnTxt").GetComponent<UnityEngine.UI.Text>();
            instancePrize_Grp = mTransform.Find("ContentPanel/PackGroup/InstancePrize_Grp").gameObject;
            // rewardGroup is kept as a GameObject with no component fetched, and nothing beneath
            // it is bound here.
            rewardGroup = mTransform.Find("ContentPanel/PackGroup/RewardGroup").gameObject;
            privilege_Grp = mTransform.Find("ContentPanel/PackGroup/Privilege_Grp").gameObject;
            packGroup = mTransform.Find("ContentPanel/PackGroup").gameObject;
        }
    }
}
