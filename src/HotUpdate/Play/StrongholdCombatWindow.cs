/*
 * Shows one stronghold's combat panel: guard HP, reward rates, buff badges and three scrolling
 * queues (attackers, ongoing fights, garrison), plus one action button whose label and click
 * result depend on whether the stronghold is on the player's side and where the player's team
 * stands. SwitchView stores the StrongholdInfo and fills every part, after which the events
 * watched in OnRegister reload only the affected parts, most of them only when the event's
 * stronghold id matches this one. RefreshButton and OnClickFight test the same conditions in
 * nearly the same order, so the label tells what a click will do. Shared game state lives in the
 * StrongholdData singleton; the window itself keeps only the shown info, the last march path and
 * the auto-toggle tweens.
 */
namespace HotUpdate.Play
{
    using System;
    using System.Collections.Generic;
    using AOT;
    using DG.Tweening;
    using Cysharp.Threading.Tasks;
    using HotUpdate.Event;
    using HotUpdate.UI;
    using HotUpdate.UIExtern;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Combat popup for a single stronghold; it must receive a StrongholdInfo through SwitchView
    /// before any of its loaders or handlers run.
    /// </summary>
    public class StrongholdCombatWindow : DoWindow
    {
        /// <summary>
        /// View wrapper built in OnInited; every widget reference in this window is reached through
        /// it.
        /// </summary>
        private StrongholdCombatComponent component;

        /// <summary>
        /// Scroll list bound to info.attackList; its rows share the StrongholdFactionItem type with
        /// the garrison list.
        /// </summary>
        private LoopScrollCellList attackScroll;

        /// <summary>
        /// Scroll list bound to info.fightList, with StrongholdFightItem rows.
        /// </summary>
        private LoopScrollCellList fightScroll;

        /// <summary>
        /// Scroll list bound to info.garrisonList.
        /// </summary>
        private LoopScrollCellList defendScroll;

        /// <summary>
        /// Knob of the auto-guard switch; local X 60 is the off position and 90 the on position,
        /// matching the anchored positions set in LoadCom.
        /// </summary>
        private RectTransform handle;

        /// <summary>
        /// Stronghold currently shown; every event handler compares its db.id with the event
        /// payload.
        /// </summary>
        private StrongholdInfo info;

        /// <summary>
        /// Tween that slides the knob to the off position; it stays null except while that tween is
        /// running.
        /// </summary>
        private Sequence leftSequence;

        /// <summary>
        /// Tween that slides the knob to the on position; only one of the two sequences exists at a
        /// time.
        /// </summary>
        private Sequence rightSequence;

        /// <summary>
        /// Path from the player's position to this stronghold, as last computed by RefreshButton or
        /// StrongholdWalk; an empty list means the target is not reachable by a march.
        /// </summary>
        private List<StrongholdCell> walkCells;

        public StrongholdCombatWindow()
        {
            // Only the prefab is named here; widgets are bound later in OnInited, once the view
            // exists.
            this.LoadViewPrefab("Stronghold/StrongholdCombat.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();

            // The component wraps this.Transform, so it must be created after base.OnInited has
            // set up the loaded view.
            this.component = new StrongholdCombatComponent(this.Transform);

            this.handle = this.component.handle.transform as RectTransform;

            this.attackScroll = this.component.attackGroup.GetComponent<LoopScrollCellList>();
            // Each scroll builds its row objects through this factory, passing the window so rows
            // can call back into it.
            this.attackScroll.SetItemLogicDelegate(() => new StrongholdFactionItem(this));

            this.fightScroll = this.component.battleGroup.GetComponent<LoopScrollCellList>();
            this.fightScroll.SetItemLogicDelegate(() => new StrongholdFightItem(this));

            this.defendScroll = this.component.defendGroup.GetComponent<LoopScrollCellList>();
            // Attack and garrison rows use the same item type because both lists hold faction
            // members, while the fight list holds paired attacker and guard entries.
            this.defendScroll.SetItemLogicDelegate(() => new StrongholdFactionItem(this));

            // Clicking the background mask closes the window; OnShow and OnHide switch the mask on
            // and off with the window.
            this.component.mask.OnClickEvent = this.Close;
            this.component.attack.OnClickEvent = this.OnClickAttack;
            this.component.battle.OnClickEvent = this.OnClickBattle;
            this.component.defend.OnClickEvent = this.OnClickDefend;
            // The main action button; its meaning changes with state and is resolved at click time
            // by OnClickFight.
            this.component.button.OnClickEvent = this.OnClickFight;
            this.component.autoBtn.OnClickEvent = this.OnClickAuto;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();

            this.component.attackTxt.text = Lang.Ins.Get("进攻队列");
            this.component.battleTxt.text = Lang.Ins.Get("战斗队列");
            this.component.defendTxt.text = Lang.Ins.Get("防守队列");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);

            // The as cast yields null for any other payload type, and LoadCom then throws on
            // this.info.db, so callers must pass a StrongholdInfo.
            this.info = data as StrongholdInfo;

            // LoadCom runs first because it fills the static header (rewards, buffs, HP), and
            // RefreshButton runs last because it reads the same lists the scrolls were just given.
            this.LoadCom();
            this.LoadAttack();
            this.LoadBattle();
            this.LoadDefend();
            this.RefreshButton();
        }

        protected override void OnShow()
        {
            base.OnShow();

            GameObjectUtil.SetActive(this.component.mask, true);
        }

        protected override void OnHide()
        {
            base.OnHide();

            GameObjectUtil.SetActive(this.component.mask, false);
        }

        protected override void OnRegister()
        {
            base.OnRegister();

            // Three battle events (fight, resist, strike attack) share OnFightStart; OnUnRegister
            // removes exactly the same pairs so no handler outlives the window.
            EventModule.Ins.WatchEvent(EventId.StrongholdTeamSet, this.OnTeamSet);
            EventModule.Ins.WatchEvent(EventId.StrongholdWalfStart, this.OnWalfStart);
            EventModule.Ins.WatchEvent(EventId.StrongholdWalfEnd, this.OnWalfEnd);
            EventModule.Ins.WatchEvent(EventId.StrongholdFight, this.OnFightStart);
            EventModule.Ins.WatchEvent(EventId.StrongholdTeamBack, this.OnTeamBack);
            EventModule.Ins.WatchEvent(EventId.StrongholdResist, this.OnFightStart);
            EventModule.Ins.WatchEvent(EventId.StrongholdStrikeAttack, this.OnFightStart);
            EventModule.Ins.WatchEvent(EventId.StrongholdBattleFightEnd, this.OnFightEnd);
            EventModule.Ins.WatchEvent(EventId.StrongholdHpChange, this.OnHpChange);
            EventModule.Ins.WatchEvent(EventId.StrongholdGuildTransfer, this.OnGuildTransfer);
            EventModule.Ins.WatchEvent(EventId.StrongholdHeroLeaveGuild, this.OnLeaveGuild);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();

            EventModule.Ins.RemoveEvent(EventId.StrongholdTeamSet, this.OnTeamSet);
            EventModule.Ins.RemoveEvent(EventId.StrongholdWalfStart, this.OnWalfStart);
            EventModule.Ins.RemoveEvent(EventId.StrongholdWalfEnd, this.OnWalfEnd);
            EventModule.Ins.RemoveEvent(EventId.StrongholdFight, this.OnFightStart);
            EventModule.Ins.RemoveEvent(EventId.StrongholdTeamBack, this.OnTeamBack);
            EventModule.Ins.RemoveEvent(EventId.StrongholdResist, this.OnFightStart);
            EventModule.Ins.RemoveEvent(EventId.StrongholdStrikeAttack, this.OnFightStart);
            EventModule.Ins.RemoveEvent(EventId.StrongholdBattleFightEnd, this.OnFightEnd);
            EventModule.Ins.RemoveEvent(EventId.StrongholdHpChange, this.OnHpChange);
            EventModule.Ins.RemoveEvent(EventId.StrongholdGuildTransfer, this.OnGuildTransfer);
            EventModule.Ins.RemoveEvent(EventId.StrongholdHeroLeaveGuild, this.OnLeaveGuild);
        }

        public override void OnInitArea(Dictionary<AreaType, UnityEngine.RectTransform> areas)
        {
            // Registers the container as this window's main area for the layout code that called
            // in with the dictionary.
            areas.Add(AreaType.MainArea, this.component.contationer.transform as RectTransform);
        }

        private void LoadCom()
        {
            // The knob's starting position follows the saved auto-guard flag with no animation;
            // OnClickAuto animates later changes.
            if (!ManagedSingleton<StrongholdData>.Ins.AutoFightGuard)
            {
                this.handle.anchoredPosition = new Vector2(60f, 0.1f);
            }
            else
            {
                this.handle.anchoredPosition = new Vector2(90f, 0.1f);
            }

            GameObjectUtil.SetActive(this.component.autoOnIma, ManagedSingleton<StrongholdData>.Ins.AutoFightGuard);

            // Occupy_score is read at index type minus one, so a stronghold of type 1 reads
            // element 0; ScorePrize and DiamondPrize below are indexed by the type itself.
            this.component.infoTxt1.text =
                string.Format(
                    Lang.Ins.Get("占领：+{0}战绩"),
                    ManagedSingleton<StrongholdData>.Ins.Occupy_score[this.info.db.type - 1]);

            this.component.infoTxt2.text =
                string.Format(
                    Lang.Ins.Get("持续：+{0}战绩/{1}分钟"),
                    ManagedSingleton<StrongholdData>.Ins.ScorePrize[this.info.db.type],
                    ManagedSingleton<StrongholdData>.Ins.Db.unit_time);

            this.component.infoTxt3.text =
                string.Format(
                    Lang.Ins.Get("钻石：+{0}/{1}分钟"),
                    ManagedSingleton<StrongholdData>.Ins.DiamondPrize[this.info.db.type],
                    ManagedSingleton<StrongholdData>.Ins.Db.unit_time);

            // For the player's own stronghold only the defence buff badge can show, and for an
            // enemy one only the attack badge; both depend on CheckStrongholdInRange and both fill
            // their percentage from circle_buff_per.
            if (this.info.IsSelf)
            {
                GameObjectUtil.SetActive(this.component.attackBuff, false);

                if (ManagedSingleton<StrongholdData>.Ins.CheckStrongholdInRange(this.info))
                {
                    GameObjectUtil.SetActive(this.component.deffecdBuff, true);

                    this.component.deffecdBuffTxt.text =
                        string.Format(
                            Lang.Ins.Get("大本营buff：属性+{0}%"),
                            ManagedSingleton<StrongholdData>.Ins.Db.circle_buff_per);
                }
                else
                {
                    GameObjectUtil.SetActive(this.component.deffecdBuff, false);
                }
            }
            else
            {
                GameObjectUtil.SetActive(this.component.deffecdBuff, false);

                if (ManagedSingleton<StrongholdData>.Ins.CheckStrongholdInRange(this.info))
                {
                    GameObjectUtil.SetActive(this.component.attackBuff, true);

                    this.component.deffecdBuffTxt.text =
                        string.Format(
                            Lang.Ins.Get("大本营buff：属性+{0}%"),
                            ManagedSingleton<StrongholdData>.Ins.Db.circle_buff_per);
                }
                else
                {
                    GameObjectUtil.SetActive(this.component.attackBuff, false);
                }
            }

            // Both sides are cast to float before dividing, so 300 of 1200 gives a fill of 0.25
            // rather than integer division's 0.
            this.component.hpLight.fillAmount = (float)this.info.guardHp / (float)this.info.MaxGuardHp;
            this.component.hpTxt.text = this.info.guardHp.ToString() + "/" + this.info.MaxGuardHp.ToString();
            // The bar's fill texture and the battle frame below pick a different image for the
            // player's side than for an enemy stronghold.
            string heatName = this.info.IsSelf ? "icon_jdz_27.png" : "icon_jdz_28.png";
            this.LoadTex2d(UIAssetDefine.AtLoadStronghold + heatName, this.component.hpLight);

            string borderName = this.info.IsSelf ? "frame_jdz_7.png" : "frame_jdz_8.png";
            this.LoadTex2d(UIAssetDefine.AtLoadStronghold + borderName, this.component.battleIma);
        }

        private void LoadAttack()
        {
            this.attackScroll.SetDataList(this.info.attackList);
        }

        private void LoadBattle()
        {
            this.fightScroll.SetDataList(this.info.fightList);
        }

        private void LoadDefend()
        {
            this.defendScroll.SetDataList(this.info.garrisonList);
        }

        private void RefreshButton()
        {
            // The battle icon is hidden first so that only the branch for a player already in a
            // fight at an enemy stronghold turns it back on.
            GameObjectUtil.SetActive(this.component.battleIcon, false);
            // A player watching a battle gets a disabled-style button and a fixed text, whatever
            // the stronghold's state.
            if (ManagedSingleton<StrongholdData>.Ins.IsWatching)
            {
                this.LoadTex2d(UIAssetDefine.AtLoadStronghold + "frame_jdz_12.png", this.component.button.image);
                this.component.buttonTxt.text = Lang.Ins.Get("观战中，无法再行军和挑战");
            }
            else
            {
                if (this.info.IsSelf)
                {
                    // The player counts as garrisoning here if listed in the garrison or fighting
                    // on the defending side of a fight whose defender is not the guard.
                    if (this.info.garrisonList.Exists(
                            x => GlobalModule.SelfData.HeroId.IsSame(x.Id))
                        || this.info.fightList.Exists(x => !x.isGuard && GlobalModule.SelfData.HeroId.IsSame(x.guardInfo.Id)))
                    {
                        // Garrisoned here but standing elsewhere means a march back is needed,
                        // which OnClickFight offers through a confirmation popup; standing here
                        // means the garrison team can be changed directly.
                        if (ManagedSingleton<StrongholdData>.Ins.CurStrongholdId != this.info.db.id)
                        {
                            this.component.buttonTxt.text = Lang.Ins.Get("前往换防");
                        }
                        else
                        {
                            this.component.buttonTxt.text = Lang.Ins.Get("更换驻军");
                        }
                        
                        this.LoadTex2d(UIAssetDefine.AtLoadStronghold + "frame_jdz_16.png", this.component.button.image);
                    }
                    else if (ManagedSingleton<StrongholdData>.Ins.Db.garrisonCount <= ManagedSingleton<StrongholdData>.Ins.GarrisonTeam.Count)
                    {
                        this.component.buttonTxt.text = Lang.Ins.Get("可驻军据点已达上限");
                        this.LoadTex2d(UIAssetDefine.AtLoadStronghold + "frame_jdz_12.png", this.component.button.image);
                    }
                    else if (ManagedSingleton<StrongholdData>.Ins.CurStrongholdId == this.info.db.id)
                    {
                        this.component.buttonTxt.text = Lang.Ins.Get("派遣驻军");
                        this.LoadTex2d(UIAssetDefine.AtLoadStronghold + "frame_jdz_13.png", this.component.button.image);
                    }
                    else
                    {
                        this.walkCells = ManagedSingleton<StrongholdData>.Ins.GetWalkPath(this.info);

                        if (this.walkCells.Count > 0)
                        {
                            // The label shows the cost that StrongholdWalk and OnClickFight check
                            // against the player's energy.
                            int energy = this.walkCells.Count * ManagedSingleton<StrongholdData>.Ins.Db.unit_distance_energy - 1;
                            this.component.buttonTxt.text =
                                string.Format(Lang.Ins.Get("行军前往({0}点体力)"), energy);
                        }
                        else
                        {
                            this.component.buttonTxt.text = Lang.Ins.Get("行军前往");
                        }
                       
                        this.LoadTex2d(UIAssetDefine.AtLoadStronghold + "frame_jdz_14.png", this.component.button.image);
                    }

                    this.component.tips.text = Lang.Ins.Get("驻军反击不消耗体力");
                }
                else
                {
                    // The tip text for enemy strongholds is shown whatever the player's queue
                    // state is.
                    this.component.tips.text =
                        string.Format(
                            Lang.Ins.Get("消灭所有其他门派成员才可攻打守卫"),
                            ManagedSingleton<StrongholdData>.Ins.Db.atk_hero_energy,
                            ManagedSingleton<StrongholdData>.Ins.Db.atk_guard_energy);

                    // The player is already in a fight here if named as the attacker, or as the
                    // defender in an entry that has guardInfo; then the button only shows
                    // progress.
                    if (this.info.fightList.Exists(x => GlobalModule.SelfData.HeroId.IsSame(x.attackInfo.Id))
                        || this.info.fightList.Exists(x => x.guardInfo != null && GlobalModule.SelfData.HeroId.IsSame(x.guardInfo.Id)))
                    {
                        GameObjectUtil.SetActive(this.component.battleIcon, true);

                        this.component.buttonTxt.text = Lang.Ins.Get("正在攻打...");
                        this.LoadTex2d(UIAssetDefine.AtLoadStronghold + "frame_jdz_12.png", this.component.button.image);
                    }
                    else if (!this.info.attackList.Exists(x => GlobalModule.SelfData.HeroId.IsSame(x.Id)))
                    {
                        // Computes walkCells for the label; StrongholdWalk recomputes the path
                        // when it runs.
                        this.walkCells = ManagedSingleton<StrongholdData>.Ins.GetWalkPath(this.info);

                        if (this.walkCells.Count > 0)
                        {
                            int energy = this.walkCells.Count * ManagedSingleton<StrongholdData>.Ins.Db.unit_distance_energy - 1;
                            this.component.buttonTxt.text =
                                string.Format(Lang.Ins.Get("行军前往({0}点体力)"), energy);
                        }
                        else
                        {
                            this.component.buttonTxt.text = Lang.Ins.Get("行军前往");
                        }
                        this.LoadTex2d(UIAssetDefine.AtLoadStronghold + "frame_jdz_14.png", this.component.button.image);
                    }
                    else
                    {
                        //判定攻击方是否有其他门派
                        if (this.info.attackList.Exists(x => !ManagedSingleton<GuildInfoData>.Ins.ID.IsSame(x.Gid)))
                        {
                            this.component.buttonTxt.text = Lang.Ins.Get("攻打敌军");
                        }
                        else if (this.info.garrisonList.Count > 0)
                        {
                            this.component.buttonTxt.text = Lang.Ins.Get("攻打敌军");
                        }
                        else if (this.info.fightList.Exists(x => !ManagedSingleton<GuildInfoData>.Ins.ID.IsSame(x.attackInfo.Gid) || (!x.isGuard && !ManagedSingleton<GuildInfoData>.Ins.ID.IsSame(x.guardInfo.Gid))))
                        {
                            this.component.buttonTxt.text = Lang.Ins.Get("攻打敌军");
                        }
                        else
                        {
                            this.component.buttonTxt.text = Lang.Ins.Get("攻打守卫");
                        }

                        this.LoadTex2d(UIAssetDefine.AtLoadStronghold + "frame_jdz_15.png", this.component.button.image);
                    }
                }
            }
        }

        private void OnClickAttack()
        {
            // Opens the attack queue detail over this window without closing it, unlike the battle
            // and garrison shortcuts below, which close this window.
            WindowManager.Ins.Open<StrongholdQueueDetailWindow>(UIRootType.PopUI, new StrongholdQueueDetailWindow.Data()
                                                                       {
                                                                           type = StrongholdQueueDetailWindow.QueueType.AttackQueue,
                                                                           info = this.info
                                                                       }, null, null);
        }

        private void OnClickBattle()
        {
            WindowManager.Ins.Open<StrongholdQueueDetailWindow>(UIRootType.PopUI, new StrongholdQueueDetailWindow.Data()
                                                                       {
                                                                           type = StrongholdQueueDetailWindow.QueueType.BattleQueue,
                                                                           info = this.info
                                                                       }, null, null);

            this.Close();
        }

        private void OnClickDefend()
        {
            WindowManager.Ins.Open<StrongholdQueueDetailWindow>(UIRootType.PopUI, new StrongholdQueueDetailWindow.Data()
                                                                       {
                                                                           type = StrongholdQueueDetailWindow.QueueType.DefendQueue,
                                                                           info = this.info
                                                                       }, null, null);

            this.Close();
        }

        private void OnClickFight()
        {
            // Three early exits come first: watching a battle, the activity having ended, and a
            // march already under way each block any action with a tip.
            if (ManagedSingleton<StrongholdData>.Ins.IsWatching)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("观战中，无法再行军和挑战"));
                return;
            }

            if (ManagedSingleton<StrongholdData>.Ins.ActivityItem.State == EActivityState.End)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("活动已结束"));
                return;
            }

            if (ManagedSingleton<StrongholdData>.Ins.IsWalking)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("当前正在行军中"));
                return;
            }

            if (this.info.IsSelf)
            {
                // Same garrison test as RefreshButton, so the click matches the label shown for
                // the player's own stronghold.
                if (this.info.garrisonList.Exists(x => GlobalModule.SelfData.HeroId.IsSame(x.Id))
                    || this.info.fightList.Exists(x => !x.isGuard && GlobalModule.SelfData.HeroId.IsSame(x.guardInfo.Id)))
                {
                    if (ManagedSingleton<StrongholdData>.Ins.CurStrongholdId != this.info.db.id)
                    { 
                        // A local path is used here; energy is computed now but checked against
                        // the bag only when the popup is confirmed, so spending between the two is
                        // still caught.
                        List<StrongholdCell> walkCells = ManagedSingleton<StrongholdData>.Ins.GetWalkPath(this.info);

                        if (walkCells.Count > 0)
                        {
                            string name = ManagedSingleton<StrongholdData>.Ins.GetStrongholdName(this.info.db.id);
                            int energy = walkCells.Count * ManagedSingleton<StrongholdData>.Ins.Db.unit_distance_energy - 1;
                            
                            TipsUtils.OpenPopView(
                                string.Format(Lang.Ins.Get("是否行军前往[{0}]进行古神换防？本次行军消耗{1}点体力"), name, energy),
                                () =>
                                    {
                                        if (ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.StrongholdEnergy).ToInt() < energy)
                                        {
                                            TipsUtils.OpenTips(Lang.Ins.Get("您的体力不足，无法行军"));
                                            return;
                                        }
                                        
                                        // The request carries stronghold ids in path order; the
                                        // window closes only after the request is sent.
                                        List<int> ids = walkCells.ConvertAll(x => x.db.id);
                                        BaseRequester<StrongholdRequester>.Ins.OnStrongholdTeamWalk(ids);

                                        this.Close();
                                    },
                                null,
                                Lang.Ins.Get("确定前往"),
                                "取消",
                                "提示",
                                true);
                        }
                        else
                        {
                            TipsUtils.OpenPopView("非临近的据点无法行军", null, null, Lang.Ins.Get("确定"), "取消", "提示", true);
                        }
                    }
                    else
                    {
                        // Already garrisoned on the stronghold the player stands on, so the
                        // garrison team selector opens for this stronghold.
                        WindowManager.Ins.Open<StrongholdTeamSelectWindow>(UIRootType.PopUI, new StrongholdTeamSelectWindow.Data()
                                                                                  {
                                                                                      type = StrongholdTeamSelectWindow.TeamType.SetGarrisonTeam,
                                                                                      strongholdId = this.info.db.id,
                                                                                  }, null, null);
                    }
                }
                else
                {
                    // Same cap test as the label: the tip reports garrisonCount as the per-player
                    // limit and nothing is sent.
                    if (ManagedSingleton<StrongholdData>.Ins.Db.garrisonCount
                        <= ManagedSingleton<StrongholdData>.Ins.GarrisonTeam.Count)
                    {
                        TipsUtils.OpenTips(
                            string.Format(Lang.Ins.Get("每人同时只可驻军{0}个据点"), ManagedSingleton<StrongholdData>.Ins.Db.garrisonCount));

                        return;
                    }

                    if (ManagedSingleton<StrongholdData>.Ins.CurStrongholdId == this.info.db.id)
                    {
                        WindowManager.Ins.Open<StrongholdTeamSelectWindow>(UIRootType.PopUI, new StrongholdTeamSelectWindow.Data()
                                                                                  {
                                                                                      type = StrongholdTeamSelectWindow.TeamType.SetGarrisonTeam,
                                                                                      strongholdId = this.info.db.id,
                                                                                  }, null, null);
                        return;
                    }

                    // Not standing here and with a free slot, the player marches to this own
                    // stronghold through the same path as an attack march.
                    this.StrongholdWalk();
                }
            }
            else
            {
                // Already fighting here as the attacker, or as the defender in a strike fight, the
                // click only repeats the progress tip.
                if (this.info.fightList.Exists(x => GlobalModule.SelfData.HeroId.IsSame(x.attackInfo.Id))
                    || this.info.fightList.Exists(x => x.strike && GlobalModule.SelfData.HeroId.IsSame(x.guardInfo.Id)))
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("正在攻打..."));
                    return;
                }

                // Players not yet in the attack queue must march here first.
                if (!this.info.attackList.Exists(x => GlobalModule.SelfData.HeroId.IsSame(x.Id)))
                {
                    this.StrongholdWalk();
                    return;
                }

                //判定攻击方是否有其他门派
                if (this.info.attackList.Exists(x => !ManagedSingleton<GuildInfoData>.Ins.ID.IsSame(x.Gid)))
                {
                    WindowManager.Ins.Open<StrongholdQueueDetailWindow>(UIRootType.PopUI, new StrongholdQueueDetailWindow.Data()
                                                                               {
                                                                                   type = StrongholdQueueDetailWindow.QueueType.AttackQueue,
                                                                                   info = this.info
                                                                               }, null, null);
                }
                else if (this.info.garrisonList.Count > 0)
                {
                    WindowManager.Ins.Open<StrongholdQueueDetailWindow>(UIRootType.PopUI, new StrongholdQueueDetailWindow.Data()
                                                                               {
                                                                                   type = StrongholdQueueDetailWindow.QueueType.DefendQueue,
                                                                                   info = this.info
                                                                               }, null, null);
                }
                else if (this.info.fightList.Exists(x => !ManagedSingleton<GuildInfoData>.Ins.ID.IsSame(x.attackInfo.Gid) || (!x.isGuard && !ManagedSingleton<GuildInfoData>.Ins.ID.IsSame(x.guardInfo.Gid))))
                {
                    WindowManager.Ins.Open<StrongholdQueueDetailWindow>(UIRootType.PopUI, new StrongholdQueueDetailWindow.Data()
                                                                               {
                                                                                   type = StrongholdQueueDetailWindow.QueueType.BattleQueue,
                                                                                   info = this.info
                                                                               }, null, null);
                }
                else if (this.info.garrisonList.Count > 0 || this.info.attackList.Exists(x => !ManagedSingleton<GuildInfoData>.Ins.ID.IsSame(x.Gid)))
                {
                    TipsUtils.OpenLangTips("消灭所有其他门派成员才可攻打守卫");
                }
                else
                {
                    // With no enemies left in any queue, the click sends the request to attack the
                    // guard of this stronghold directly.
                    BaseRequester<StrongholdRequester>.Ins.OnStrongholdFight(this.info.db.id, null);
                }
            }
        }

        private void StrongholdWalk()
        {
            // Without an attack team the selector opens for the stronghold the player stands on,
            // not the target, and no march starts.
            if (ManagedSingleton<StrongholdData>.Ins.AttactTeam == null)
            {
                WindowManager.Ins.Open<StrongholdTeamSelectWindow>(UIRootType.PopUI, new StrongholdTeamSelectWindow.Data()
                                                                          {
                                                                              type = StrongholdTeamSelectWindow.TeamType.SetAttackTeam,
                                                                              strongholdId = ManagedSingleton<StrongholdData>.Ins.CurStrongholdId,
                                                                          }, null, null);

                return;
            }

            // The march needs at least one non-null team member that is not dead; an empty team
            // array also fails this test.
            if (!Array.Exists(ManagedSingleton<StrongholdData>.Ins.AttactTeam.Team, x => x != null && !ManagedSingleton<StrongholdData>.Ins.GetStrongholdActorInfo(x.ActorId).isDead))
            {
                TipsUtils.OpenLangTips("队伍中的古神已经阵亡，无法行军");
                return;
            }

            // An enemy home base during the safe period cannot be attacked; the player's own home
            // base is not blocked by this check.
            if (this.info.homeBase != null
                && ManagedSingleton<StrongholdData>.Ins.InSafeTime
                && !this.info.IsSelf)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("当前处于大本营保护期，无法进攻"));
                return;
            }

            // The path is recomputed here, so it matches the player's current position.
            // An empty path means the target is not adjacent and no request is sent.
            this.walkCells = ManagedSingleton<StrongholdData>.Ins.GetWalkPath(this.info);
            if (this.walkCells.Count > 0)
            {
                int energy = this.walkCells.Count * ManagedSingleton<StrongholdData>.Ins.Db.unit_distance_energy - 1;
                // Energy is read from the bag as an integer currency and must cover the full cost
                // computed just above.
                if (ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.StrongholdEnergy).ToInt() < energy)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("您的体力不足，无法行军"));
                    return;
                }
                
                List<int> ids = this.walkCells.ConvertAll(x => x.db.id);
                BaseRequester<StrongholdRequester>.Ins.OnStrongholdTeamWalk(ids);

                // Closing right after the request means the march's progress is followed through
                // the walk events, not in this window.
                this.Close();
            }
            else
            {
                TipsUtils.OpenTips(Lang.Ins.Get("非临近的据点无法行军"));
            }
        }

        /// <summary>
        /// Team changes reload the attack and garrison lists for any stronghold, without a payload
        /// check.
        /// </summary>
        private void OnTeamSet(object data)
        {
            this.LoadAttack();
            this.LoadDefend();
        }

        private void OnWalfEnd(object data)
        {
            // Every handler that takes a payload casts it to int, so the events it is registered
            // for must carry a stronghold id.
            if ((int)data == this.info.db.id)
            {
                this.LoadAttack();
                this.RefreshButton();
            }
        }

        /// <summary>
        /// Starting a march only changes the attack queue; the button waits for the march to end
        /// before it refreshes.
        /// </summary>
        private void OnWalfStart(object data)
        {
            if ((int)data == this.info.db.id)
            {
                this.LoadAttack();
            }
        }

        /// <summary>
        /// Fights move entries between the attack, battle and garrison lists, so all three reload
        /// and the button is re-evaluated.
        /// </summary>
        private void OnFightStart(object data)
        {
            if ((int)data == this.info.db.id)
            {
                this.LoadAttack();
                this.LoadBattle();
                this.LoadDefend();
                this.RefreshButton();
            }
        }

        private void OnFightEnd(object data)
        {
            if ((int)data == this.info.db.id)
            {
                this.LoadAttack();
                this.LoadBattle();
                this.LoadDefend();
                this.RefreshButton();
            }
        }

        /// <summary>
        /// A team returning leaves the attack or garrison list, and the button may fall back to a
        /// march or dispatch label.
        /// </summary>
        private void OnTeamBack(object data)
        {
            if ((int)data == this.info.db.id)
            {
                this.LoadAttack();
                this.LoadDefend();
                this.RefreshButton();
            }
        }

        /// <summary>
        /// A guild transfer changes ownership, so the header is reloaded as well, since IsSelf
        /// picks its buffs and textures.
        /// </summary>
        private void OnGuildTransfer(object data)
        {
            if ((int)data == this.info.db.id)
            {
                this.LoadCom();
                this.LoadAttack();
                this.LoadBattle();
                this.LoadDefend();
                this.RefreshButton();
            }
        }

        /// <summary>
        /// Takes no payload and reloads the attack and garrison lists whenever a hero leaves a
        /// guild.
        /// </summary>
        private void OnLeaveGuild()
        {
            this.LoadAttack();
            this.LoadDefend();
        }

        private void OnHpChange(object data)
        {
            // Only the HP bar and text are refreshed, using the same float ratio as LoadCom.
            if ((int)data == this.info.db.id)
            {
                this.component.hpLight.fillAmount = (float)this.info.guardHp / (float)this.info.MaxGuardHp;
                this.component.hpTxt.text = this.info.guardHp.ToString() + "/" + this.info.MaxGuardHp.ToString();
            }
        }

        private void OnClickAuto()
        {
            // The tween direction is chosen from the flag before it flips below: while it is off
            // the knob slides to 90 (on), otherwise to 60 (off).
            if (!ManagedSingleton<StrongholdData>.Ins.AutoFightGuard)
            {
                // Killing the opposite sequence first keeps two tweens from moving the knob at
                // once when the switch is tapped quickly.
                if (this.leftSequence != null)
                {
                    this.leftSequence.Kill();
                    this.leftSequence = null;
                }

                // Auto-kill is disabled and the final callback kills the sequence and clears the
                // field, so a non-null field always means that tween is still running.
                this.rightSequence = DOTween.Sequence().SetAutoKill(false);
                this.rightSequence.Append(this.handle.DOLocalMoveX(90f, 0.1f, false)).AppendCallback(
                    () =>
                        {
                            this.rightSequence.Kill();
                            this.rightSequence = null;
                        });
            }
            else
            {
                if (this.rightSequence != null)
                {
                    this.rightSequence.Kill();
                    this.rightSequence = null;
                }

                this.leftSequence = DOTween.Sequence().SetAutoKill(false);
                this.leftSequence.Append(this.handle.DOLocalMoveX(60f, 0.1f, false)).AppendCallback(
                    () =>
                        {
                            this.leftSequence.Kill();
                            this.leftSequence = null;
                        });
            }

            // The flag flips only after the tween is set up; the on image follows the new value at
            // once, while the knob reaches it after the 0.1 second tween.
            ManagedSingleton<StrongholdData>.Ins.AutoFightGuard = !ManagedSingleton<StrongholdData>.Ins.AutoFightGuard;
            GameObjectUtil.SetActive(this.component.autoOnIma, ManagedSingleton<StrongholdData>.Ins.AutoFightGuard);
        }
    }
}
