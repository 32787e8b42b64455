/*
 * Looks up role display parts of a UI hierarchy once, in the constructor. It stores the Image or
 * Text found at each fixed path below mTransform. All but one path start at Top/Info/Roleinfo, and
 * the remaining one reaches into Top/Skill.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    public class TIpsComponent : ComponentBase
    {
		[HideInInspector] public UnityEngine.UI.Image role_Ima;
		[HideInInspector] public UnityEngine.UI.Image star_Grp;
		[HideInInspector] public UnityEngine.UI.Image ele_Ima;
		[HideInInspector] public UnityEngine.UI.Image roleItemLv_Grp;
		[HideInInspector] public UnityEngine.UI.Image qua_Bg_Img;
		[HideInInspector] public UnityEngine.UI.Image Skill_Item3DiI;
		[HideInInspector] public UnityEngine.UI.Text star_Tm;
		[HideInInspector] public UnityEngine.UI.Text roleItemLv_Txt;
		[HideInInspector] public UnityEngine.UI.Text quaTxt;
		public TIpsComponent(Transform transform):base(transform)
		{
			this.role_Ima = mTransform.Find("Top/Info/Roleinfo/Role_Ima").GetComponent<UnityEngine.UI.Image>();
			this.star_Grp = mTransform.Find("Top/Info/Roleinfo/Star_Grp").GetComponent<UnityEngine.UI.Image>();
			this.ele_Ima = mTransform.Find("Top/Info/Roleinfo/Ele_Ima").GetComponent<UnityEngine.UI.Image>();
			this.roleItemLv_Grp = mTransform.Find("Top/Info/Roleinfo/RoleItemLv_Grp").GetComponent<UnityEngine.UI.Image>();
			this.qua_Bg_Img = mTransform.Find("Top/Info/Roleinfo/Qua_Bg_Img").GetComponent<UnityEngine.UI.Image>();
			// Skill_Item3DiI holds the Image on the Di child of Top/Skill/Skill_Item3, the only
			// lookup outside Roleinfo.
			this.Skill_Item3DiI = mTransform.Find("Top/Skill/Skill_Item3/Di").GetComponent<UnityEngine.UI.Image>();
			// Each Text below is a child of an Image node found above it: Star_Tm under Star_Grp,
			// RoleItemLv_Txt under RoleItemLv_Grp, and QuaTxt under Qua_Bg_Img.
			this.star_Tm = mTransform.Find("Top/Info/Roleinfo/Star_Grp/Star_Tm").GetComponent<UnityEngine.UI.Text>();
			this.roleItemLv_Txt = mTransform.Find("Top/Info/Roleinfo/RoleItemLv_Grp/RoleItemLv_Txt").GetComponent<UnityEngine.UI.Text>();
			this.quaTxt = mTransform.Find("Top/Info/Roleinfo/Qua_Bg_Img/QuaTxt").GetComponent<UnityEngine.UI.Text>();
		}
    }
}
