/*
 * Shows one unit slot of a garrison team row. A null proto shows only the add button. Otherwise
 * the slot shows power, HP fill, quality frame, head icon, and a mask with a revive countdown
 * while the unit is dead. The StrongholdActorInfo fetched in SetData is kept, and its hpPer,
 * isDead and reviveTime are read live, so the event handlers and the countdown timer only repaint
 * from it. OnRegister hooks up HP and revive events, and OnUnRegister removes both and stops any
 * running countdown.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.Play;
using HotUpdate.UI;
using Proto;
using UnityEngine;

namespace HotUpdate
{
    class StrongholdManageActorItem
    {
        StrongholdManageActorItemComponent component;
        BaseView view;
        StrongholdActorInfo actorInfo;
        public StrongholdManageActorItem(BaseView view, Transform transform)
        {
            this.view = view;
            component = new StrongholdManageActorItemComponent(transform);
            // The star is hidden once here, and nothing else in this slot turns it back on.
            GameObjectUtil.SetActive(component.star, false);
        }
        public void OnRegister()
        {
            Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdActorHpChange, OnActorHpChange);
            Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdActorRevive, OnActorRevive);
        }
        public void OnUnRegister()
        {
            Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdActorHpChange, OnActorHpChange);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdActorRevive, OnActorRevive);
            Timer.Clear(OnCdTimer);
        }
        public void SetData(StrongpointTeamActorProto proto)
        {
            GameObjectUtil.SetActive(component.addBtn, proto == null);
            GameObjectUtil.SetActive(component.info, proto != null);
            GameObjectUtil.SetActive(component.hot, proto != null);

            if (proto != null)
            {
                component.hotNum.text = BigInt.ToString(proto.Power.A, proto.Power.B, 2, true);

                // A null proto skips this block, so actorInfo keeps the unit from the last
                // non-null bind, and events for that unit still repaint the hidden widgets.
                actorInfo = ManagedSingleton<StrongholdData>.Ins.GetStrongholdActorInfo(proto.ActorId);
                component.hp_ima.fillAmount = actorInfo.hpPer;
                GameObjectUtil.SetActive(component.mask, actorInfo.isDead);
                if (actorInfo.isDead)
                {
                    component.time.text = TimeUtil.GetCountdownTime(actorInfo.reviveTime);
                    // The countdown text is set right away so it shows before the first tick, and
                    // the loop then refreshes it until OnCdTimer sees the unit alive.
                    Timer.Loop(1f, OnCdTimer);
                }
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetActorCellQualityImg(actorInfo.actor.db.quality), component.bg);
                component.quaTxt.text = UIConfigure.GetSpriteByQua(actorInfo.actor.db.quality);
                view.LoadTex2d(UIAssetDefine.AtLoadHead + actorInfo.actor.db.headIcon, component.icon);
            }
        }
        /// <summary>
        /// The countdown stops itself: once isDead turns false, it hides the mask and clears its
        /// own loop.
        /// </summary>
        void OnCdTimer()
        {
            if (actorInfo.isDead)
            {
                component.time.text = TimeUtil.GetCountdownTime(actorInfo.reviveTime);
            }
            else
            {
                GameObjectUtil.SetActive(component.mask, false);
                Timer.Clear(OnCdTimer);
            }
        }
        void OnActorHpChange(object data)
        {
            // Events carry a boxed int actor id, and the null check covers slots that have never
            // shown a unit.
            if (actorInfo != null && (int)data == actorInfo.actorId)
            {
                component.hp_ima.fillAmount = actorInfo.hpPer;
                GameObjectUtil.SetActive(component.mask, actorInfo.isDead);
                if (actorInfo.isDead)
                {
                    component.time.text = TimeUtil.GetCountdownTime(actorInfo.reviveTime);
                    Timer.Loop(1f, OnCdTimer);
                }
            }
        }
        void OnActorRevive(object data)
        {
            if (actorInfo != null && (int)data == actorInfo.actorId)
            {
                // Revive only lifts the mask, and a running countdown ends on its next tick when
                // it sees isDead false.
                component.hp_ima.fillAmount = actorInfo.hpPer;
                GameObjectUtil.SetActive(component.mask, false);
            }
        }
    }
}
