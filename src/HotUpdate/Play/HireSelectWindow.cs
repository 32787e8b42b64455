/*
 * Lists the actors that can be assigned to a hire slot. SwitchView stores the HireInfo and
 * LoadActorList fills a looping scroll list whose cells are HireActorItem instances bound to this
 * window. The window closes itself when the server confirms that an actor was set or cancelled.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    public class HireSelectWindow : DoWindow
    {
        public HireSelectComponent component;
        public NormalLoopScrollCellList actorGroup;

        private HireInfo hireInfo;
        /// <summary>
        /// Read-only access to the slot, so the cells can reach it through the window.
        /// </summary>
        public HireInfo HireInfo => hireInfo;

        public HireSelectWindow()
        {
            LoadViewPrefab("Hire/HireSelect.prefab");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            GameObjectUtil.SetActive(component.mask, true);
            hireInfo = data as HireInfo;
            LoadActorList();
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, component.mainArea.GetComponent<RectTransform>());
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new HireSelectComponent(Transform);

            actorGroup = component.actorGroup.GetComponent<NormalLoopScrollCellList>();
            // Each cell's logic object is created with a reference to this window.
            actorGroup.SetItemLogicDelegate(() => { return new HireActorItem(this); });
            actorGroup.SetItemClickCallback(OnItemClick);
            InitBtnEvents();
        }

        protected override void OnHide()
        {
            base.OnHide();
            GameObjectUtil.SetActive(component.mask, false);
            // Clears the list on hide so the next SwitchView rebuilds it for whichever slot is
            // passed in.
            actorGroup.Clear();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Either confirmation ends the selection, so the window closes through Close.
            Singleton<EventModule>.Ins.WatchEvent(EventId.Hire_Set_Ok, Close);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Hire_Cancel_Ok, Close);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Hire_Set_Ok, Close);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Hire_Cancel_Ok, Close);
        }

        private void InitBtnEvents()
        {
            component.closeBtn.OnClickEvent = Close;
            component.mask.OnClickEvent = Close;
        }

        private void OnItemClick(LoopScrollCellItem item)
        {
        }

        /// <summary>
        /// Keeps actors of the slot's race that have a proto and match its wuxing. Actors already
        /// placed in any slot of hireActorIdDict are skipped, unless it is this slot's actor, which
        /// is kept and selected. For example, with slots {1:101, 2:102} and slot 1 shown, actor 101
        /// is listed and selected, and actor 102 is left out.
        /// </summary>
        private void LoadActorList()
        {
            var actors = ManagedSingleton<ActorData>.Ins.GetActorsByRace(hireInfo.db.raceLimit);
            var actorInfos = new List<ActorInfo>();
            ActorInfo set = null;
            for (var i = 0; i < actors.Count; i++)
            {
                if (actors[i].proto != null && actors[i].db.wuxing == hireInfo.db.wuxingLimit)
                {
                    if (ManagedSingleton<HireData>.Ins.hireActorIdDict.ContainsValue(actors[i].db.id))
                    {
                        if (actors[i].db.id != ManagedSingleton<HireData>.Ins.hireActorIdDict[hireInfo.id])
                        {
                            continue;
                        }
                        set = actors[i];
                    }
                    actorInfos.Add(actors[i]);
                }
            }

            actorGroup.SetDataList(actorInfos);
            if (set != null)
            {
                actorGroup.SetSelectedId(actorInfos.IndexOf(set));
            }
            else
            {
                // When this slot has no listed actor, the first entry is selected.
                actorGroup.SetSelectedId(0);
            }
        }
    }
}
