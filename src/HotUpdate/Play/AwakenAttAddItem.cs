/*
 * Fills one row of a looping scroll list with an awaken attribute bonus. SetData turns the boxed
 * integer type into an AwakenBeadInfo from AwakenData. Refash then shows the first attribute of
 * that info as the next bonus, and the first attribute of GetLastInfo for the same type as the
 * current bonus.
 */
using DG.Tweening;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class AwakenAttAddItem : LoopScrollCellItemDelegate
    {
        private Attr_Add_ChangeComponent component;
        private AwakenVictory win;
        private AwakenBeadInfo info;

        private int costId;

        private readonly string firstLine = "common_line_biaotizhuangshixian.png";
        private readonly string Line = "line_shs_xian.png";

        public AwakenAttAddItem(AwakenVictory window)
        {
            win = window;
        }

        public override void Initialize(LoopScrollCellItem item, Transform trans)
        {
            base.Initialize(item, trans);

            component = new Attr_Add_ChangeComponent(trans);
        }

        public override void SetData(object data)
        {
            // The data must be a boxed int; any other object makes the unboxing cast throw.
            info = ManagedSingleton<AwakenData>.Ins.GetInfo((int)data);

            Refash();
        }

        private void Refash()
        {
            // The background shows only for odd types: type 3 gives 3 % 2 = 1 and the row is
            // shaded, while type 4 gives 0 and is not.
            GameObjectUtil.SetActive(component.bg, info.Type % 2 != 0);

            AwakenBeadInfo lastInfo = ManagedSingleton<AwakenData>.Ins.GetLastInfo(info.Type);

            var curBa = info.Db.ATTR_AttributeStruct;
            // Only the first attribute entry is shown, and First throws if the attribute struct is
            // empty.
            KeyValuePair<int, BigInt> curKv = curBa.First();

            var key = curKv.Key;
            component.name.text = AttrUtils.GetAttrName(key);//获取当前属性名称
            component.next.text = "+" + AttrUtils.GetAttrValueStr(key, curKv.Value, false);

            var lastBa = lastInfo.Db.ATTR_AttributeStruct;
            KeyValuePair<int, BigInt> lastKv = lastBa.First();
            //数值

            component.cur.text = "+" + AttrUtils.GetAttrValueStr(lastKv.Key, lastKv.Value, false);
        }
    }
}
