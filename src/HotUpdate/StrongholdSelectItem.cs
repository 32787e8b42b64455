/*
 * Drives one position of a team setup screen. The position shows either an add button or the
 * chosen unit as a 3D model, with HP bar and text, element icon and quality. Power is set
 * separately through SetPower. Clicking the add button or the model opens StrongholdActorPopWindow
 * for this cell, and the actor picked there comes back through onSelectActor together with the
 * cell index. The model is a pooled UIUnit, taken on first use and reused by later binds, and
 * Release hands it back to UnitFactory.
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
    class StrongholdSelectItem
    {
        StrongholdSelectItemComponent component;
        BaseView view;
        int cell;
        Action<int, ActorInfo> onSelectActor;
        Proto.StrongpointTeamActorProto actor;
        StrongholdActorInfo actorInfo;
        UIUnit unit;
        UnitRocker rocker;
        public StrongholdSelectItem(BaseView view, Transform transform, int cell, Action<int, ActorInfo> onSelectActor)
        {
            this.view = view;
            this.cell = cell;
            this.onSelectActor = onSelectActor;
            component = new StrongholdSelectItemComponent(transform);
            // The rocker is built on pointBtn's PointEvent. It gets the unit when a model is first
            // loaded, and gets null on release.
            rocker = new UnitRocker(component.pointBtn.transform.GetComponent<PointEvent>(), component.pointBtn);

            component.add_Btn.OnClickEvent = OnClick;
            component.pointBtn.OnClickEvent = OnClick;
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
        }
        public void SetData(StrongpointTeamActorProto proto, bool playEffect)
        {
            actor = proto;

            // A null proto only hides the info and shows the add button. A loaded model and
            // actorInfo stay as they were.
            GameObjectUtil.SetActive(component.info, proto != null);
            GameObjectUtil.SetActive(component.add_Btn, proto == null);

            if (proto != null)
            {
                var info = ManagedSingleton<ActorData>.Ins.GetActorByActorId(proto.ActorId);
                LoadModel(info.db.asset);

                actorInfo = ManagedSingleton<StrongholdData>.Ins.GetStrongholdActorInfo(info.db.id);
                component.light.fillAmount = actorInfo.hpPer;
                component.hpTxt.text = actorInfo.hpTxt;

                UIConfigure.SetWuXingIcon(info.db.wuxing, view, component.wuxing);
                component.quality.text = UIConfigure.GetSpriteByQua(info.db.quality);

                if (playEffect) EffectUtils.PlayEffect(2100001, component.effectPoint.transform);
            }
        }
        public void SetPower(BigInt power)
        {
            component.hotNum.text = power.ToString(2);
        }
        /// <summary>
        /// The unit is released and unlinked from the rocker before it returns to the pool, and the
        /// field is nulled so the next LoadModel takes a fresh one. Afterwards both the info and
        /// the add button are hidden.
        /// </summary>
        public void Release()
        {
            if (unit != null)
            {
                unit.Release();
                rocker.SetUnit(null);
                Singleton<UnitFactory>.Ins.Recover(unit);
                unit = null;
            }
            actor = null;
            GameObjectUtil.SetActive(component.info, false);
            GameObjectUtil.SetActive(component.add_Btn, false);
        }
        public void LoadModel(int asset)
        {
            // With an existing unit, only its model is swapped and the rocker's angle rechecked,
            // so the parent and position set on first load are kept.
            if (unit != null)
            {
                unit.LoadHeroModel(asset, null);
                rocker.ValidateAngle();
            }
            else
            {
                // On first load a UIUnit is taken from the factory with argument 2, parented under
                // modelParent, placed at (0, -300, -250) and shown, then handed to the rocker.
                unit = Singleton<UnitFactory>.Ins.Take<UIUnit>(2);
                unit.SetParent(component.modelParent.transform);
                unit.LoadHeroModel(asset, null);
                unit.doShow = true;
                unit.Body.SetPostion(new Vector3(0, -300, -250));
                unit.Body.SetActive(true);
                rocker.SetUnit(unit);
            }
        }

        void OnClick()
        {
            Singleton<WindowManager>.Ins.Open<StrongholdActorPopWindow>(UIRootType.Tip, new StrongholdActorPopWindow.Data() { cell = cell, putOnAction = OnSetActor });
        }

        void OnSetActor(ActorInfo actor)
        {
            onSelectActor?.Invoke(cell, actor);
        }
        void OnActorHpChange(object data)
        {
            // HP and revive events only refresh the bar and text, since this slot has no death
            // mask.
            if (actorInfo != null && (int)data == actorInfo.actorId)
            {
                component.light.fillAmount = actorInfo.hpPer;
                component.hpTxt.text = actorInfo.hpTxt;
            }
        }
        void OnActorRevive(object data)
        {
            if (actorInfo != null && (int)data == actorInfo.actorId)
            {
                component.light.fillAmount = actorInfo.hpPer;
                component.hpTxt.text = actorInfo.hpTxt;
            }
        }
    }
}
