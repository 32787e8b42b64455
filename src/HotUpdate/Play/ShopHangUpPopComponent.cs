/*
 * Binds the child objects of a panel built around a PackGroup with privilege, reward and
 * instance-prize sub-groups, plus a cost button carrying an exp image and value, to public fields.
 * All lookups run once in the constructor against the inherited mTransform, each with a full path
 * from that root. costBtn is the only button bound here; mask is bound as an Image.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class ShopHangUpPopComponent : ComponentBase
    {
        [HideInInspector] public S3Button costBtn;
        [HideInInspector] public Image mask;
        [HideInInspector] public Image contentPanel;
        /// <summary>
        /// dot and Privilege_TxtDotI both name a child called Dot, one directly under PackGroup and
        /// one under Privilege_Grp/Privilege_Txt; the full path is what keeps them distinct.
        /// </summary>
        [HideInInspector] public Image dot;
        [HideInInspector] public Image reward_Ima;
        /// <summary>
        /// instance_Dot sits under a Text object, Instance_txt, so it is found through that text's
        /// transform rather than through a group.
        /// </summary>
        [HideInInspector] public Image instance_Dot;
        [HideInInspector] public Image exp;
        [HideInInspector] public Image Privilege_TxtDotI;
        [HideInInspector] public Text expValue;
        [HideInInspector] public Text privilege_Txt;
        [HideInInspector] public Text text3;
        [HideInInspector] public Text title_Txt;
        [HideInInspector] public Text text2;
        [HideInInspector] public Text reward_Txt;
        [HideInInspector] public Text daily_Txt;
        [HideInInspector] public Text text1;
        [HideInInspector] public Text costBtnTxt;
        [HideInInspector] public Text instance_txt;
        [HideInInspector] public GameObject packGroup;
        /// <summary>
        /// instancePrize_Grp is cached as a GameObject while reward_Ima and reward_Txt are found
        /// separately beneath it, so the group and its children are all reachable directly.
        /// </summary>
        [HideInInspector] public GameObject instancePrize_Grp;
        [HideInInspector] public GameObject rewardGroup;
        [HideInInspector] public GameObject privilege_Grp;

        public ShopHangUpPopComponent(Transform transform) : base(transform)
        {
            costBtn = mTransform.Find("ContentPanel/CostBtn").GetComponent<S3Button>();
            mask = mTransform.Find("Mask").GetComponent<Image>();
            contentPanel = mTransform.Find("ContentPanel").GetComponent<Image>();
            dot = mTransform.Find("ContentPanel/PackGroup/Dot").GetComponent<Image>();
            reward_Ima = mTransform.Find("ContentPanel/PackGroup/InstancePrize_Grp/Reward_Ima").GetComponent<Image>();
            instance_Dot = mTransform.Find("ContentPanel/PackGroup/Instance_txt/Instance_Dot").GetComponent<Image>();
            // exp and expValue are children of CostBtn in this panel, so they sit with the button;
            // a missing path makes the chained GetComponent throw during construction.
            exp = mTransform.Find("ContentPanel/CostBtn/Exp").GetComponent<Image>();
            Privilege_TxtDotI = mTransform.Find("ContentPanel/PackGroup/Privilege_Grp/Privilege_Txt/Dot").GetComponent<Image>();
            expValue = mTransform.Find("ContentPanel/CostBtn/Exp/ExpValue").GetComponent<Text>();
            privilege_Txt = mTransform.Find("ContentPanel/PackGroup/Privilege_Grp/Privilege_Txt").GetComponent<Text>();
            text3 = mTransform.Find("ContentPanel/Text3").GetComponent<Text>();
            title_Txt = mTransform.Find("ContentPanel/PackGroup/Title_Txt").GetComponent<Text>();
            text2 = mTransform.Find("ContentPanel/Text2").GetComponent<Text>();
            reward_Txt = mTransform.Find("ContentPanel/PackGroup/InstancePrize_Grp/Reward_Ima/Reward_Txt").GetComponent<Text>();
            daily_Txt = mTransform.Find("ContentPanel/PackGroup/Daily_Txt").GetComponent<Text>();
            text1 = mTransform.Find("ContentPanel/Text1").GetComponent<Text>();
            costBtnTxt = mTransform.Find("ContentPanel/CostBtn/CostBtnTxt").GetComponent<Text>();
            instance_txt = mTransform.Find("ContentPanel/PackGroup/Instance_txt").GetComponent<Text>();
            packGroup = mTransform.Find("ContentPanel/PackGroup").gameObject;
            instancePrize_Grp = mTransform.Find("ContentPanel/PackGroup/InstancePrize_Grp").gameObject;
            rewardGroup = mTransform.Find("ContentPanel/PackGroup/RewardGroup").gameObject;
            privilege_Grp = mTransform.Find("ContentPanel/PackGroup/Privilege_Grp").gameObject;
        }
    }
}
