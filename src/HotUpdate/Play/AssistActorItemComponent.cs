/*
 * Caches the widgets of one assist actor entry by resolving fixed child paths under its transform
 * once, at construction. This covers the icon, star group, attribute and up images, assist and
 * main tags with their texts, and a selection image.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
	public class AssistActorItemComponent: ComponentBase
	{
		[HideInInspector] public Image icon;
		[HideInInspector] public Image starGrp;
		[HideInInspector] public Image attrIma;
		[HideInInspector] public Image upIma;
		[HideInInspector] public Image assist;
		[HideInInspector] public Image main;
		[HideInInspector] public Image selectedIma;
		[HideInInspector] public Text starTxt;
		[HideInInspector] public Text quaTxt;
		[HideInInspector] public Text assistTxt;
		[HideInInspector] public Text mainTxt;
		/// <summary>
		/// A missing path makes Find return null and the chained GetComponent throw.
		/// </summary>
		public AssistActorItemComponent(Transform transform) : base(transform)
		{
			this.icon = this.mTransform.Find("Icon").GetComponent<Image>();
			this.starGrp = this.mTransform.Find("StarGrp").GetComponent<Image>();
			this.attrIma = this.mTransform.Find("AttrIma").GetComponent<Image>();
			this.upIma = this.mTransform.Find("UpIma").GetComponent<Image>();
			this.assist = this.mTransform.Find("assist").GetComponent<Image>();
			this.main = this.mTransform.Find("main").GetComponent<Image>();
			this.selectedIma = this.mTransform.Find("SelectedIma").GetComponent<Image>();
			// starTxt, assistTxt and mainTxt are nested under StarGrp, assist and main, so they
			// follow those parents' visibility.
			this.starTxt = this.mTransform.Find("StarGrp/StarTxt").GetComponent<Text>();
			this.quaTxt = this.mTransform.Find("QuaTxt").GetComponent<Text>();
			this.assistTxt = this.mTransform.Find("assist/assistTxt").GetComponent<Text>();
			this.mainTxt = this.mTransform.Find("main/mainTxt").GetComponent<Text>();
		}
		
	}
}
