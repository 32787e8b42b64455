/*
 * Binds the widgets of one relic list entry by looking up child paths under the entry's transform,
 * all in the constructor. The fields cover the upgrade and cost buttons, the quality frame with
 * its icon and level, the name and description texts, a rate tip and a full-level marker. Every
 * path has to exist in the entry prefab, or the GetComponent call on the missing node throws.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate;
using HotUpdate.UIExtern;



namespace HotUpdate.Play
{
		public class GodProtectRelicItemComponent :  ComponentBase
		{
			[HideInInspector] public HotUpdate.UIExtern.S3Button upgradeCost;
			[HideInInspector] public HotUpdate.UIExtern.S3Button upgrade_Btn;
			[HideInInspector] public Image rateTip;
			[HideInInspector] public Image upgradeCost_Ima;
			[HideInInspector] public Image fullLevel_Ima;
			[HideInInspector] public Image image;
			[HideInInspector] public Image icon_Ima;
			[HideInInspector] public Image qua_Ima;
			[HideInInspector] public Image line;
			[HideInInspector] public Image levBg;
			[HideInInspector] public Text lev_Txt;
			[HideInInspector] public Text des_Txt;
			[HideInInspector] public Text upgradeCost_Txt;
			[HideInInspector] public Text name_Txt;
			[HideInInspector] public Text upgrade_Txt;
			[HideInInspector] public Text rateTip_Txt;
			[HideInInspector] public Text full_Txt;
			public GodProtectRelicItemComponent(Transform transform):base(transform)
			{
				// UpgradeCost is bound as a button itself, and its child image and text are bound
				// separately below.
				upgradeCost = mTransform.Find("UpgradeCost").GetComponent<HotUpdate.UIExtern.S3Button>();
				upgrade_Btn = mTransform.Find("Upgrade_Btn").GetComponent<HotUpdate.UIExtern.S3Button>();
				rateTip = mTransform.Find("RateTip").GetComponent<Image>();
				upgradeCost_Ima = mTransform.Find("UpgradeCost/UpgradeCost_Ima").GetComponent<Image>();
				fullLevel_Ima = mTransform.Find("FullLevel_Ima").GetComponent<Image>();
				image = mTransform.Find("Image").GetComponent<Image>();
				// The icon and level background sit under the quality frame Qua_Ima, so they are
				// found through that frame's path.
				icon_Ima = mTransform.Find("Qua_Ima/Icon_Ima").GetComponent<Image>();
				qua_Ima = mTransform.Find("Qua_Ima").GetComponent<Image>();
				line = mTransform.Find("Line").GetComponent<Image>();
				levBg = mTransform.Find("Qua_Ima/LevBg").GetComponent<Image>();
				lev_Txt = mTransform.Find("Qua_Ima/LevBg/Lev_Txt").GetComponent<Text>();
				des_Txt = mTransform.Find("Des_Txt").GetComponent<Text>();
				upgradeCost_Txt = mTransform.Find("UpgradeCost/UpgradeCost_Txt").GetComponent<Text>();
				name_Txt = mTransform.Find("Name_Txt").GetComponent<Text>();
				upgrade_Txt = mTransform.Find("Upgrade_Btn/Upgrade_Txt").GetComponent<Text>();
				rateTip_Txt = mTransform.Find("RateTip/RateTip_Txt").GetComponent<Text>();
				full_Txt = mTransform.Find("FullLevel_Ima/Full_Txt").GetComponent<Text>();
			}
		}
}
