/*
 * Fills one row of the team-management scroll list with a garrisoned team: the stronghold name,
 * three StrongholdManageActorItem slots, and withdraw and replace buttons. The row passes
 * OnRegister and OnUnRegister on to every slot, so their event handlers follow the row's lifetime.
 * Withdraw asks for confirmation, then asks the requester to pull the team back. Replace either
 * opens the garrison picker for the current stronghold or offers a march, paid in energy, to
 * another stronghold. Both actions refuse once the activity state is End.
 */
using AOT;
using HotUpdate.Play;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using Proto;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate
{
    class StrongholdManageItem : LoopScrollCellItemDelegate
    {
        StrongholdManageItemComponent component;
        StrongholdTeamInfo team;
        BaseView view;
        /// <summary>
        /// There are always three slots. Initialize expects the group to have at most three
        /// children, and SetData expects team.Team to have at least three entries. A null entry
        /// shows that slot's add button.
        /// </summary>
        StrongholdManageActorItem[] attackTeam = new StrongholdManageActorItem[3];
        public StrongholdManageItem(BaseView view)
        {
            this.view = view;
        }
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);

            component = new StrongholdManageItemComponent(transform);

            for (int i = 0; i < component.group.transform.childCount; i++)
            {
                attackTeam[i] = new StrongholdManageActorItem(view, component.group.transform.GetChild(i));
            }
            component.withdrawBtn.OnClickEvent = OnClickWithDraw;
            component.replaceBtn.OnClickEvent = OnClickChange;
        }
        public override void OnRegister()
        {
            base.OnRegister();
            foreach (var item in attackTeam) item.OnRegister();
        }
        public override void OnUnRegister()
        {
            base.OnUnRegister();
            foreach (var item in attackTeam) item.OnUnRegister();
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            team = data as StrongholdTeamInfo;

            component.nameTxt.text = ManagedSingleton<StrongholdData>.Ins.GetStrongholdName(team.strongholdId);

            for (int i = 0; i < attackTeam.Length; i++)
            {
                attackTeam[i].SetData(team.Team[i]);
            }
        }
        void OnClickWithDraw()
        {
            if (ManagedSingleton<StrongholdData>.Ins.ActivityItem.State == EActivityState.End)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("活动已结束"));
                return;
            }

            string strongholdName = ManagedSingleton<StrongholdData>.Ins.GetStrongholdName(team.strongholdId);
            // The checks inside this callback run when the player confirms, not when the dialog
            // opens, so they see the team and fight state at that moment.
            TipsUtils.OpenPopView(string.Format(Singleton<Lang>.Ins.Get("是否撤下[{0}]驻守的古神队伍？"), strongholdName), () =>
            {
                // Array.Exists looks for any non-null member that is still alive. If there is
                // none, for example when all three are dead, there is nothing to withdraw.
                if (Array.Exists(team.Team, x => x != null && !ManagedSingleton<StrongholdData>.Ins.GetStrongholdActorInfo(x.ActorId).isDead) == false)
                {
                    TipsUtils.OpenLangTips("该据点的古神队伍已经阵亡，无需撤下");
                    return;
                }
                // A fight entry that is not a guard fight and whose guardInfo id matches this
                // player's hero counts as the team being in combat, which blocks the withdrawal.
                if (ManagedSingleton<StrongholdData>.Ins.FightInfoList.Exists(x => !x.isGuard && GlobalModule.SelfData.HeroId.IsSame(x.guardInfo.Id)))
                {
                    TipsUtils.OpenLangTips("该据点的古神队伍正在战斗，请稍后再试");
                    return;
                }
                BaseRequester<StrongholdRequester>.Ins.OnStrongholdTeamBack(team.strongholdId, false);
            }, null, Singleton<Lang>.Ins.Get("确定撤下"), "取消", "提示", true);
        }
        void OnClickChange()
        {
            if (ManagedSingleton<StrongholdData>.Ins.ActivityItem.State == EActivityState.End)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("活动已结束"));
                return;
            }

            if (ManagedSingleton<StrongholdData>.Ins.CurStrongholdId != team.strongholdId)
            {
                var strongholdInfo = ManagedSingleton<StrongholdData>.Ins.GetStronghold(team.strongholdId);

                List<StrongholdCell> walkCells = ManagedSingleton<StrongholdData>.Ins.GetWalkPath(strongholdInfo);
                // An empty path leads to the popup saying that strongholds which are not adjacent
                // cannot be marched to.
                if (walkCells.Count > 0)
                {
                    string strongholdName = ManagedSingleton<StrongholdData>.Ins.GetStrongholdName(strongholdInfo.db.id);

                    // The cost is path length times the per-cell energy, minus one. For example, 4
                    // cells at 10 each gives 39. The same number is shown in the prompt and
                    // checked against the bag.
                    int energy = walkCells.Count * ManagedSingleton<StrongholdData>.Ins.Db.unit_distance_energy - 1;
                    TipsUtils.OpenPopView(string.Format(Singleton<Lang>.Ins.Get("是否行军前往[{0}]进行古神换防？本次行军消耗{1}点体力"), strongholdName, energy), () =>
                    {
                        // Energy is checked when the player confirms, against the bag's
                        // StrongholdEnergy currency, and the march request is sent only if it
                        // covers the cost.
                        if (ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.StrongholdEnergy).ToInt() < energy)
                        {
                            TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("您的体力不足，无法行军"));
                            return;
                        }
                        Singleton<WindowManager>.Ins.Close<StrongholdTeamManageWindow>(true);
                        // The walk request takes the path as the list of cell db ids, sent after
                        // the manage window closes.
                        var walkIds = walkCells.ConvertAll(x => x.db.id);
                        BaseRequester<StrongholdRequester>.Ins.OnStrongholdTeamWalk(walkIds);
                    }, null, Singleton<Lang>.Ins.Get("确定前往"), "取消", "提示", true);
                }
                else
                {
                    TipsUtils.OpenPopView("非临近的据点无法行军", null, null, Singleton<Lang>.Ins.Get("确定"), "取消", "提示", true);
                }
            }
            else
            {
                Singleton<WindowManager>.Ins.Open<StrongholdTeamSelectWindow>(UIRootType.UI, new StrongholdTeamSelectWindow.Data() { type = StrongholdTeamSelectWindow.TeamType.SetGarrisonTeam, strongholdId = team.strongholdId });
            }
        }
    }
}
