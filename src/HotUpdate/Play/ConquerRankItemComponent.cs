/*
 * Caches the widgets of one rank-list row. The constructor hands the root transform to
 * ComponentBase, then resolves two S3Button fields and the remaining Image and Text fields by
 * fixed paths below the inherited mTransform.
 */
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play
{	
	public class ConquerRankItemComponent : ComponentBase
	{
		[HideInInspector]
		public HotUpdate.UIExtern.S3Button 	 headBg;
		[HideInInspector]
		public UnityEngine.UI.Image 	 di;
		[HideInInspector]
		public UnityEngine.UI.Image 	 headPhoto;
		[HideInInspector]
		public UnityEngine.UI.Image 	 kuang;
		[HideInInspector]
		public UnityEngine.UI.Image 	 titleIcon;
		[HideInInspector]
		public HotUpdate.UIExtern.S3Button 	 go;
		[HideInInspector]
		public UnityEngine.UI.Image 	 hot;
		[HideInInspector]
		public UnityEngine.UI.Image 	 hotIcon;
		[HideInInspector]
		public UnityEngine.UI.Text 	 title_Txt;
		[HideInInspector]
		public UnityEngine.UI.Text 	 name_Txt;
		[HideInInspector]
		public UnityEngine.UI.Text 	 hotTxt;
		[HideInInspector]
		public UnityEngine.UI.Text 	 online;
		[HideInInspector]
		public UnityEngine.UI.Text 	 goTxt;
		public ConquerRankItemComponent(Transform transform): base(transform)
		{
		       // headBg is a button, and it is also the parent whose path prefixes headPhoto,
		       // kuang, titleIcon and title_Txt. Renaming HeadBg breaks all five lookups.
		       headBg = mTransform.Find("HeadBg").GetComponent<HotUpdate.UIExtern.S3Button>();
		       go = mTransform.Find("Go").GetComponent<HotUpdate.UIExtern.S3Button>();
		       di = mTransform.Find("Di").GetComponent<UnityEngine.UI.Image>();
		       headPhoto = mTransform.Find("HeadBg/HeadPhoto").GetComponent<UnityEngine.UI.Image>();
		       kuang = mTransform.Find("HeadBg/HeadPhoto/Kuang").GetComponent<UnityEngine.UI.Image>();
		       titleIcon = mTransform.Find("HeadBg/TitleIcon").GetComponent<UnityEngine.UI.Image>();
		       hot = mTransform.Find("Hot").GetComponent<UnityEngine.UI.Image>();
		       hotIcon = mTransform.Find("Hot/HotIcon").GetComponent<UnityEngine.UI.Image>();
		       title_Txt = mTransform.Find("HeadBg/TitleIcon/Title_Txt").GetComponent<UnityEngine.UI.Text>();
		       name_Txt = mTransform.Find("Name_Txt").GetComponent<UnityEngine.UI.Text>();
		       hotTxt = mTransform.Find("Hot/HotTxt").GetComponent<UnityEngine.UI.Text>();
		       online = mTransform.Find("online").GetComponent<UnityEngine.UI.Text>();
		       goTxt = mTransform.Find("Go/GoTxt").GetComponent<UnityEngine.UI.Text>();
		}
	}
}
