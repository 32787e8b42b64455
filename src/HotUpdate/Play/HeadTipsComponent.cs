/*
 * Binds child nodes of a UI hierarchy to typed fields once, when the object is built. The
 * constructor walks fixed paths below mTransform, takes the Image or Text on each node and stores
 * it in a public field. Other code can then write sprites and strings through these fields without
 * searching the hierarchy again. Nothing else runs here, so the fields are the whole interface.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    public class HeadTIpsComponent : ComponentBase
    {
		[HideInInspector] public UnityEngine.UI.Image mainArea;
		[HideInInspector] public UnityEngine.UI.Image quaImg;
		[HideInInspector] public UnityEngine.UI.Image icon;
		[HideInInspector] public UnityEngine.UI.Image titleIcon;
		[HideInInspector] public UnityEngine.UI.Text hold_Txt1;
		[HideInInspector] public UnityEngine.UI.Text hold_Txt2;
		[HideInInspector] public UnityEngine.UI.Text hold_Txt3;
		[HideInInspector] public UnityEngine.UI.Text att_Txt1;
		[HideInInspector] public UnityEngine.UI.Text att_Txt2;
		[HideInInspector] public UnityEngine.UI.Text att_Txt3;
		[HideInInspector] public UnityEngine.UI.Text title_Txt;
		[HideInInspector] public UnityEngine.UI.Text nameTxt;
		[HideInInspector] public UnityEngine.UI.Text typeTxt;
		/// <summary>
		/// The base constructor runs before this body, and every lookup below reads mTransform from
		/// ComponentBase. Each Find starts at mTransform, so the order of the lines does not
		/// matter. If a path is missing, Find returns null and the chained GetComponent throws, so
		/// construction ends with no instance.
		/// </summary>
		public HeadTIpsComponent(Transform transform):base(transform)
		{
			this.mainArea = mTransform.Find("MainArea").GetComponent<UnityEngine.UI.Image>();
			this.quaImg = mTransform.Find("MainArea/QuaImg").GetComponent<UnityEngine.UI.Image>();
			// Icon sits under QuaImg, so moving or renaming QuaImg changes both this path and the
			// one above.
			this.icon = mTransform.Find("MainArea/QuaImg/Icon").GetComponent<UnityEngine.UI.Image>();
			this.titleIcon = mTransform.Find("MainArea/titleIcon").GetComponent<UnityEngine.UI.Image>();
			this.hold_Txt1 = mTransform.Find("MainArea/Attr_Grp/Hold_Txt1").GetComponent<UnityEngine.UI.Text>();
			this.hold_Txt2 = mTransform.Find("MainArea/Attr_Grp/Hold_Txt2").GetComponent<UnityEngine.UI.Text>();
			this.hold_Txt3 = mTransform.Find("MainArea/Attr_Grp/Hold_Txt3").GetComponent<UnityEngine.UI.Text>();
			this.att_Txt1 = mTransform.Find("MainArea/Attr_Grp/Att_Txt1").GetComponent<UnityEngine.UI.Text>();
			this.att_Txt2 = mTransform.Find("MainArea/Attr_Grp/Att_Txt2").GetComponent<UnityEngine.UI.Text>();
			this.att_Txt3 = mTransform.Find("MainArea/Attr_Grp/Att_Txt3").GetComponent<UnityEngine.UI.Text>();
			this.title_Txt = mTransform.Find("MainArea/titleIcon/Title_Txt").GetComponent<UnityEngine.UI.Text>();
			this.nameTxt = mTransform.Find("MainArea/NameTxt").GetComponent<UnityEngine.UI.Text>();
			this.typeTxt = mTransform.Find("MainArea/TypeTxt").GetComponent<UnityEngine.UI.Text>();
		}
    }
}
