/*
 * Gives code typed access to the widgets of one rank row. The constructor finds each child of the
 * row's transform by path, takes its component and stores it in a public field. Callers then fill
 * those fields in.
 */
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class GuilPracticeRankItemComponent: ComponentBase
    {
		/// <summary>
		/// HideInInspector only keeps these public fields out of the Unity inspector; the
		/// constructor assigns them all.
		/// </summary>
		[HideInInspector] public S3Button head_bg_img;
		[HideInInspector] public Image bg_img;
		[HideInInspector] public Image head_icon_img;
		[HideInInspector] public Image head_kuang_img;
		[HideInInspector] public Image titleIcon;
		[HideInInspector] public Image rank_bg_img;
		[HideInInspector] public Text title_Txt;
		[HideInInspector] public Text rank_txt;
		[HideInInspector] public Text hurt_txt;
		[HideInInspector] public Text name_txt;
		[HideInInspector] public Text empty_txt;
		[HideInInspector] public GameObject hurt;

        public GuilPracticeRankItemComponent(Transform transform) : base(transform)
        {
			// Paths are relative to mTransform. If a node is missing, Transform.Find returns null
			// and GetComponent throws, so the prefab's names must match these strings.
			head_bg_img = mTransform.Find("head_bg_img").GetComponent<S3Button>();
			bg_img = mTransform.Find("bg_img").GetComponent<Image>();
			head_icon_img = mTransform.Find("head_icon_img").GetComponent<Image>();
			head_kuang_img = mTransform.Find("head_kuang_img").GetComponent<Image>();
			titleIcon = mTransform.Find("TitleIcon").GetComponent<Image>();
			rank_bg_img = mTransform.Find("rank_bg_img").GetComponent<Image>();
			title_Txt = mTransform.Find("TitleIcon/Title_Txt").GetComponent<Text>();
			rank_txt = mTransform.Find("rank_bg_img/rank_txt").GetComponent<Text>();
			hurt_txt = mTransform.Find("hurt/hurt_txt").GetComponent<Text>();
			name_txt = mTransform.Find("name_txt").GetComponent<Text>();
			empty_txt = mTransform.Find("empty_txt").GetComponent<Text>();
			// hurt is the same node that parents hurt_txt. It is kept as a GameObject so the whole
			// group can be switched on or off.
			hurt = mTransform.Find("hurt").gameObject;
        }

    }
}
