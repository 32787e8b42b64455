/*
 * Shows the stronghold team screen: a fixed row of attack-team slots and a scrolling list of
 * garrison teams, both read from StrongholdData. Showing the window fills both. A team-set event
 * refreshes both, and a team-back event refreshes only the garrison list. The settings button
 * opens the team selection popup to set the attack team for the current stronghold, unless the
 * activity has ended.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UI;
using AOT;
using HotUpdate.Event;
using System.Collections.Generic;
using Proto;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class StrongholdTeamManageWindow : DoWindow
    {
        private StrongholdTeamManageComponent component;
        /// <summary>
        /// Attack slots, one for each child of the group object in child order. Slot i shows
        /// AttactTeam.Team[i].
        /// </summary>
        private StrongholdManageActorItem[] attackTeam = new StrongholdManageActorItem[3];
        private LoopScrollCellList scrollView;

        public StrongholdTeamManageWindow() : base()
        {
            LoadViewPrefab("Stronghold/StrongholdTeamManage.prefab");
        }


        protected override void OnInited()
        {
            base.OnInited();
            component = new StrongholdTeamManageComponent(Transform);
            scrollView = component.groupList.GetComponent<LoopScrollCellList>();
            scrollView.SetItemLogicDelegate(() => { return new StrongholdManageItem(this); });
            for (int i = 0; i < component.group.transform.childCount; i++)
            {
                // Each slot wraps its child transform and keeps a reference back to this window.
                attackTeam[i] = new StrongholdManageActorItem(this, component.group.transform.GetChild(i));
            }
            component.closeBtn.OnClickEvent = Close;
            component.settingBtn.OnClickEvent = OnClickSetting;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.StrongholdTeamSet, OnTeamSet, -1);
            EventModule.Ins.WatchEvent(EventId.StrongholdTeamBack, OnTeamBack, -1);
            // Each slot item registers its own listeners along with the window's, and unregisters
            // them in OnUnRegister.
            foreach (var item in attackTeam)
            {
                item.OnRegister();
            }
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.StrongholdTeamSet, OnTeamSet);
            EventModule.Ins.RemoveEvent(EventId.StrongholdTeamBack, OnTeamBack);
            foreach (var item in attackTeam)
            {
                item.OnUnRegister();
            }
        }

        protected override void OnShow()
        {
            base.OnShow();
            LoadAttackTeam();
            LoadGarrisonTeam();
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, this.RectTransform);
        }

        private void LoadAttackTeam()
        {
            for (int i = 0; i < attackTeam.Length; i++)
            {
                // When there is no attack team, every slot gets null. Otherwise slot i takes
                // Team[i], so Team needs at least as many entries as there are slots.
                StrongpointTeamActorProto actor = ManagedSingleton<StrongholdData>.Ins.AttactTeam == null ? null : ManagedSingleton<StrongholdData>.Ins.AttactTeam.Team[i];
                attackTeam[i].SetData(actor);
            }
        }

        private void LoadGarrisonTeam()
        {
            // The whole garrison list is rebound on every call.
            scrollView.SetDataList(ManagedSingleton<StrongholdData>.Ins.GarrisonTeam);
        }

        private void OnTeamSet()
        {
            LoadAttackTeam();
            LoadGarrisonTeam();
        }

        private void OnTeamBack()
        {
            // On this event only the garrison list is reloaded, and the attack slots keep their
            // current data.
            LoadGarrisonTeam();
        }

        public void OnClickSetting()
        {
            // If the activity has ended, a tip is shown and no popup opens.
            if (ManagedSingleton<StrongholdData>.Ins.ActivityItem.State == EActivityState.End)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("活动已结束"));
                return;
            }
            // The popup data asks to set the attack team for CurStrongholdId.
            WindowManager.Ins.Open<StrongholdTeamSelectWindow>(UIRootType.PopUI, new StrongholdTeamSelectWindow.Data()
            {
                type = StrongholdTeamSelectWindow.TeamType.SetAttackTeam,
                strongholdId = ManagedSingleton<StrongholdData>.Ins.CurStrongholdId,
            });
        }
    }
}
