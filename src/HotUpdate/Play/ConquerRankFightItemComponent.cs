/*
 * Caches the widgets of one fight-record row. The constructor hands the root transform to
 * ComponentBase, then looks up each Image and Text once, by a fixed path below the inherited
 * mTransform. Nothing else runs afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play
{	
	public class ConquerRankFightItemComponent : ComponentBase
	{
		[HideInInspector]
		public UnityEngine.UI.Image 	 di;
		[HideInInspector]
		public UnityEngine.UI.Image 	 time;
		[HideInInspector]
		public UnityEngine.UI.Image 	 headPhoto;
		[HideInInspector]
		public UnityEngine.UI.Image 	 kuang;
		[HideInInspector]
		public UnityEngine.UI.Image 	 titleIcon;
		[HideInInspector]
		public UnityEngine.UI.Image 	 hot;
		[HideInInspector]
		public UnityEngine.UI.Image 	 hotIcon;
		[HideInInspector]
		public UnityEngine.UI.Image 	 vic;
		[HideInInspector]
		public UnityEngine.UI.Image 	 fail;
		[HideInInspector]
		public UnityEngine.UI.Text 	 time_txt;
		[HideInInspector]
		public UnityEngine.UI.Text 	 title_Txt;
		[HideInInspector]
		public UnityEngine.UI.Text 	 name_Txt;
		[HideInInspector]
		public UnityEngine.UI.Text 	 hotTxt;
		[HideInInspector]
		public UnityEngine.UI.Text 	 vicTxt;
		[HideInInspector]
		public UnityEngine.UI.Text 	 failVicTxtT;
		/// <summary>
		/// A missing path makes Find return null and the chained GetComponent throw, so
		/// construction fails fast. A node without the requested component leaves its field
		/// null-equal instead.
		/// </summary>
		public ConquerRankFightItemComponent(Transform transform): base(transform)
		{
		       di = mTransform.Find("Di").GetComponent<UnityEngine.UI.Image>();
		       time = mTransform.Find("Time").GetComponent<UnityEngine.UI.Image>();
		       headPhoto = mTransform.Find("HeadBg/HeadPhoto").GetComponent<UnityEngine.UI.Image>();
		       kuang = mTransform.Find("HeadBg/HeadPhoto/Kuang").GetComponent<UnityEngine.UI.Image>();
		       titleIcon = mTransform.Find("HeadBg/TitleIcon").GetComponent<UnityEngine.UI.Image>();
		       hot = mTransform.Find("Hot").GetComponent<UnityEngine.UI.Image>();
		       hotIcon = mTransform.Find("Hot/HotIcon").GetComponent<UnityEngine.UI.Image>();
		       vic = mTransform.Find("Vic").GetComponent<UnityEngine.UI.Image>();
		       // The node name is lower-case "fail" while its sibling is "Vic". The path must
		       // match the hierarchy exactly.
		       fail = mTransform.Find("fail").GetComponent<UnityEngine.UI.Image>();
		       time_txt = mTransform.Find("Time/Time_txt").GetComponent<UnityEngine.UI.Text>();
		       title_Txt = mTransform.Find("HeadBg/TitleIcon/Title_Txt").GetComponent<UnityEngine.UI.Text>();
		       name_Txt = mTransform.Find("Name_Txt").GetComponent<UnityEngine.UI.Text>();
		       hotTxt = mTransform.Find("Hot/HotTxt").GetComponent<UnityEngine.UI.Text>();
		       vicTxt = mTransform.Find("Vic/VicTxt").GetComponent<UnityEngine.UI.Text>();
		       // Both result nodes contain a child named VicTxt. The parent in each path decides
		       // whether the text lands in vicTxt or failVicTxtT.
		       failVicTxtT = mTransform.Find("fail/VicTxt").GetComponent<UnityEngine.UI.Text>();
		}
	}
}
