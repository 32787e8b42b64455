/*
 * Logic for one weapon spirit cell in a looping scroll list, shared by several windows. SetData
 * stores the ItemEntity and loads the fixed art through LoadCom, which ends by calling RefreshCom.
 * RefreshCom redraws level, star, wearer and red-dot state, and it also runs on four weapon spirit
 * events while the cell is registered. Clicks and the tick-and-mask selection group respond only
 * inside WeaponSpiritResolvePopWindow, which keeps the multi-select state and returns it for each
 * item.
 */
using System;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 古神背包Item
    /// </summary>
    public class WeaponSpiritItem : LoopScrollCellItemDelegate
    {
        private WeaponSpiritItemComponent component;
        private BaseView view;
        /// <summary>
        /// Copied from Info.idx; this is the key passed to the resolve window.
        /// </summary>
        public int Index;
        public ItemEntity Info;
        public Action<WeaponSpiritItem> OnClick;
        /// <summary>
        /// Tick state for the resolve window, kept apart from the list's single-selection
        /// IsSelected.
        /// </summary>
        public bool isSelect;

        public WeaponSpiritItem(BaseView view)
        {
            this.view = view;
        }

        /// <summary>
        /// Item初始化。
        /// 注意区分UnInit，UnInit主要是清理工作，OnDestroy和Init方法也可以用来做一些非部件依赖的操作。
        /// </summary>
        /// <param name="item"></param>
        /// <param name="transform"></param>
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new WeaponSpiritItemComponent(transform);
            // The cell's own S3Button raises the click.
            component.mTransform.GetComponent<S3Button>().OnClickEvent = OnItemClick;
            ShowSelectedGroup(false);
            isSelect = false;
        }

        /// <summary>
        /// 在每帧列表整体刷新职责链前被触发。
        /// </summary>
        public override void OnRegister()
        {
            base.OnRegister();
            // Each watch is paired with a RemoveEvent in OnUnRegister that uses the same handler,
            // so events stop reaching cells that are no longer registered.
            Singleton<EventModule>.Ins.WatchEvent(EventId.WeaponSpirit_PutOnOk, RefreshCom);
            Singleton<EventModule>.Ins.WatchEvent(EventId.WeaponSpirit_StarUpOk, RefreshCom);
            Singleton<EventModule>.Ins.WatchEvent(EventId.WeaponSpirit_StrengtheOk, RefreshCom);
            Singleton<EventModule>.Ins.WatchEvent(EventId.WeaponSpirit_TakeOffOk, RefreshCom);
        }

        /// <summary>
        /// 在每帧列表整体刷新职责链后被触发。
        /// </summary>
        public override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.WeaponSpirit_PutOnOk, RefreshCom);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.WeaponSpirit_StarUpOk, RefreshCom);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.WeaponSpirit_StrengtheOk, RefreshCom);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.WeaponSpirit_TakeOffOk, RefreshCom);
        }

        /// <summary>
        /// item 数据设置。
        /// </summary>
        /// <param name="data"></param>
        public override void SetData(object data)
        {
            // Null data returns without touching the cell, so it keeps showing the previous item.
            if (data == null)
            {
                return;
            }

            Info = data as ItemEntity;
            Index = Info.idx;
            LoadCom();
        }

        /// <summary>
        /// 加载图片
        /// </summary>
        private void LoadCom()
        {
            var db = Info.itemBaseDB as WeaponSpiritDB;
            view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaHexagonImg(db.actorQuality), component.qua_img);
            view.LoadTex2d(UIAssetDefine.AtLoadItem + db.icon, component.icon_img);
            // Race icon: exactly one allowed race uses its RaceDB icon, or a common frame image if
            // the row is missing; several races use the frame image; no race loads nothing.
            var race = db.raceLimit.ToIntArr('=');
            if (race.Length == 1)
            {
                RaceDB raceDb = DB.Get<RaceDB>(race[0]);
                if (raceDb != null)
                {
                    view.LoadTex2d(UIAssetDefine.AtLoadCommon + raceDb.icon, component.race_icon_img);
                }
                else
                {
                    view.LoadTex2d(UIAssetDefine.AtLoadCommon + "framebg_wuqidi.png", component.race_icon_img);
                }
            }
            else if (race.Length > 1)
            {
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + "framebg_wuqidi.png", component.race_icon_img);
            }

            // If actorLimit names an ActorDB row, that actor's head is loaded into the same race
            // icon image after the race step.
            var actorDb = DB.Get<ActorDB>(db.actorLimit);
            if (actorDb != null)
            {
                view.LoadTex2d(UIAssetDefine.AtLoadHead + actorDb.headIcon, component.race_icon_img);
            }

            RefreshCom();
        }

        private void RefreshCom()
        {
            component.level_txt.text = Info.weaponSpiritProto.Level.ToString();
            component.star_txt.text = Info.weaponSpiritProto.Star.ToString();

            // A worn spirit shows its wearer's head, otherwise the stack count is written; the two
            // SetActive calls below choose which of the two is visible.
            if (Info.weaponSpiritProto.ActorId > 0)
            {
                var adb = DB.Get<ActorDB>(Info.weaponSpiritProto.ActorId);
                view.LoadTex2d(UIAssetDefine.AtLoadHead + adb.headIcon, component.actor_img);
            }
            else
            {
                component.count_txt.text = Info.count.ToString();
            }
            GameObjectUtil.SetActive(component.actor_bg_img, Info.weaponSpiritProto.ActorId > 0);
            GameObjectUtil.SetActive(component.count_txt, Info.weaponSpiritProto.ActorId <= 0);
            // The red dot shows only in WeaponSpiritWindow, and only when strengthening, star-up
            // or wearing is available; the checks stop at the first one that is true.
            var flag = ManagedSingleton<WeaponSpiritData>.Ins.CheckStrengthen(Info) ||
                       ManagedSingleton<WeaponSpiritData>.Ins.CheckStarUpgrade(Info) ||
                       ManagedSingleton<WeaponSpiritData>.Ins.CheckWearable(Info);
            GameObjectUtil.SetActive(component.hd, view is WeaponSpiritWindow && flag);
        }
        
        /// <summary>
        /// 显示勾绿group
        /// </summary>
        /// <param name="isActive"></param>
        public void ShowSelectedGroup(bool isActive)
        {
            GameObjectUtil.SetActive(component.get_img, isActive);
            GameObjectUtil.SetActive(component.mask, isActive);
        }

        /// <summary>
        /// 选中状态改变时被触发
        /// </summary>
        public override void OnSelectedChanged()
        {
            base.OnSelectedChanged();
            GameObjectUtil.SetActive(component.select_img, IsSelected);
        }
        
        /// <summary>
        /// 设置选中状态
        /// </summary>
        /// <param name="isSelected"></param>
        public void SelectAllOrNot(bool isSelected)
        {
            // Sets the tick state from outside, such as for select-all, without asking the window.
            isSelect = isSelected;
            ShowSelectedGroup(isSelect);
        }

        /// <summary>
        /// 武魂图标点击
        /// </summary>
        private void OnItemClick()
        {
            // Outside the resolve window a click does nothing; inside it, SelectOrNotItem toggles
            // this item and returns its new state.
            if (!(view is WeaponSpiritResolvePopWindow))
            {
                return;
            }
            isSelect = (view as WeaponSpiritResolvePopWindow).SelectOrNotItem(Index);
            ShowSelectedGroup(isSelect);
        }
    }
}
