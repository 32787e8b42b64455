/*
 * Wraps one role item in a Unity UI hierarchy. The constructor finds named children under the
 * given transform and caches their Image and Text components, plus the Mask object, in public
 * fields for other code to fill in.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

namespace HotUpdate.Play
{
public class ActorRoleItemComponent : ComponentBase
    {
        /// <summary>
        /// These fields are public so callers can reach them, but hidden from the Inspector because
        /// the constructor assigns them.
        /// </summary>
        [HideInInspector]
		public UnityEngine.UI.Image role_Ima;
		[HideInInspector]
		public UnityEngine.UI.Image up_Ima;
		[HideInInspector]
		public UnityEngine.UI.Image star_Grp;
		[HideInInspector]
		public UnityEngine.UI.Image ele_Ima;
		[HideInInspector]
		public UnityEngine.UI.Image roleDown_Btn;
		[HideInInspector]
		public UnityEngine.UI.Image roleSelected_Ima;
		[HideInInspector]
		public UnityEngine.UI.Image hD;
		[HideInInspector]
		public UnityEngine.UI.Text star_Tm;
		[HideInInspector]
		public UnityEngine.UI.Text roleBtn_Txt;
		[HideInInspector]
		public UnityEngine.UI.Text quaTxt;
		[HideInInspector]
		public GameObject mask;

        public ActorRoleItemComponent(Transform transform) : base(transform)
        {
            // Each path is relative to mTransform. If a child is missing, Find returns null and
            // GetComponent throws, so renaming a prefab child means updating its string here.
            role_Ima = this.mTransform.Find("Role_Ima").GetComponent<UnityEngine.UI.Image>();
			up_Ima = this.mTransform.Find("Up_Ima").GetComponent<UnityEngine.UI.Image>();
			star_Grp = this.mTransform.Find("Star_Grp").GetComponent<UnityEngine.UI.Image>();
			ele_Ima = this.mTransform.Find("Ele_Ima").GetComponent<UnityEngine.UI.Image>();
			// Slash paths reach nested children. RoleDown_Btn sits under Mask, so deactivating
			// mask would also hide the button and its text.
			roleDown_Btn = this.mTransform.Find("Mask/RoleDown_Btn").GetComponent<UnityEngine.UI.Image>();
			roleSelected_Ima = this.mTransform.Find("RoleSelected_Ima").GetComponent<UnityEngine.UI.Image>();
			hD = this.mTransform.Find("HD").GetComponent<UnityEngine.UI.Image>();
			star_Tm = this.mTransform.Find("Star_Grp/Star_Tm").GetComponent<UnityEngine.UI.Text>();
			roleBtn_Txt = this.mTransform.Find("Mask/RoleDown_Btn/RoleBtn_Txt").GetComponent<UnityEngine.UI.Text>();
			quaTxt = this.mTransform.Find("QuaTxt").GetComponent<UnityEngine.UI.Text>();
			mask = this.mTransform.Find("Mask").gameObject;

        }
    }
}
