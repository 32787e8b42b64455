/*
 * Caches the buttons, images, texts and container object of one dungeon reward row. Every child
 * under the row's group node is resolved once in the constructor, so callers can fill the row
 * through plain fields.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class RankDungeonRewardItemComponent: ComponentBase{
		[HideInInspector] public S3Button levelIcon;
		[HideInInspector] public S3Button prizeItem;
		[HideInInspector] public Image levelBg;
		[HideInInspector] public Image efficiencyIcon;
		[HideInInspector] public Image prizeIcon;
		[HideInInspector] public Image prizeMask;
		[HideInInspector] public Text levelRangeTxt;
		[HideInInspector] public Text offEfficiencyTxt;
		[HideInInspector] public Text efficiencyTxt;
		[HideInInspector] public Text passTxt;
		[HideInInspector] public Text numTxt;
		[HideInInspector] public GameObject group;

		/// <summary>
		/// Every path starts with group, so renaming or moving that node breaks all twelve lookups
		/// at once. The nested efficiencyIcon path means the icon must stay a child of both text
		/// nodes.
		/// </summary>
		public RankDungeonRewardItemComponent(Transform transform):base(transform){
			levelIcon = mTransform.Find("group/levelIcon").GetComponent<S3Button>();
			prizeItem = mTransform.Find("group/prizeItem").GetComponent<S3Button>();
			levelBg = mTransform.Find("group/levelBg").GetComponent<Image>();
			efficiencyIcon = mTransform.Find("group/offEfficiencyTxt/efficiencyTxt/efficiencyIcon").GetComponent<Image>();
			prizeIcon = mTransform.Find("group/prizeItem/prizeIcon").GetComponent<Image>();
			prizeMask = mTransform.Find("group/prizeItem/prizeMask").GetComponent<Image>();
			levelRangeTxt = mTransform.Find("group/levelRangeTxt").GetComponent<Text>();
			offEfficiencyTxt = mTransform.Find("group/offEfficiencyTxt").GetComponent<Text>();
			efficiencyTxt = mTransform.Find("group/offEfficiencyTxt/efficiencyTxt").GetComponent<Text>();
			passTxt = mTransform.Find("group/passTxt").GetComponent<Text>();
			numTxt = mTransform.Find("group/prizeItem/numTxt").GetComponent<Text>();
			// group is kept as a GameObject rather than a component, so this lookup only needs the
			// child to exist.
			group = mTransform.Find("group").gameObject;
		}
    }
}
