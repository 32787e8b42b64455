using System.Collections.Generic;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using Proto;

namespace HotUpdate.Play
{
    /// <summary>
    /// A cell of the summon results: one ItemProto with its icon, quality frame, quality text and
    /// count. Items of quality 4 and above play the sweep effect the first time their cell is
    /// shown after a summon; effectMark, shared by the window's cells, holds the indices that have
    /// played it.
    /// </summary>
    public class CallBagItem : LoopScrollCellItemDelegate
    {
        /// <summary> 播放扫光特效的最低品质 </summary>
        public const int EffectQuality = 4;

        private readonly BaseView view;
        private readonly List<int> effectMark;
        private CallBagItemComponent component;

        public CallBagItem(BaseView view, List<int> effectMark)
        {
            this.view = view;
            this.effectMark = effectMark;
        }

        public override void Initialize(LoopScrollCellItem item, UnityEngine.Transform transform)
        {
            base.Initialize(item, transform);
            component = new CallBagItemComponent(transform);
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            var proto = data as ItemProto;
            ItemBaseDB db = ManagedSingleton<BagData>.Ins.GetItemBaseDB(proto.Id);
            view.LoadTex2d(UIAssetDefine.AtLoadItem + db.icon, component.itemIcon_ima);
            view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaImg(db.quality), component.itemBg_Ima);
            component.qua_Txt.text = UIConfigure.GetEquiQuaStr(db.quality);
            component.num_Txt.text = proto.Count > 1 ? proto.Count.ToString() : string.Empty;

            bool playEffect = db.quality >= EffectQuality && !effectMark.Contains(CellIdx);
            if (playEffect)
            {
                effectMark.Add(CellIdx);
            }
            GameObjectUtil.SetActive(component.effect, playEffect);
        }

        /// <summary> 显示/隐藏格子内容 (结果逐个揭示) </summary>
        public void SetActive(bool active)
        {
            GameObjectUtil.SetActive(component.itemGrp, active);
        }
    }
}
