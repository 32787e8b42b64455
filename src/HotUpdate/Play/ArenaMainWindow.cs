/*
 * Shows the arena entry screen with three ArenaItem panels for the normal, high and peak arenas.
 * OnInited wraps three prefab children in ArenaItem, OnShow stretches the view and fills each
 * panel by arena type, and OnHide clears them. While the window is registered, the high arena
 * panel is filled again each time HighArena_GetData fires.
 */
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate.Play
{
    public class ArenaMainWindow : UIView
    {
        private ArenaMainComponent component;
        /// <summary>
        /// 竞技场标题
        /// </summary>
        private ArenaItem arenaItem;
        /// <summary>
        /// 高级竞技场标题
        /// </summary>
        private ArenaItem highArenaItem;
        
        /// <summary>
        /// 巅峰竞技场标题
        /// </summary>
        private ArenaItem peakArenaItem;
        
        private ArenaData arenaData;
        
        public ArenaMainWindow()
        {
            LoadViewPrefab("Arena/ArenaMain.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new ArenaMainComponent(Transform);
            arenaData = ArenaData.Ins;
            // Each panel takes this window as its owner and a prefab child as its root. The arena
            // type it shows is set later, in OnShow.
            arenaItem = new ArenaItem(this, component.arenaItem1.transform);
            highArenaItem = new ArenaItem(this, component.arenaItem2.transform);
            peakArenaItem = new ArenaItem(this, component.arenaItem3.transform);
        }
        
        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Zero offsets put the rect's edges exactly on its anchors, so the view takes up the
            // full anchored area.
            RectTransform.offsetMax = Vector2.zero;
            RectTransform.offsetMin = Vector2.zero;
            arenaItem.SetData(ArenaType.Normal);
            highArenaItem.SetData(ArenaType.High);
            peakArenaItem.SetData(ArenaType.Peak);
        }

        protected override void OnHide()
        {
            base.OnHide();
            arenaItem.Clear();
            if (highArenaItem != null)
            {
                highArenaItem.Clear();
            }
            peakArenaItem.Clear();
        }

        #region 事件
        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.HighArena_GetData, this.RefreshHighArena);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.HighArena_GetData, this.RefreshHighArena);
        }
        #endregion
        
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
        }

        private void OnOpenRulePop()
        {
            TipsUtils.OpenCommonRulePop(62);
        }

        /// <summary> 高级竞技场刷新 </summary>
        private void RefreshHighArena()
        {
            // Fills the high arena panel again after its data arrives from the server.
            highArenaItem.SetData(ArenaType.High);
        }
    }
}
