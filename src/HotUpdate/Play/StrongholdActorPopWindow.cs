/*
 * Shows a popup for picking an actor to place into a stronghold cell, listing the actors of two
 * races side by side. SwitchView takes a Data object, derives the two race ids from its cell and
 * fills one StrongholdRaceItem per race. A click in either list comes back through OnClick, which
 * records the choice and greys the put-on button when the actor is already in the attack team or a
 * garrison team. OnClickPutOn repeats those checks, adds a death check, and only then hands the
 * actor to the caller's callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AOT;
using UnityEngine;
using HotUpdate.UI;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class StrongholdActorPopWindow : DoWindow
    {
        StrongholdActorPopComponent component;
        int cell;
        ActorInfo curActor;
        Action<ActorInfo> putOnAction;
        /// <summary>
        /// One slot per race list; OnInited binds each child of component.group to a slot in child
        /// order, so the group needs exactly as many children as there are slots (two).
        /// </summary>
        StrongholdRaceItem[] raceItems = new StrongholdRaceItem[2];

        public StrongholdActorPopWindow()
        {
            LoadViewPrefab("Stronghold/StrongholdActorPop.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new StrongholdActorPopComponent(Transform);
            for (int i = 0; i < component.group.transform.childCount; i++)
            {
                raceItems[i] = new StrongholdRaceItem(this, component.group.transform.GetChild(i), OnClick);
            }
            InitBtnEvents();
        }

        protected override void OnShow()
        {
            base.OnShow();
            // The mark overlay is active only while the window is shown, and InitBtnEvents wires
            // it to Close, so clicking it dismisses the window.
            GameObjectUtil.SetActive(component.mark, true);
        }

        protected override void OnHide()
        {
            base.OnHide();
            GameObjectUtil.SetActive(component.mark, false);
        }

        void OnClick(ActorInfo actor)
        {
            // Race ids are odd for slot 0 and even for slot 1, so race % 2 picks the opposite
            // slot: an actor of race 3 gives index 1, clearing the previous selection in the other
            // list.
            raceItems[actor.db.race % 2].SetUnSelected();
            curActor = actor;

            if (ManagedSingleton<StrongholdData>.Ins.AttactTeam != null && Array.Exists(ManagedSingleton<StrongholdData>.Ins.AttactTeam.Team, x => x != null && x.ActorId == curActor.db.id))
            {
                component.putOnBtn.SetGray(false);
                return;
            }

            if (ManagedSingleton<StrongholdData>.Ins.GarrisonTeam.Exists(x => Array.Exists(x.Team, a => a.ActorId == curActor.db.id)))
            {
                component.putOnBtn.SetGray(false);
                return;
            }

            component.putOnBtn.SetDefault();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.putOnTxt.text = Singleton<Lang>.Ins.Get("上阵");
            component.title.text = Singleton<Lang>.Ins.Get("选择古神");
        }

        public void InitBtnEvents()
        {
            component.closeBtn.OnClickEvent = Close;
            component.putOnBtn.OnClickEvent = OnClickPutOn;
            component.mark.OnClickEvent = Close;
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (data != null)
            {
                Data info = data as Data;
                cell = info.cell;
                putOnAction = info.putOnAction;
                // Cleared so that an actor picked for the previous cell cannot be put on for this
                // one.
                curActor = null;
                for (int i = 0; i < raceItems.Length; i++)
                {
                    // Each cell maps to two consecutive races: cell 2 gives races 5 and 6.
                    int cd = cell * 2 + 1 + i;
                    List<ActorInfo> infos = ManagedSingleton<ActorData>.Ins.GetActorsByRace(cd).Where(ActorFilter).ToList();
                    raceItems[i].SetData(infos, cd);
                }
            }
        }

        void OnClickPutOn()
        {
            if (curActor == null)
                return;

            if (ManagedSingleton<StrongholdData>.Ins.AttactTeam != null && Array.Exists(ManagedSingleton<StrongholdData>.Ins.AttactTeam.Team, x => x != null && x.ActorId == curActor.db.id))
            {
                TipsUtils.OpenLangTips("该古神已经在进攻队伍中，无法上阵");
                return;
            }

            if (ManagedSingleton<StrongholdData>.Ins.GarrisonTeam.Exists(x => Array.Exists(x.Team, a => a.ActorId == curActor.db.id)))
            {
                TipsUtils.OpenLangTips("该古神已经在其他驻军队伍中，无法上阵");
                return;
            }


            // Reached only after both team checks pass; the dead flag comes from the stronghold's
            // own record for this actor.
            if (ManagedSingleton<StrongholdData>.Ins.GetStrongholdActorInfo(curActor.db.id).isDead)
            {
                TipsUtils.OpenLangTips("该古神已阵亡，无法上阵");
                return;
            }

            putOnAction?.Invoke(curActor);
        }

        bool ActorFilter(ActorInfo actor)
        {
            // Actors without proto data are left out of both lists.
            return actor.proto != null;
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        public class Data
        {
            public int cell;
            public Action<ActorInfo> putOnAction;
        }
    }
}
