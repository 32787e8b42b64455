/*
 * Caches the widgets of one map reward row: a reward button with its prize art and count, the
 * scene image with map name, layer and claimed-state overlay, and the mask and unattended markers.
 * Every lookup runs once in the constructor against the row's root transform.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class RankRewardItemComponent: ComponentBase{
		[HideInInspector] public S3Button reward_Btn;
		[HideInInspector] public Image bg;
		[HideInInspector] public Image scene_Img;
		[HideInInspector] public Image unattendedMap;
		[HideInInspector] public Image hasGetGroup;
		[HideInInspector] public Image hD;
		[HideInInspector] public Image prizeBg;
		[HideInInspector] public Image prizeIcon;
		[HideInInspector] public Image rewardMask;
		[HideInInspector] public Image ima;
		[HideInInspector] public Image unattended;
		[HideInInspector] public Text mapName_Txt;
		[HideInInspector] public Text layer_Txt;
		[HideInInspector] public Text hasGet_Txt;
		[HideInInspector] public Text prizeNum;

		/// <summary>
		/// A missing path makes Find return null and the chained GetComponent call throw. This
		/// prefab's child names and nesting must therefore match these strings exactly.
		/// </summary>
		public RankRewardItemComponent(Transform transform):base(transform){
			reward_Btn = mTransform.Find("Reward_Btn").GetComponent<S3Button>();
			bg = mTransform.Find("Bg").GetComponent<Image>();
			scene_Img = mTransform.Find("Scene_Img").GetComponent<Image>();
			unattendedMap = mTransform.Find("Scene_Img/UnattendedMap").GetComponent<Image>();
			hasGetGroup = mTransform.Find("Scene_Img/HasGetGroup").GetComponent<Image>();
			hD = mTransform.Find("Reward_Btn/HD").GetComponent<Image>();
			prizeBg = mTransform.Find("Reward_Btn/PrizeBg").GetComponent<Image>();
			prizeIcon = mTransform.Find("Reward_Btn/PrizeBg/PrizeIcon").GetComponent<Image>();
			rewardMask = mTransform.Find("RewardMask").GetComponent<Image>();
			ima = mTransform.Find("RewardMask/Ima").GetComponent<Image>();
			unattended = mTransform.Find("Unattended").GetComponent<Image>();
			mapName_Txt = mTransform.Find("Scene_Img/MapName_Txt").GetComponent<Text>();
			layer_Txt = mTransform.Find("Scene_Img/Layer_Txt").GetComponent<Text>();
			// Hiding HasGetGroup's game object also hides this text, since it is a child of that
			// node in the hierarchy.
			hasGet_Txt = mTransform.Find("Scene_Img/HasGetGroup/HasGet_Txt").GetComponent<Text>();
			prizeNum = mTransform.Find("Reward_Btn/PrizeBg/PrizeNum").GetComponent<Text>();
		}
    }
}
