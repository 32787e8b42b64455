/*
 * Holds references to the widgets of the continuous-charging panel, found once by fixed hierarchy
 * paths under the transform given to the constructor. The fields are public and hidden from the
 * Inspector, since they are filled in code rather than serialized. The panel has three areas. The
 * top area holds the timer and title texts and the free-reward item. The middle gift-bag area
 * holds the buy button and prize cells, and the bottom area holds the quit button and the activity
 * list.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using TMPro;

namespace HotUpdate.Play
{
	public class ContinuousChargingComponent : ComponentBase
	{
		/// <summary>
		/// The three buttons sit in different areas: quit at the bottom, buy inside the gift item,
		/// and look inside the free item.
		/// </summary>
		[HideInInspector] public S3Button quitBtn;
		[HideInInspector] public S3Button buyBtn;
		[HideInInspector] public S3Button lookBtn;
		[HideInInspector] public Image headlineBg;
		[HideInInspector] public Image infos;
		[HideInInspector] public Image viewport;
		[HideInInspector] public Image bottomBg;
		/// <summary>
		/// hD, mGetIma and mMask are children of the free item, beside its icon background.
		/// </summary>
		[HideInInspector] public Image hD;
		[HideInInspector] public Image mGetIma;
		[HideInInspector] public Image mMask;
		[HideInInspector] public Image bg;
		[HideInInspector] public Image iconBg;
		[HideInInspector] public Image freeItem;
		[HideInInspector] public Image topBg;
		/// <summary>
		/// numTxt and quaTxt belong to the free item; limitTxt and moneyTxt are labels on the buy
		/// button.
		/// </summary>
		[HideInInspector] public Text numTxt;
		[HideInInspector] public Text tipTxt;
		[HideInInspector] public Text limitTxt;
		[HideInInspector] public Text moneyTxt;
		[HideInInspector] public Text timeTxt;
		[HideInInspector] public Text headlineTxt;
		[HideInInspector] public Text tittleTxt;
		[HideInInspector] public Text quaTxt;
		[HideInInspector] public Text timerRingTxt;
		/// <summary>
		/// content belongs to the bottom activity list's viewport. ViewportContent lies inside the
		/// gift item's cell group, while ViewportContent1 sits directly under the gift-bag group.
		/// </summary>
		[HideInInspector] public GameObject giftItem;
		[HideInInspector] public GameObject giftBagGroup;
		[HideInInspector] public GameObject container;
		[HideInInspector] public GameObject content;
		[HideInInspector] public GameObject activityGroup;
		[HideInInspector] public GameObject cellGroup;
		[HideInInspector] public GameObject CellGroupViewport;
		[HideInInspector] public GameObject ViewportContent;
		[HideInInspector] public GameObject ViewportContent1;

		/// <summary>
		/// Every path is resolved here, up front. Transform.Find returns null for a missing child,
		/// so a renamed or moved node in the prefab makes this constructor throw a
		/// NullReferenceException.
		/// </summary>
		public ContinuousChargingComponent(Transform transform) : base(transform)
		{
			quitBtn = mTransform.Find("MainArea/BottomContainer/QuitBtn").GetComponent<S3Button>();
			buyBtn = mTransform.Find("MainArea/Container/GiftBagGroup/GiftItem/buyBtn").GetComponent<S3Button>();
			lookBtn = mTransform.Find("MainArea/TopContainer/FreeItem/lookBtn").GetComponent<S3Button>();
			headlineBg = mTransform.Find("MainArea/Container/GiftBagGroup/GiftItem/HeadlineBg").GetComponent<Image>();
			infos = mTransform.Find("MainArea/Container/GiftBagGroup/GiftItem/infos").GetComponent<Image>();
			viewport = mTransform.Find("MainArea/BottomContainer/ActivityGroup/Viewport").GetComponent<Image>();
			bottomBg = mTransform.Find("MainArea/BottomContainer/bottomBg").GetComponent<Image>();
			hD = mTransform.Find("MainArea/TopContainer/FreeItem/HD").GetComponent<Image>();
			mGetIma = mTransform.Find("MainArea/TopContainer/FreeItem/MGetIma").GetComponent<Image>();
			mMask = mTransform.Find("MainArea/TopContainer/FreeItem/MMask").GetComponent<Image>();
			bg = mTransform.Find("MainArea/Bg").GetComponent<Image>();
			iconBg = mTransform.Find("MainArea/TopContainer/FreeItem/IconBg").GetComponent<Image>();
			freeItem = mTransform.Find("MainArea/TopContainer/FreeItem").GetComponent<Image>();
			topBg = mTransform.Find("MainArea/TopContainer/topBg").GetComponent<Image>();
			numTxt = mTransform.Find("MainArea/TopContainer/FreeItem/NumTxt").GetComponent<Text>();
			tipTxt = mTransform.Find("MainArea/TopContainer/tipTxt").GetComponent<Text>();
			limitTxt = mTransform.Find("MainArea/Container/GiftBagGroup/GiftItem/buyBtn/LimitTxt").GetComponent<Text>();
			moneyTxt = mTransform.Find("MainArea/Container/GiftBagGroup/GiftItem/buyBtn/MoneyTxt").GetComponent<Text>();
			timeTxt = mTransform.Find("MainArea/TopContainer/TimeTxt").GetComponent<Text>();
			headlineTxt = mTransform.Find("MainArea/Container/GiftBagGroup/GiftItem/HeadlineBg/HeadlineTxt").GetComponent<Text>();
			tittleTxt = mTransform.Find("MainArea/TopContainer/TittleTxt").GetComponent<Text>();
			quaTxt = mTransform.Find("MainArea/TopContainer/FreeItem/QuaTxt").GetComponent<Text>();
			timerRingTxt = mTransform.Find("MainArea/TopContainer/TimerRingTxt").GetComponent<Text>();
			giftItem = mTransform.Find("MainArea/Container/GiftBagGroup/GiftItem").gameObject;
			giftBagGroup = mTransform.Find("MainArea/Container/GiftBagGroup").gameObject;
			container = mTransform.Find("MainArea/Container").gameObject;
			content = mTransform.Find("MainArea/BottomContainer/ActivityGroup/Viewport/Content").gameObject;
			activityGroup = mTransform.Find("MainArea/BottomContainer/ActivityGroup").gameObject;
			cellGroup = mTransform.Find("MainArea/Container/GiftBagGroup/GiftItem/infos/CellGroup").gameObject;
			CellGroupViewport = mTransform.Find("MainArea/Container/GiftBagGroup/GiftItem/infos/CellGroup/Viewport").gameObject;
			ViewportContent = mTransform.Find("MainArea/Container/GiftBagGroup/GiftItem/infos/CellGroup/Viewport/Content").gameObject;
			ViewportContent1 = mTransform.Find("MainArea/Container/GiftBagGroup/Viewport/Content").gameObject;

		}
	}
}
