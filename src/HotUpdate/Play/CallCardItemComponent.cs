/*
 * Binds one card cell's widgets into public fields: icon, corner icon, level background and texts
 * under InfoGroup, plus an effect branch kept level by level as GameObjects. All lookups happen
 * once in the constructor, by path from the root transform.
 */
namespace HotUpdate.Play
{
    public class CallCardItemComponent : ComponentBase
    {
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image infoGroup;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image cardIcon_Ima;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image rbIcon_Ima;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image levBg;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text lev_Txt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text mat_Txt;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject effect;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject effect_ui_shenqizhaohuan;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject p;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject lizi;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject glow;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject shan;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject glowGlow;

        public CallCardItemComponent(UnityEngine.Transform transform) : base(transform)
        {
            // InfoGroup is both an Image and the parent of every other node here, so a missing
            // InfoGroup makes this first lookup throw before any field is set.
            infoGroup = mTransform.Find("InfoGroup").GetComponent<UnityEngine.UI.Image>();
            cardIcon_Ima = mTransform.Find("InfoGroup/CardIcon_Ima").GetComponent<UnityEngine.UI.Image>();
            rbIcon_Ima = mTransform.Find("InfoGroup/RbIcon_Ima").GetComponent<UnityEngine.UI.Image>();
            levBg = mTransform.Find("InfoGroup/LevBg").GetComponent<UnityEngine.UI.Image>();
            // Lev_Txt is nested inside LevBg, so deactivating LevBg's GameObject also hides the
            // level text.
            lev_Txt = mTransform.Find("InfoGroup/LevBg/Lev_Txt").GetComponent<UnityEngine.UI.Text>();
            mat_Txt = mTransform.Find("InfoGroup/Mat_Txt").GetComponent<UnityEngine.UI.Text>();
            // Effect and each node beneath it are stored, so any level can be toggled separately.
            effect = mTransform.Find("InfoGroup/Effect").gameObject;
            effect_ui_shenqizhaohuan = mTransform.Find("InfoGroup/Effect/effect_ui_shenqizhaohuan").gameObject;
            p = mTransform.Find("InfoGroup/Effect/effect_ui_shenqizhaohuan/p").gameObject;
            lizi = mTransform.Find("InfoGroup/Effect/effect_ui_shenqizhaohuan/p/lizi").gameObject;
            // Two nodes are named glow: glow holds p/glow, and glowGlow holds the child glow
            // inside it, with shan as its sibling.
            glow = mTransform.Find("InfoGroup/Effect/effect_ui_shenqizhaohuan/p/glow").gameObject;
            shan = mTransform.Find("InfoGroup/Effect/effect_ui_shenqizhaohuan/p/glow/shan").gameObject;
            glowGlow = mTransform.Find("InfoGroup/Effect/effect_ui_shenqizhaohuan/p/glow/glow").gameObject;
        }
    }
}
