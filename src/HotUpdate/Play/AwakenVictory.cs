using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    /// <summary>
    /// Popup shown after a stage breakthrough: one cell per bead type, plus the icon, name and
    /// first attribute of the now-current stage.
    /// </summary>
    public class AwakenVictory : DoWindow
    {
        private AwakenEndTipComponent component;
        private HotUpdate.UIExtern.LoopScrollCellList rankGroup;

        public AwakenVictory()
        {
            LoadViewPrefab("Awaken/AwakenEndTip.prefab");
        }
        
        public override void OnInitArea(Dictionary<AreaType, UnityEngine.RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.popArea.GetComponent<UnityEngine.RectTransform>());
        }

        public override void SwitchView(int systemId,object data=null)
        {
            base.SwitchView(systemId, data);
            
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new AwakenEndTipComponent(Transform);
            component.title_txt.text = Lang.Ins.Get("突破成功");
            rankGroup = component.rankingView.GetComponent<HotUpdate.UIExtern.LoopScrollCellList>();
            // The list data is the integers 1 to the bead count from GetListNum, so each
            // AwakenAttAddItem receives a bead type.
            rankGroup.SetItemLogicDelegate(() => { return new AwakenAttAddItem(this); });
            component.mask_btn.OnClickEvent = OnClickClose;
         }

        protected override void OnShow()
        {
            base.OnShow();
            RefashView();
        }
        
        protected override void DoClose()
        {
            base.DoClose();
        }

        protected override void OnHide()
        {
            base.OnHide();
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
        }
        
        private void RefashView()
        {
            List<int> listNum = ManagedSingleton<AwakenData>.Ins.GetListNum();
            rankGroup.SetDataList(listNum);
            SetTitle();
        }

        private void SetTitle()
        {
            AwakenStageDB db = DB.Get<AwakenStageDB>(ManagedSingleton<AwakenData>.Ins.Stage);
           LoadTex2d(UIAssetDefine.AtLoadAwaken + db.titleIcon, component.stage_icon_img, null);
           component.name.text = Lang.Ins.DBGet(db.titleColorName);
            // Only the first attribute entry of the stage is shown. An empty struct would make
            // First throw.
            component.des.text = string.Format(Lang.Ins.Get("{0}{1}"), AttrUtils.GetAttrNameByConfig(db.ATTR_AttributeStruct.Keys.First()),AttrUtils.GetAttrValueStr(db.ATTR_AttributeStruct.First().Key, db.ATTR_AttributeStruct.First().Value));
        }

        /// <summary>
        /// Inside an instance, the popup leaves the dungeon and, once the next scene is
        /// initialized, reopens the awaken system unless a forced guide is running. Outside an
        /// instance, it simply closes.
        /// </summary>
        private void OnClickClose()
        {
            if (Singleton<SceneModule>.Ins.IsInstanceZones)
            {
                BaseRequester<DungeonRequester>.Ins.LeaveDungeon();
                Singleton<EventModule>.Ins.WatchEvent(CoreEventCode.Scene_Inited, () =>
                {
                    if (!Singleton<GuideMgr>.Ins.IsForceGuideing)
                    {
                        SystemId.Open(SystemId.AWAKEN, 19, null);
                    }
                }, 1);
            }
            else
            {
                Close();
            }
        }
    }
}
