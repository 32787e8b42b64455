/*
 * Holds references to one bag item cell: background and icon images, quality and count texts, and
 * an Effect branch whose nested nodes are each kept as GameObjects. The constructor resolves every
 * reference by path from the item's root transform, so each cell instance needs the same child
 * layout.
 */
namespace HotUpdate.Play
{
    public class CallBagItemComponent : ComponentBase
    {
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image itemBg_Ima;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Image itemIcon_ima;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text qua_Txt;
        [UnityEngine.HideInInspector]
        public UnityEngine.UI.Text num_Txt;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject itemGrp;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject top;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject effect;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject effect_ui_zhuangbeiliuguang;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject p;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject glow;
        [UnityEngine.HideInInspector]
        public UnityEngine.GameObject saoguang;

        public CallBagItemComponent(UnityEngine.Transform transform) : base(transform)
        {
            // Every path starts at ItemGrp; if that node is renamed, this first lookup throws and
            // no later field is assigned.
            itemBg_Ima = mTransform.Find("ItemGrp/ItemBg_Ima").GetComponent<UnityEngine.UI.Image>();
            itemIcon_ima = mTransform.Find("ItemGrp/Top/ItemIcon_ima").GetComponent<UnityEngine.UI.Image>();
            qua_Txt = mTransform.Find("ItemGrp/Top/Qua_Txt").GetComponent<UnityEngine.UI.Text>();
            num_Txt = mTransform.Find("ItemGrp/Top/Num_Txt").GetComponent<UnityEngine.UI.Text>();
            itemGrp = mTransform.Find("ItemGrp").gameObject;
            top = mTransform.Find("ItemGrp/Top").gameObject;
            // Effect and each level beneath it are stored separately, one field per depth down to
            // saoguang, so callers can toggle any level of the chain without their own lookups.
            effect = mTransform.Find("ItemGrp/Effect").gameObject;
            effect_ui_zhuangbeiliuguang = mTransform.Find("ItemGrp/Effect/effect_ui_zhuangbeiliuguang").gameObject;
            p = mTransform.Find("ItemGrp/Effect/effect_ui_zhuangbeiliuguang/p").gameObject;
            glow = mTransform.Find("ItemGrp/Effect/effect_ui_zhuangbeiliuguang/p/glow").gameObject;
            saoguang = mTransform.Find("ItemGrp/Effect/effect_ui_zhuangbeiliuguang/p/glow/saoguang").gameObject;
        }
    }
}
