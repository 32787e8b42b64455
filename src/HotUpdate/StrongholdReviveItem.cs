/*
 * Fills one cell of the revive list: a dead unit's quality, head icon and frame, shown with either
 * its revive countdown or a check mark when picked. The selection lives in
 * StrongholdReviveWindow.actors, so SetData reads the pick back from the window. Every toggle,
 * explicit select or unselect reports (actor id, selected) through the action given at
 * construction. When a revive event names this cell's unit, the cell hides itself and reports the
 * unit as unpicked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using AOT;
using HotUpdate.Event;
using HotUpdate.Play;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using Google.Protobuf.Collections;
using Proto;
namespace HotUpdate
{
    public class StrongholdReviveItem : LoopScrollCellItemDelegate
    {
        StrongholdReviveItemComponent component;
        Action<int, bool> action;
        BaseView view;
        bool selected;
        StrongholdActorInfo actorInfo;
        public StrongholdReviveItem(BaseView view, Action<int, bool> action)
        {
            this.view = view;
            this.action = action;
        }
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new StrongholdReviveItemComponent(transform);

            GameObjectUtil.SetActive(component.star, false);
            component.info.OnClickEvent = OnClick;
        }

        public override void OnClear()
        {
            base.OnClear();
            Timer.Clear(OnCdTimer);
        }
        public override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdActorRevive, OnActorRevive);
        }
        public override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdActorRevive, OnActorRevive);
        }

        public override void SetData(object data)
        {
            base.SetData(data);

            // The view has to be a StrongholdReviveWindow, because its actors list is read through
            // a cast.
            actorInfo = data as StrongholdActorInfo;
            // Each rebind takes its pick from the window's selection: a picked unit shows the
            // check mark, else the countdown.
            selected = (view as StrongholdReviveWindow).actors.Contains(actorInfo.actor.db.id);

            GameObjectUtil.SetActive(component.time, !selected);
            GameObjectUtil.SetActive(component.gou, selected);
            component.quaTxt.text = UIConfigure.GetSpriteByQua(actorInfo.actor.db.quality);
            view.LoadTex2d(UIAssetDefine.AtLoadHead + actorInfo.actor.db.headIcon, component.icon);
            view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetActorCellQualityImg(actorInfo.actor.db.quality),component.info.image);
            component.time.text = TimeUtil.GetCountdownTime(actorInfo.reviveTime);
            // The loop starts on every bind without checking isDead and stops itself once the unit
            // is alive. OnClear also stops it.
            Timer.Loop(1f, OnCdTimer);
        }

        void OnCdTimer()
        {
            if (actorInfo.isDead)
            {
                component.time.text = TimeUtil.GetCountdownTime(actorInfo.reviveTime);
            }
            else
            {
                // When the unit is alive again, only the countdown stops. The cell stays visible
                // until the revive event hides it.
                Timer.Clear(OnCdTimer);
            }
        }
        /// <summary>
        /// OnSelect and OnUnSelect set the state outright and report it, even when the cell already
        /// had that value.
        /// </summary>
        public void OnSelect()
        {
            selected = true;
            GameObjectUtil.SetActive(component.time, !selected);
            GameObjectUtil.SetActive(component.gou, selected);
            action?.Invoke(actorInfo.actor.db.id, selected);
        }
        public void OnUnSelect()
        {
            selected = false;
            GameObjectUtil.SetActive(component.time, !selected);
            GameObjectUtil.SetActive(component.gou, selected);
            action?.Invoke(actorInfo.actor.db.id, selected);
        }
        void OnClick()
        {
            // A click flips the pick, so two clicks leave the cell where it started and report
            // both changes.
            selected = !selected;
            GameObjectUtil.SetActive(component.time, !selected);
            GameObjectUtil.SetActive(component.gou, selected);
            action?.Invoke(actorInfo.actor.db.id, selected);
        }
        void OnActorRevive(object data)
        {
            if ((int)data == actorInfo.actorId)
            {
                // Reporting false hands a revived unit back as unpicked, at the same time as its
                // cell disappears.
                GameObjectUtil.SetActive(component.mTransform, false);
                action?.Invoke(actorInfo.actor.db.id, false);
            }
        }
    }
}
