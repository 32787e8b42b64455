/*
 * Binds the widgets of the wine screen so the window code can reach them. The constructor resolves
 * each full path from the prefab root through MainArea. The paths cover the top bar, the bottom
 * bar and the Container, which holds the Banner, the DrinkBtn, the PantaoGroup scroll area and the
 * UnHoldItem panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class GuildWineComponent: ComponentBase
    {
		/// <summary>
		/// quiBtn sits in BotContainer, while help_Btn and group_Txt sit in TopContainer.
		/// </summary>
		[HideInInspector] public S3Button quiBtn;
		[HideInInspector] public S3Button help_Btn;
		[HideInInspector] public S3Button drinkBtn;
		[HideInInspector] public S3Button infoBtn;
		[HideInInspector] public Image lockIma;
		[HideInInspector] public Image iconBgOn;
		[HideInInspector] public Image iconBg;
		[HideInInspector] public Image mask;
		[HideInInspector] public Image banner;
		[HideInInspector] public Text pantaoTxt;
		[HideInInspector] public Text bannerTxt;
		[HideInInspector] public Text countTxt;
		[HideInInspector] public Text drinkCountTxt;
		[HideInInspector] public Text drinkBtnTxt;
		/// <summary>
		/// qualityIma and qualityIcon are typed as Text despite their names. Their nodes must carry
		/// a Text component, or these fields stay null.
		/// </summary>
		[HideInInspector] public Text qualityIma;
		[HideInInspector] public Text tipsTxt_After;
		[HideInInspector] public Text tipsTxt_Mid;
		[HideInInspector] public Text tipsTxt_Front;
		[HideInInspector] public Text pantaoWineTxt;
		[HideInInspector] public Text desTxt;
		[HideInInspector] public Text group_Txt;
		[HideInInspector] public Text qualityIcon;
		[HideInInspector] public Text unLockTxt;
		[HideInInspector] public GameObject pantaoGroup;
		[HideInInspector] public GameObject viewport;
		[HideInInspector] public GameObject content;
		[HideInInspector] public GameObject unHoldItem;

        /// <summary>
        /// Every path starts with MainArea, so the transform passed in must be the root above
        /// MainArea, not MainArea itself. Any missing node makes Find return null, and the
        /// constructor then throws.
        /// </summary>
        public GuildWineComponent(Transform transform) : base(transform)
        {
			quiBtn = mTransform.Find("MainArea/BotContainer/Bot_Bg/QuiBtn").GetComponent<S3Button>();
			help_Btn = mTransform.Find("MainArea/TopContainer/TopBg/Help_Btn").GetComponent<S3Button>();
			drinkBtn = mTransform.Find("MainArea/Container/DrinkBtn").GetComponent<S3Button>();
			infoBtn = mTransform.Find("MainArea/Container/PantaoGroup/Tip/InfoBtn").GetComponent<S3Button>();
			lockIma = mTransform.Find("MainArea/Container/UnHoldItem/LockIma").GetComponent<Image>();
			iconBgOn = mTransform.Find("MainArea/Container/UnHoldItem/IconBgOn").GetComponent<Image>();
			iconBg = mTransform.Find("MainArea/Container/UnHoldItem/IconBg").GetComponent<Image>();
			mask = mTransform.Find("MainArea/Container/UnHoldItem/Mask").GetComponent<Image>();
			banner = mTransform.Find("MainArea/Container/Banner").GetComponent<Image>();
			pantaoTxt = mTransform.Find("MainArea/Container/PantaoGroup/Tip/PantaoTxt").GetComponent<Text>();
			bannerTxt = mTransform.Find("MainArea/Container/Banner/BannerTxt").GetComponent<Text>();
			// countTxt is a child of the DrinkCountTxt node, so the two Text fields are nested.
			// Hiding drinkCountTxt's object also hides countTxt.
			countTxt = mTransform.Find("MainArea/Container/DrinkBtn/DrinkCountTxt/CountTxt").GetComponent<Text>();
			drinkCountTxt = mTransform.Find("MainArea/Container/DrinkBtn/DrinkCountTxt").GetComponent<Text>();
			drinkBtnTxt = mTransform.Find("MainArea/Container/DrinkBtn/DrinkBtnTxt").GetComponent<Text>();
			qualityIma = mTransform.Find("MainArea/Container/Banner/QualityIma").GetComponent<Text>();
			// The three tip texts share the UnHoldItem/Tip parent, while pantaoWineTxt sits under
			// a separate Tip2.
			tipsTxt_After = mTransform.Find("MainArea/Container/UnHoldItem/Tip/TipsTxt_After").GetComponent<Text>();
			tipsTxt_Mid = mTransform.Find("MainArea/Container/UnHoldItem/Tip/TipsTxt_Mid").GetComponent<Text>();
			tipsTxt_Front = mTransform.Find("MainArea/Container/UnHoldItem/Tip/TipsTxt_Front").GetComponent<Text>();
			pantaoWineTxt = mTransform.Find("MainArea/Container/UnHoldItem/Tip2/PantaoWineTxt").GetComponent<Text>();
			desTxt = mTransform.Find("MainArea/Container/UnHoldItem/DesTxt").GetComponent<Text>();
			group_Txt = mTransform.Find("MainArea/TopContainer/TopBg/Group_Txt").GetComponent<Text>();
			qualityIcon = mTransform.Find("MainArea/Container/UnHoldItem/QualityIcon").GetComponent<Text>();
			unLockTxt = mTransform.Find("MainArea/Container/UnHoldItem/UnLockTxt").GetComponent<Text>();
			// pantaoGroup, viewport and content form one chain, PantaoGroup/Viewport/Content. They
			// are kept as GameObjects rather than components.
			pantaoGroup = mTransform.Find("MainArea/Container/PantaoGroup").gameObject;
			viewport = mTransform.Find("MainArea/Container/PantaoGroup/Viewport").gameObject;
			content = mTransform.Find("MainArea/Container/PantaoGroup/Viewport/Content").gameObject;
			// unHoldItem is the parent of lockIma, iconBgOn, iconBg, mask, the tips, desTxt,
			// qualityIcon and unLockTxt.
			unHoldItem = mTransform.Find("MainArea/Container/UnHoldItem").gameObject;
        }

    }
}
