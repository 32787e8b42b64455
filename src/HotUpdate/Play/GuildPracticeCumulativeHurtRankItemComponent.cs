/*
 * Binds one guild practice cumulative-hurt rank row's background, rank, totem and text widgets to
 * public fields by resolving fixed child paths under the inherited mTransform in its constructor.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using HotUpdate.UIExtern;
namespace HotUpdate.Play
{
    		public class GuildPracticeCumulativeHurtRankItemComponent : ComponentBase
		{
			[HideInInspector] public Image colorBg;
			[HideInInspector] public Image rank;
			[HideInInspector] public Image totem;
			[HideInInspector] public Image logo;
			[HideInInspector] public Text rankTxt;
			/// <summary>
			/// hurt_txt is reached through hurt_bg_img, an intermediate child with no field of its
			/// own. That name must stay in the prefab or this lookup throws.
			/// </summary>
			[HideInInspector] public Text hurt_txt;
			[HideInInspector] public Text name;
			[HideInInspector] public Text level;
			[HideInInspector] public Text levelTxt;
			/// <summary>
			/// rankTxt, logo and levelTxt are children of the objects held in rank, totem and
			/// level, so each pair moves and hides together.
			/// </summary>
			public GuildPracticeCumulativeHurtRankItemComponent(Transform transform):base(transform)
			{
				colorBg = mTransform.Find("ColorBg").GetComponent<Image>();
				rank = mTransform.Find("Rank").GetComponent<Image>();
				totem = mTransform.Find("Totem").GetComponent<Image>();
				logo = mTransform.Find("Totem/Logo").GetComponent<Image>();
				rankTxt = mTransform.Find("Rank/RankTxt").GetComponent<Text>();
				hurt_txt = mTransform.Find("hurt_bg_img/hurt_txt").GetComponent<Text>();
				name = mTransform.Find("Name").GetComponent<Text>();
				level = mTransform.Find("Level").GetComponent<Text>();
				levelTxt = mTransform.Find("Level/LevelTxt").GetComponent<Text>();
			}
		}
}
