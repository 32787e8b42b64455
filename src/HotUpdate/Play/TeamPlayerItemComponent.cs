/*
 * Collects one player slot's widgets from fixed paths when the object is built. The slot has two
 * branches: an Add_Btn with its icon, and a PlayerGroup holding the head button, title badge, hot
 * counter, name, condition and record labels, plus a DiOn image. Di and BotIma sit outside both
 * branches. playerGroup keeps the GameObject of that second branch, while add_Btn holds the button
 * of the first.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class TeamPlayerItemComponent : ComponentBase
	{
		/// <summary>
		/// add_Btn and headBg are both S3Button instances; headBg is the HeadBg node inside
		/// PlayerGroup, not an image.
		/// </summary>
		[HideInInspector]
		public S3Button add_Btn;
		[HideInInspector]
		public S3Button headBg;
		[HideInInspector]
		public Image di;
		[HideInInspector]
		public Image hotIcon;
		[HideInInspector]
		public Image hot;
		[HideInInspector]
		public Image titleIcon;
		[HideInInspector]
		public Image headIcon;
		[HideInInspector]
		public Image kuang;
		[HideInInspector]
		public Image addIcon;
		[HideInInspector]
		public Image botIma;
		[HideInInspector]
		public Image diOn;
		[HideInInspector]
		public Text conditionTxt;
		[HideInInspector]
		public Text title_Txt;
		[HideInInspector]
		public Text name;
		[HideInInspector]
		public Text hotNum;
		[HideInInspector]
		public Text recordTxt;
		/// <summary>
		/// playerGroup is the parent of every field found under "PlayerGroup/".
		/// </summary>
		[HideInInspector]
		public GameObject playerGroup;

		/// <summary>
		/// Each GetComponent call throws when its Find returns null, so renaming PlayerGroup breaks
		/// most of these lookups.
		/// </summary>
		public TeamPlayerItemComponent(Transform transform) : base(transform)
		{
			add_Btn = mTransform.Find("Add_Btn").GetComponent<S3Button>();;
			headBg = mTransform.Find("PlayerGroup/HeadBg").GetComponent<S3Button>();;
			di = mTransform.Find("Di").GetComponent<Image>();
			hotIcon = mTransform.Find("PlayerGroup/Hot/HotIcon").GetComponent<Image>();
			hot = mTransform.Find("PlayerGroup/Hot").GetComponent<Image>();
			titleIcon = mTransform.Find("PlayerGroup/HeadBg/TitleIcon").GetComponent<Image>();
			headIcon = mTransform.Find("PlayerGroup/HeadBg/HeadIcon").GetComponent<Image>();
			kuang = mTransform.Find("PlayerGroup/HeadBg/Kuang").GetComponent<Image>();
			addIcon = mTransform.Find("Add_Btn/AddIcon").GetComponent<Image>();
			botIma = mTransform.Find("BotIma").GetComponent<Image>();
			// diOn is found under PlayerGroup, while di is found directly under the root.
			diOn = mTransform.Find("PlayerGroup/DiOn").GetComponent<Image>();
			conditionTxt = mTransform.Find("PlayerGroup/ConditionTxt").GetComponent<Text>();
			title_Txt = mTransform.Find("PlayerGroup/HeadBg/TitleIcon/Title_Txt").GetComponent<Text>();
			name = mTransform.Find("PlayerGroup/Name").GetComponent<Text>();
			hotNum = mTransform.Find("PlayerGroup/Hot/HotNum").GetComponent<Text>();
			recordTxt = mTransform.Find("PlayerGroup/RecordTxt").GetComponent<Text>();
			playerGroup = mTransform.Find("PlayerGroup").gameObject;
		}
	}
}
