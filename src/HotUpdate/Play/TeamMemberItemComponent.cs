/*
 * Binds the widgets of one member row: a button with its label, a head area with icon, frame and
 * title badge, a Hot area with icon and number, and name, guild, progress and stage labels. The
 * constructor resolves each one from a fixed path under mTransform.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
	public class TeamMemberItemComponent : ComponentBase
	{
		[HideInInspector]
		public S3Button btn;
		[HideInInspector]
		public Image bg;
		[HideInInspector]
		public Image headIcon;
		[HideInInspector]
		public Image kuang;
		[HideInInspector]
		public Image titleIcon;
		[HideInInspector]
		public Image hotIcon;
		[HideInInspector]
		public Text btnTxt;
		[HideInInspector]
		public Text title_Txt;
		/// <summary>
		/// The field name is a Text component holding the row's label.
		/// </summary>
		[HideInInspector]
		public Text name;
		[HideInInspector]
		public Text hotNum;
		[HideInInspector]
		public Text guildName;
		[HideInInspector]
		public Text progress;
		[HideInInspector]
		public Text stageTxt;

		/// <summary>
		/// Paths under HeadBg and Hot rely on those parent nodes existing; a null Find result makes
		/// the chained GetComponent throw.
		/// </summary>
		public TeamMemberItemComponent(Transform transform) : base(transform)
		{
			btn = mTransform.Find("Btn").GetComponent<S3Button>();;
			bg = mTransform.Find("Bg").GetComponent<Image>();
			headIcon = mTransform.Find("HeadBg/HeadIcon").GetComponent<Image>();
			kuang = mTransform.Find("HeadBg/Kuang").GetComponent<Image>();
			titleIcon = mTransform.Find("HeadBg/TitleIcon").GetComponent<Image>();
			hotIcon = mTransform.Find("Hot/HotIcon").GetComponent<Image>();
			btnTxt = mTransform.Find("Btn/BtnTxt").GetComponent<Text>();
			title_Txt = mTransform.Find("HeadBg/TitleIcon/Title_Txt").GetComponent<Text>();
			name = mTransform.Find("Name").GetComponent<Text>();
			hotNum = mTransform.Find("Hot/HotNum").GetComponent<Text>();
			guildName = mTransform.Find("GuildName").GetComponent<Text>();
			progress = mTransform.Find("Progress").GetComponent<Text>();
			stageTxt = mTransform.Find("StageTxt").GetComponent<Text>();
		}
	}
}
