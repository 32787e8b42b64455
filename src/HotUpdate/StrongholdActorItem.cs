/*
 * Drives one formation slot in the stronghold battle UI. The constructor shows only the add
 * button. SetData fills the slot from a team-actor proto and looks up that actor's stronghold
 * state. The HP-change and revive events then redraw the HP bar and death mask from that state.
 * While the actor is dead, a one-second timer loop redraws the revive countdown. OnRegister has to
 * run for the events to reach this slot, and OnUnRegister removes both watches and the countdown
 * loop.
 */
using Proto;
using UnityEngine;

namespace HotUpdate
{
    /// <summary>
    /// 据点战-编队
    /// </summary>
    internal class StrongholdActorItem
    {
        private Play.StrongholdActorItemComponent component;
        private UI.BaseView view;
        private StrongpointTeamActorProto proto;
        /// <summary>
        /// Stronghold-side record for the shown actor. The event handlers read hpPer, isDead and
        /// reviveTime from this object, because the event payload carries only an actor id.
        /// </summary>
        private Play.StrongholdActorInfo actorInfo;
        
        
        public StrongholdActorItem(UI.BaseView view, Transform transform)
        {
            this.view = view;
            component = new Play.StrongholdActorItemComponent(transform);
            
            //初始化
            GameObjectUtil.SetActive(component.star, false);
            GameObjectUtil.SetActive(component.addBtn, true);
            GameObjectUtil.SetActive(component.info, false);
            GameObjectUtil.SetActive(component.hot, false);
        }

        public void OnRegister()
        {
            AOT.Singleton<Event.EventModule>.Ins.WatchEvent(Play.EventId.StrongholdActorHpChange, OnActorHpChange);
            AOT.Singleton<Event.EventModule>.Ins.WatchEvent(Play.EventId.StrongholdActorRevive, OnActorRevive);
        }

        public void OnUnRegister()
        {
            AOT.Singleton<Event.EventModule>.Ins.RemoveEvent(Play.EventId.StrongholdActorHpChange, OnActorHpChange);
            AOT.Singleton<Event.EventModule>.Ins.RemoveEvent(Play.EventId.StrongholdActorRevive, OnActorRevive);
            Timer.Clear(OnCdTimer);
        }

        public void SetData(StrongpointTeamActorProto proto)
        {
            // Passing the same proto again returns at once, so this path does not reload textures
            // or start the countdown loop a second time.
            if (this.proto == proto) return;
            this.proto = proto;
            
            //移除
            GameObjectUtil.SetActive(component.addBtn, proto == null);
            GameObjectUtil.SetActive(component.info, proto != null);
            GameObjectUtil.SetActive(component.hot, proto != null);
            
            if (proto != null)
            {
                // Power is held as two parts, A and B, which BigInt.ToString joins into display
                // text.
                component.hotNum.text = BigInt.ToString(proto.Power.A, proto.Power.B);
                Play.ActorInfo actor = ManagedSingleton<Play.ActorData>.Ins.GetActorByActorId(proto.ActorId);
                // An actor with no proto shows a star count of "0".
                component.starTxt.text = actor.proto != null ? actor.proto.Star.ToString() : "0";
                component.quaTxt.text = Play.UIConfigure.GetSpriteByQua(actor.db.quality);
                view.LoadTex2d(Play.UIAssetDefine.AtLoadHead + actor.db.head, component.icon);
                // The lookup is keyed by the actor's db id, and the event handlers later match
                // against actorInfo.actorId.
                actorInfo = ManagedSingleton<Play.StrongholdData>.Ins.GetStrongholdActorInfo(actor.db.id);
                view.LoadTex2d(Play.UIAssetDefine.AtLoadCommon + Play.UIConfigure.GetActorCellQualityImg(actor.db.quality), component.bg);
                component.hp_ima.fillAmount = actorInfo.hpPer;
                GameObjectUtil.SetActive(component.mask, actorInfo.isDead);
                // The countdown text is set straight away so the mask is not blank for the first
                // second; the loop then redraws it once a second.
                if (actorInfo.isDead)
                {
                    component.time.text = TimeUtil.GetCountdownTime(actorInfo.reviveTime);
                    Timer.Loop(1f, OnCdTimer);
                }
            }
        }
        
        /// <summary>
        /// Runs once a second while the actor is dead. When isDead reads false it hides the mask
        /// and clears its own loop, so the loop stops even if no revive event arrives.
        /// </summary>
        private void OnCdTimer()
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

        private void OnActorHpChange(object data)
        {
            // The payload is a boxed int actor id; a payload of any other type makes this cast
            // throw.
            int actorId = (int)data;
            // actorInfo is null until a non-null proto has been set, so slots that were never
            // filled ignore the event.
            if (actorInfo != null && actorId == actorInfo.actorId)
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
        
        /// <summary>
        /// The countdown loop is not cleared here; OnCdTimer clears it on the first tick where
        /// isDead reads false.
        /// </summary>
        private void OnActorRevive(object data)
        {
            int actorId = (int)data;
            if (actorInfo != null && actorId == actorInfo.actorId)
            {
                component.hp_ima.fillAmount = actorInfo.hpPer;
                GameObjectUtil.SetActive(component.mask, false);
            }
        }
    }
}
