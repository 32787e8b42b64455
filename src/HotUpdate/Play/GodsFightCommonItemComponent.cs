/*
 * Wraps one row of a ranking list. The constructor finds every child image, text and group under
 * the row's transform by its relative path, once, and keeps the references in public fields for
 * other code to fill in. No behaviour lives here; callers set sprites, text and visibility through
 * these fields after construction.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play
{
	/// <summary>
	/// 通用排行榜子项
	/// </summary>
	public class GodsFightCommonItemComponent : ComponentBase
	{
		/// <summary>
		/// Fields are hidden in the Inspector because the code finds them in the hierarchy; they
		/// are not assigned in the editor.
		/// </summary>
		[HideInInspector]
		public Image selectEff;
		[HideInInspector]
		public Image kuang;
		[HideInInspector]
		public Image headPhoto;
		[HideInInspector]
		public Image headBg;
		[HideInInspector]
		public Image rankIcon;
		[HideInInspector]
		public Image titleIcon;
		[HideInInspector]
		public Image di;
		[HideInInspector]
		public Image diwen;
		[HideInInspector]
		public Image selectEff1;
		[HideInInspector]
		public Image selectKuang;
		[HideInInspector]
		public Image colorBg;
		[HideInInspector]
		public Image bg;
		[HideInInspector]
		public Text title_Txt;
		[HideInInspector]
		public Text name_Txt;
		[HideInInspector]
		public Text rankNum;
		[HideInInspector]
		public Text otherTitle_Txt;
		[HideInInspector]
		public Text otherCount_Txt;
		[HideInInspector]
		public Text scoreTitle_Txt;
		[HideInInspector]
		public Text scoreCount_Txt;
		[HideInInspector]
		public Text guildName;
		[HideInInspector]
		public GameObject select;
		[HideInInspector]
		public GameObject killCount;
		[HideInInspector]
		public GameObject score;

		/// <summary>
		/// Every path is relative to the row root passed in. Transform.Find returns null for a
		/// missing node, so a renamed or moved child in the prefab makes this constructor throw a
		/// NullReferenceException instead of leaving a field empty.
		/// </summary>
		public GodsFightCommonItemComponent(Transform transform) : base(transform)
		{
			selectEff = mTransform.Find("SelectEff").GetComponent<Image>();
			// Kuang sits two levels down under HeadBg/HeadPhoto, and the title text sits under
			// HeadBg/TitleIcon, so moving the head node changes several paths at once.
			kuang = mTransform.Find("HeadBg/HeadPhoto/Kuang").GetComponent<Image>();
			headPhoto = mTransform.Find("HeadBg/HeadPhoto").GetComponent<Image>();
			headBg = mTransform.Find("HeadBg").GetComponent<Image>();
			rankIcon = mTransform.Find("RankIcon").GetComponent<Image>();
			titleIcon = mTransform.Find("HeadBg/TitleIcon").GetComponent<Image>();
			di = mTransform.Find("Di").GetComponent<Image>();
			diwen = mTransform.Find("Diwen").GetComponent<Image>();
			selectEff1 = mTransform.Find("SelectEff1").GetComponent<Image>();
			selectKuang = mTransform.Find("Select/SelectKuang").GetComponent<Image>();
			colorBg = mTransform.Find("ColorBg").GetComponent<Image>();
			bg = mTransform.Find("Bg").GetComponent<Image>();
			title_Txt = mTransform.Find("HeadBg/TitleIcon/Title_Txt").GetComponent<Text>();
			name_Txt = mTransform.Find("Name_Txt").GetComponent<Text>();
			rankNum = mTransform.Find("RankIcon/RankNum").GetComponent<Text>();
			otherTitle_Txt = mTransform.Find("KillCount/OtherTitle_Txt").GetComponent<Text>();
			otherCount_Txt = mTransform.Find("KillCount/OtherCount_Txt").GetComponent<Text>();
			scoreTitle_Txt = mTransform.Find("Score/ScoreTitle_Txt").GetComponent<Text>();
			scoreCount_Txt = mTransform.Find("Score/ScoreCount_Txt").GetComponent<Text>();
			guildName = mTransform.Find("GuildName").GetComponent<Text>();
			// Select, KillCount and Score are kept as GameObjects. Their text children are fetched
			// separately above, through the same parent paths.
			select = mTransform.Find("Select").gameObject;
			killCount = mTransform.Find("KillCount").gameObject;
			score = mTransform.Find("Score").gameObject;
		}
	}
}
