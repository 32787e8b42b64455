/*
 * Draws one layer cell of a stage in a looping scroll list: the layer number, its icon, a
 * connector to the previous cell, and locked, passed and selected states read from TeamData. The
 * list calls Initialize once per pooled cell to bind components, SetData each time the cell is
 * reused, and OnSelectedChanged when the selection moves. Icons alternate between a left and a
 * right position, so consecutive layers zigzag.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// 队伍详情 层对象
    /// </summary>
    public class TeamLayerItem : UIExtern.LoopScrollCellItemDelegate
    {
        public TeamLayerItemComponent component;
       
        private RectTransform icon;
        private TeamMountainDB db;
        private UI.BaseView view;
        public TeamLayerItem(UI.BaseView view)
        {
            this.view = view;
        }

       
        public override void Initialize(UIExtern.LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new TeamLayerItemComponent(transform);
            // Cached so the zigzag placement can move the icon on every refresh without casting
            // again.
            icon = component.icon.transform as RectTransform;

        }
        public override void OnRegister()
        {
        }
        public override void OnUnRegister()
        {
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            db = data as TeamMountainDB;
            LoadCom();
        }
        void LoadCom()
        {
            component.passTxt.text = Lang.Ins.Get("今日已通关");
            component.layerTxt.text = string.Format(Lang.Ins.Get("第{0}层"), db.layer);
            view.LoadTex2d(UIAssetDefine.AtLoadTeam + db.layerIcon, component.icon);
            // The cell at index 0 has no cell before it, so its connector is hidden.
            GameObjectUtil.SetActive(component.connect, CellIdx != 0);

            // The parity of the stage's layer count decides which indices go left. With 5 layers
            // (odd), even indices sit at x 71, so index 4 is left. With 6 layers, odd indices sit
            // at x 71, so index 5 is left. Either way the last cell lands at x 71.
            bool isEven = ManagedSingleton<TeamData>.Ins.GetLayerListByStage(db.stage).Count % 2 == 0;
            if (isEven ? CellIdx % 2 != 0 : CellIdx % 2 == 0)
            {
                icon.anchoredPosition = new Vector2(71, 0);
                component.connect.transform.eulerAngles = new Vector3(0, 0, 6f);

            }
            else
            {
                // Each side has its own connector rotation: 6 degrees goes with x 71 and 143
                // degrees with x 451.
                icon.anchoredPosition = new Vector2(451, 0);
                component.connect.transform.eulerAngles = new Vector3(0, 0, 143f);
            }
            
            //解锁状态
            bool isOpen = ManagedSingleton<TeamData>.Ins.CheckLayerIsOpen(db.stage, db.layer);
            //是否通关
            bool isPass = ManagedSingleton<TeamData>.Ins.CheckLayerIsPass(db.stage, db.layer);

            // Locked layers are grayed and passed layers show the pass mark; the two checks are
            // made independently.
            component.icon.Gray(!isOpen);
            GameObjectUtil.SetActive(component.passIma, isPass);
        }
        public override void OnSelectedChanged()
        {
            base.OnSelectedChanged();
            GameObjectUtil.SetActive(component.selected, IsSelected);
        }
    }
}
