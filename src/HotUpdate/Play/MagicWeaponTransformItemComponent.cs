/*
 * Caches the source and target slots of a conversion row, each an S3Button with an icon Image and
 * a count Text beneath it, looked up once by fixed path in the constructor.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class MagicWeaponTransformItemComponent:ComponentBase
	{
		[HideInInspector] public S3Button sourceItem;
		[HideInInspector] public S3Button targetItem;
		[HideInInspector] public Image sourceIcon;
		[HideInInspector] public Image targetIcon;
		/// <summary>
		/// The counts sit as siblings of the icons, directly under each slot.
		/// </summary>
		[HideInInspector] public Text sourceNumTxt;
		[HideInInspector] public Text targetNumTxt;
		public  MagicWeaponTransformItemComponent(Transform transform):base(transform)
		{
			sourceItem = mTransform.Find("SourceItem").GetComponent<S3Button>();
			targetItem = mTransform.Find("TargetItem").GetComponent<S3Button>();
			sourceIcon = mTransform.Find("SourceItem/SourceIcon").GetComponent<Image>();
			targetIcon = mTransform.Find("TargetItem/TargetIcon").GetComponent<Image>();
			sourceNumTxt = mTransform.Find("SourceItem/SourceNumTxt").GetComponent<Text>();
			targetNumTxt = mTransform.Find("TargetItem/TargetNumTxt").GetComponent<Text>();
		}
	}
}
