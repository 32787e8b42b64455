/*
 * Drives one entry of the stronghold window's situation list: an enemy strike, a garrison, or the
 * local player's own attack. Entries are reused: Take subscribes to three stronghold events,
 * SetData binds window, stronghold and type, and Restore stops the countdown, moves the object to
 * the hide layer and unsubscribes; Destroy removes the object for good. Each handler compares the
 * event's stronghold id with the bound one and asks the window to remove the entry once its
 * situation has ended.
 */
using AOT;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.Event;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class StrongholdSituationItem
    {
        private StrongholdSituationItemComponent component;
        private StrongholdWindow view;
        public ESituationType type;
        public StrongholdInfo info;
        private float curCdTime;
        private float totalTime;

        public StrongholdSituationItem(GameObject go)
        {
            component = new StrongholdSituationItemComponent(go.transform);
            component.mTransform.GetComponent<S3Button>().OnClickEvent = OnClick;
        }

        /// <summary>
        /// The handlers read info and view, which SetData binds.
        /// </summary>
        public void Take()
        {
            Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdWalfStart, OnWalfStart);
            Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdBattleFightEnd, OnBattleFightEnd);
            Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdTeamBack, OnTeamBack);
        }

        public void Restore()
        {
            // Clearing the timer stops an attack countdown from ticking on a hidden entry.
            Timer.Clear(OnCdTimer);
            component.mTransform.SetParent(Container.HideLayer);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdWalfStart, OnWalfStart);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdBattleFightEnd, OnBattleFightEnd);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdTeamBack, OnTeamBack);
        }

        public void Destroy()
        {
            Object.Destroy(component.mTransform.gameObject);
        }

        public void SetParent(Transform parent)
        {
            component.mTransform.SetParent(parent);
            // SetParent keeps the world pose, so local z and scale are reset to sit flat at the
            // new parent's scale.
            Vector3 pos = component.mTransform.localPosition;
            pos.z = 0;
            component.mTransform.localPosition = pos;
            component.mTransform.localScale = Vector3.one;
        }

        public void SetSiblingIndex(int index)
        {
            component.mTransform.SetSiblingIndex(index);
        }

        public void SetData(StrongholdWindow view, StrongholdInfo info, ESituationType type)
        {
            this.info = info;
            this.view = view;
            this.type = type;

            if (this.type == ESituationType.EnemyStrike)
            {
                component.title.text = "<color=#fa2e31>" + Singleton<Lang>.Ins.Get("敌军来袭") + "</color>";
                component.name.text = ManagedSingleton<StrongholdData>.Ins.GetStrongholdName(info);
                GameObjectUtil.SetActive(component.name, true);
                GameObjectUtil.SetActive(component.progress, false);
                view.LoadTex2d(UIAssetDefine.AtLoadStronghold + "icon_jdz_10.png", component.icon);
                view.LoadTex2d(UIAssetDefine.AtLoadStronghold + "icon_jdz_13.png", component.rightIcon);
            }
            else if (this.type == ESituationType.Garrison)
            {
                component.title.text = Singleton<Lang>.Ins.Get("驻守据点");
                component.name.text = ManagedSingleton<StrongholdData>.Ins.GetStrongholdName(info);
                GameObjectUtil.SetActive(component.name, true);
                GameObjectUtil.SetActive(component.progress, false);
                view.LoadTex2d(UIAssetDefine.AtLoadStronghold + "icon_jdz_11.png", component.icon);
                view.LoadTex2d(UIAssetDefine.AtLoadStronghold + "icon_jdz_14.png", component.rightIcon);
            }
            else
            {
                component.title.text = Singleton<Lang>.Ins.Get("攻城中...");
                GameObjectUtil.SetActive(component.name, false);
                GameObjectUtil.SetActive(component.progress, true);
                // The bar follows the local player's own fight here; if none is listed, the bar
                // shows without starting a countdown.
                var fightInfo = info.fightList.Find(x => GlobalModule.SelfData.HeroId.IsSame(x.attackInfo.Id));
                view.LoadTex2d(UIAssetDefine.AtLoadStronghold + "icon_jdz_12.png", component.icon);
                view.LoadTex2d(UIAssetDefine.AtLoadStronghold + "icon_jdz_13.png", component.rightIcon);
                if (fightInfo != null)
                    OnStartCD(fightInfo);
            }
        }

        public void OnStartCD(StrongholdFightInfo fightInfo)
        {
            // Remaining seconds: a fight ending 90500 ms after the current server time gives 90.5
            // for both values; a fight already over only clears any running timer.
            totalTime = curCdTime = (fightInfo.fightEndTime - Singleton<ServerTime>.Ins.Time) * 0.001f;
            if (totalTime <= 0)
            {
                Timer.Clear(OnCdTimer);
                return;
            }

            component.progressLight.fillAmount = 1;
            component.progressTxt.text = TimeUtil.FormatTime3((int)curCdTime);
            Timer.Loop(1f, OnCdTimer);
        }

        void OnCdTimer()
        {
            curCdTime--;
            // Each tick removes one second: from 90.5 the first tick gives 89.5 and a fill of
            // about 0.99. Once the fill reaches zero or below the timer stops and the text keeps
            // its last value.
            float fillAmount = curCdTime / totalTime;
            component.progressLight.fillAmount = fillAmount;

            if (fillAmount > 0)
            {
                component.progressTxt.text = TimeUtil.FormatTime3((int)curCdTime);
            }
            else
            {
                Timer.Clear(OnCdTimer);
            }
        }

        void OnBattleFightEnd(object data)
        {
            // The event data is a stronghold id; an attack entry goes once the local player has no
            // fight left there.
            if ((int)data == info.db.id && type == ESituationType.Attack)
                if (!info.fightList.Exists(x => GlobalModule.SelfData.HeroId.IsSame(x.attackInfo.Id)))
                    view.RemoveSituation(this);
        }

        void OnWalfStart(object data)
        {
            // An enemy-strike entry ends only when the stronghold has neither pending attackers
            // nor fights.
            if ((int)data == info.db.id && type == ESituationType.EnemyStrike
                && info.attackList.Count == 0 && info.fightList.Count == 0)
                view.RemoveSituation(this);
        }

        void OnTeamBack(object data)
        {
            if ((int)data != info.db.id)
                return;

            if (type == ESituationType.EnemyStrike)
            {
                if (info.attackList.Count == 0 && info.fightList.Count == 0)
                    view.RemoveSituation(this);
            }
            else if (type == ESituationType.Garrison)
            {
                // A garrison entry ends when the local player has left the garrison list.
                if (!info.garrisonList.Exists(x => GlobalModule.SelfData.HeroId.IsSame(x.Id)))
                    view.RemoveSituation(this);
            }
        }

        void OnClick()
        {
            view.MoveToStronghold(info.db.id);
            Singleton<WindowManager>.Ins.Open<StrongholdCombatWindow>(UIRootType.UI, info);
        }
    }
}
