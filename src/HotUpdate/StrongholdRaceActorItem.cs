/*
 * Fills one cell of a unit list grouped by race. The cell shows quality text and square frame,
 * head icon, an attack or garrison tag, HP bar and text, star count, a death mask with revive
 * countdown, and a highlight while selected. The cell keeps the StrongholdActorInfo for its unit
 * and repaints from it on HP and revive events, which carry the actor id. Event handlers live
 * between OnRegister and OnUnRegister, while the countdown timer is stopped only in OnClear.
 */
using System;
using AOT;
using HotUpdate.Event;
using HotUpdate.Play;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;

using HotUpdate.UIExtern;
namespace HotUpdate
{
    class StrongholdRaceActorItem : LoopScrollCellItemDelegate
    {
        StrongholdRaceActorItemComponent component;
        BaseView view;
        StrongholdActorInfo actorInfo;
        public StrongholdRaceActorItem(BaseView view)
        {
            this.view = view;
        }
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);

            component = new StrongholdRaceActorItemComponent(transform);
        }
        public override void OnRegister()
        {
            base.OnRegister();

            Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdActorHpChange, OnActorHpChange);
            Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdActorRevive, OnActorRevive);
        }
        public override void OnUnRegister()
        {
            base.OnUnRegister();

            Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdActorHpChange, OnActorHpChange);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdActorRevive, OnActorRevive);
        }
        public override void OnClear()
        {
            Timer.Clear(OnCdTimer);
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            // SetData expects an ActorInfo as its data, and the rest of the method reads its db
            // and proto.
            ActorInfo actor = data as ActorInfo;
            component.quaTxt.text = UIConfigure.GetSpriteByQua(actor.db.quality);
            view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(actor.db.quality), component.mTransform.GetComponent<Image>());
            view.LoadTex2d(UIAssetDefine.AtLoadHead + actor.db.head, component.icon);

            // The attack team is checked before the garrisons, so a unit listed in both is tagged
            // attack. AttactTeam may be null, and the garrison check scans every garrison team.
            if (ManagedSingleton<StrongholdData>.Ins.AttactTeam != null && Array.Exists(ManagedSingleton<StrongholdData>.Ins.AttactTeam.Team, x => x != null && x.ActorId == actor.db.id))
            {
                GameObjectUtil.SetActive(component.state, true);
                view.LoadTex2d(UIAssetDefine.AtLoadStronghold + "frame_jdz_27.png", component.state);
                component.stateTxt.text = Singleton<Lang>.Ins.Get("进攻");
            }
            else if (ManagedSingleton<StrongholdData>.Ins.GarrisonTeam.Exists(x => Array.Exists(x.Team, a => a.ActorId == actor.db.id)))
            {
                GameObjectUtil.SetActive(component.state, true);
                view.LoadTex2d(UIAssetDefine.AtLoadStronghold + "frame_jdz_28.png", component.state);
                component.stateTxt.text = Singleton<Lang>.Ins.Get("驻军");
            }
            else
            {
                GameObjectUtil.SetActive(component.state, false);
            }

            // actorInfo is replaced on every bind, so a recycled cell's handlers compare event ids
            // against the unit it now shows.
            actorInfo = ManagedSingleton<StrongholdData>.Ins.GetStrongholdActorInfo(actor.db.id);
            component.hpLight.fillAmount = actorInfo.hpPer;
            component.hpTxt.text = actorInfo.hpTxt;
            GameObjectUtil.SetActive(component.mask, actorInfo.isDead);
            if (actorInfo.isDead)
            {
                component.time.text = TimeUtil.GetCountdownTime(actorInfo.reviveTime);
                Timer.Loop(1f, OnCdTimer);
            }

            component.starTxt.text = actor.proto.Star.ToString();
            // The tag is worked out again, with the same priority, after the star text. This pass
            // sets only its visibility and text, so the frame image loaded above stays.
            if (ManagedSingleton<StrongholdData>.Ins.AttactTeam != null && Array.Exists(ManagedSingleton<StrongholdData>.Ins.AttactTeam.Team, x => x != null && x.ActorId == actor.db.id))
            {
                GameObjectUtil.SetActive(component.state, true);
                component.stateTxt.text = Singleton<Lang>.Ins.Get("进攻");
            }
            else if (ManagedSingleton<StrongholdData>.Ins.GarrisonTeam.Exists(x => Array.Exists(x.Team, a => a.ActorId == actor.db.id)))
            {
                GameObjectUtil.SetActive(component.state, true);
                component.stateTxt.text = Singleton<Lang>.Ins.Get("驻军");
            }
            else
            {
                GameObjectUtil.SetActive(component.state, false);
            }
        }
        public override void OnSelectedChanged()
        {
            base.OnSelectedChanged();

            // IsSelected comes from the base cell, and the highlight mirrors it whenever the list
            // changes the selection.
            GameObjectUtil.SetActive(component.selectedIma, IsSelected);
        }
        /// <summary>
        /// The countdown ends itself once the unit is no longer dead, by hiding the mask and
        /// clearing its own loop.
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
            // actorInfo is read without a null check, so an HP or revive event has to arrive only
            // after this cell's first SetData.
            if ((int)data == actorInfo.actorId)
            {
                component.hpLight.fillAmount = actorInfo.hpPer;
                component.hpTxt.text = actorInfo.hpTxt;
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
            // Revive refreshes the HP and hides the mask, and any running countdown stops on its
            // next tick.
            if ((int)data == actorInfo.actorId)
            {
                component.hpLight.fillAmount = actorInfo.hpPer;
                component.hpTxt.text = actorInfo.hpTxt;
                GameObjectUtil.SetActive(component.mask, false);
            }
        }
    }
}
