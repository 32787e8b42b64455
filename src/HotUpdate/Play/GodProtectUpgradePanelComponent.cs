/*
 * Binds the god protect upgrade panel's widgets from fixed child paths under the given transform,
 * all in the constructor. The panel shows the current level and description in ContentBg and the
 * next level and description in NextBg, with an arrow between them. A missing path makes
 * construction throw when GetComponent is called on the missing node.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate;
using HotUpdate.UIExtern;



namespace HotUpdate.Play
{
		public class GodProtectUpgradePanelComponent :  ComponentBase
		{
			[HideInInspector] public HotUpdate.UIExtern.S3Button blackMask;
			[HideInInspector] public HotUpdate.UIExtern.S3Button closeBtn;
			[HideInInspector] public Image bg;
			[HideInInspector] public Image image;
			[HideInInspector] public Image contentBg;
			[HideInInspector] public Image godHead_Ima;
			[HideInInspector] public Image lvBg;
			[HideInInspector] public Image arrow;
			[HideInInspector] public Image nextBg;
			[HideInInspector] public Text title_Txt;
			[HideInInspector] public Text lv_Txt;
			[HideInInspector] public Text des_Txt;
			[HideInInspector] public Text nextLv_Txt;
			[HideInInspector] public Text nextDes_Txt;
			public GodProtectUpgradePanelComponent(Transform transform):base(transform)
			{
				// BlackMask is bound as a button, the same way as CloseBtn, so it can carry its
				// own click handling separately from the close button.
				blackMask = mTransform.Find("BlackMask").GetComponent<HotUpdate.UIExtern.S3Button>();
				closeBtn = mTransform.Find("Bg/CloseBtn").GetComponent<HotUpdate.UIExtern.S3Button>();
				bg = mTransform.Find("Bg").GetComponent<Image>();
				image = mTransform.Find("Bg/Image").GetComponent<Image>();
				contentBg = mTransform.Find("Bg/ContentBg").GetComponent<Image>();
				godHead_Ima = mTransform.Find("Bg/ContentBg/GodHead_Ima").GetComponent<Image>();
				lvBg = mTransform.Find("Bg/ContentBg/LvBg").GetComponent<Image>();
				arrow = mTransform.Find("Bg/Arrow").GetComponent<Image>();
				nextBg = mTransform.Find("Bg/NextBg").GetComponent<Image>();
				title_Txt = mTransform.Find("Bg/Title_Txt").GetComponent<Text>();
				// The current level text is nested under ContentBg/LvBg, while the next level text
				// sits directly under NextBg.
				lv_Txt = mTransform.Find("Bg/ContentBg/LvBg/Lv_Txt").GetComponent<Text>();
				des_Txt = mTransform.Find("Bg/ContentBg/Des_Txt").GetComponent<Text>();
				nextLv_Txt = mTransform.Find("Bg/NextBg/NextLv_Txt").GetComponent<Text>();
				nextDes_Txt = mTransform.Find("Bg/NextBg/NextDes_Txt").GetComponent<Text>();
			}
		}
}
