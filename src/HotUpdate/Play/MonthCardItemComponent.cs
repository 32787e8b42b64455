/*
 * Finds the widgets of one card row by fixed child paths under the given transform and exposes
 * them as public fields for MonthCardItem. All lookups run once, in the constructor, so a renamed
 * or moved child in the prefab throws a null reference at that lookup.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class MonthCardItemComponent : ComponentBase
    {
        [HideInInspector] public S3Button buyBtn;
        [HideInInspector] public S3Button freeBtn;
        [HideInInspector] public Image reward_Ima;
        [HideInInspector] public Image instance_Dot;
        /// <summary>
        /// Row that holds the countdown text; MonthCardItem shows it for owned cards and hides it
        /// on expiry.
        /// </summary>
        [HideInInspector] public Image time;
        [HideInInspector] public Image dot;
        /// <summary>
        /// Found under FreeBtn; it is not the per-reward hD of MonthCardPrizeComponent.
        /// </summary>
        [HideInInspector] public Image hD;
        /// <summary>
        /// Dot inside the template privilege text, so every clone of that text carries its own
        /// copy.
        /// </summary>
        [HideInInspector] public Image Privilege_TxtDotI;
        [HideInInspector] public Text renewTxt;
        [HideInInspector] public Text prize2Txt;
        /// <summary>
        /// Template privilege line that MonthCardItem clones under privilege_Grp when more lines
        /// are needed.
        /// </summary>
        [HideInInspector] public Text privilege_Txt;
        [HideInInspector] public Text title_Txt;
        [HideInInspector] public Text instance_txt;
        [HideInInspector] public Text prizeTxt;
        [HideInInspector] public Text discount_Txt;
        [HideInInspector] public Text reward_Txt;
        [HideInInspector] public Text active_Txt;
        [HideInInspector] public Text daily_Txt;
        [HideInInspector] public Text freeTxt;
        [HideInInspector] public Text timeTxt;
        /// <summary>
        /// Child of BuyBtn, shown instead of prizeTxt while the card is owned and unexpired.
        /// </summary>
        [HideInInspector] public GameObject renewGroup;
        [HideInInspector] public GameObject instancePrize_Grp;
        /// <summary>
        /// Each child is one daily reward slot, read through MonthCardPrizeComponent and wired to a
        /// click by its index.
        /// </summary>
        [HideInInspector] public GameObject rewardGroup;
        [HideInInspector] public GameObject privilege_Grp;
        
        /// <summary>
        /// Paths are relative to the row root; for example, 'BuyBtn/RenewGroup/RenewTxt' sits two
        /// levels under the buy button.
        /// </summary>
        public MonthCardItemComponent(Transform transform) : base(transform) {
            buyBtn = mTransform.Find("BuyBtn").GetComponent<S3Button>();
            freeBtn = mTransform.Find("FreeBtn").GetComponent<S3Button>();
            reward_Ima = mTransform.Find("InstancePrize_Grp/Reward_Ima").GetComponent<Image>();
            instance_Dot = mTransform.Find("Instance_txt/Instance_Dot").GetComponent<Image>();
            time = mTransform.Find("Time").GetComponent<Image>();
            dot = mTransform.Find("Dot").GetComponent<Image>();
            hD = mTransform.Find("FreeBtn/HD").GetComponent<Image>();
            Privilege_TxtDotI = mTransform.Find("Privilege_Grp/Privilege_Txt/Dot").GetComponent<Image>();
            renewTxt = mTransform.Find("BuyBtn/RenewGroup/RenewTxt").GetComponent<Text>();
            prize2Txt = mTransform.Find("BuyBtn/RenewGroup/Prize2Txt").GetComponent<Text>();
            privilege_Txt = mTransform.Find("Privilege_Grp/Privilege_Txt").GetComponent<Text>();
            title_Txt = mTransform.Find("Title_Txt").GetComponent<Text>();
            instance_txt = mTransform.Find("Instance_txt").GetComponent<Text>();
            prizeTxt = mTransform.Find("BuyBtn/PrizeTxt").GetComponent<Text>();
            discount_Txt = mTransform.Find("BuyBtn/DiscountGroup/Discount_Txt").GetComponent<Text>();
            reward_Txt = mTransform.Find("InstancePrize_Grp/Reward_Ima/Reward_Txt").GetComponent<Text>();
            active_Txt = mTransform.Find("Active_Txt").GetComponent<Text>();
            daily_Txt = mTransform.Find("Daily_Txt").GetComponent<Text>();
            freeTxt = mTransform.Find("FreeBtn/FreeTxt").GetComponent<Text>();
            timeTxt = mTransform.Find("Time/TimeTxt").GetComponent<Text>();
            renewGroup = mTransform.Find("BuyBtn/RenewGroup").gameObject;
            instancePrize_Grp = mTransform.Find("InstancePrize_Grp").gameObject;
            rewardGroup = mTransform.Find("RewardGroup").gameObject;
            privilege_Grp = mTransform.Find("Privilege_Grp").gameObject;
        }
    }
}
