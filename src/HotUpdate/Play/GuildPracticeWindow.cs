/*
 * Draws the guild training room main screen from the GuildPracticeData singleton and keeps it
 * current. OnInited builds the component wrapper, the pooled rank list and a separate self row,
 * and wires every button to open another window or pop. OnFixedLanguage sets the fixed labels. All
 * drawing goes through Refresh, which runs on every show and whenever one of the four watched
 * practice events fires. OnHide empties the rank list, and OnRegister and OnUnRegister add and
 * remove the same handlers in pairs.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 门派练功房主界面（系统 GuildTrainRoom 打开）：门派累计伤害和当前阶段、剩余免费次数、本周成员伤害排行和自己一行；
    /// 按钮打开挑战选人、个人奖励、门派排名、门派记录和阶段奖励
    /// </summary>
    public class GuildPracticeWindow : DoWindow
    {
        /// <summary>
        /// Wraps the prefab's child objects. It is created in OnInited, so every other member
        /// assumes OnInited has already run.
        /// </summary>
        private GuildPracticeComponent component;
        private LoopScrollCellList rankScroll;
        private GuildPracticeRankItem selfRankItem;

        public GuildPracticeWindow()
        {
            LoadViewPrefab("Guild/GuildPractice/GuildPractice.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, Transform.Find("MainArea").GetComponent<RectTransform>());
        }

        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;
            component = new GuildPracticeComponent(Transform);
            rankScroll = component.rank_scroll.GetComponent<LoopScrollCellList>();
            // The rank list builds each cell through this factory, so every cell gets its own
            // GuildPracticeRankItem tied to this window.
            rankScroll.SetItemLogicDelegate(() => new GuildPracticeRankItem(this));
            // 自己那一行不在列表里，单独画在列表下面
            selfRankItem = new GuildPracticeRankItem(this) { isMySelf = true };
            selfRankItem.Initialize(null, component.guilPracticeRankItem.transform);
            component.quit_btn.OnClickEvent = Close;
            component.help_btn.OnClickEvent = () => TipsUtils.OpenCommonRulePop(RuleDescribeId.GUILD_PRACTICE);
            // Challenge, guild rank and selection open on the UI root, while personal reward,
            // record and stage reward open on the pop root.
            component.challenge_btn.OnClickEvent = () => Singleton<WindowManager>.Ins.Open<GuildPracticeSelectWindow>(UIRootType.UI);
            component.personal_reward_btn.OnClickEvent = () => Singleton<WindowManager>.Ins.Open<GuildPracticePersonRewardPop>(UIRootType.PopUI);
            component.guild_rank_btn.OnClickEvent = () => Singleton<WindowManager>.Ins.Open<GuildPracticeRankWindow>(UIRootType.UI);
            component.guild_record_btn.OnClickEvent = () => Singleton<WindowManager>.Ins.Open<GuildPracticeHurtRecordPop>(UIRootType.PopUI);
            // The prize icon and the info button both lead to the same stage reward pop.
            component.prize1.OnClickEvent = OpenStageReward;
            component.infoBtn.OnClickEvent = OpenStageReward;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.personal_reward_txt.text = Lang.Ins.Get("个人奖励");
            component.guild_ran_txt.text = Lang.Ins.Get("门派排名");
            component.guild_record_txt.text = Lang.Ins.Get("门派记录");
            component.challenge_txt.text = Lang.Ins.Get("挑战");
            component.prizeTxt.text = Lang.Ins.Get("阶段奖励");
            component.prize_empty_txt.text = Lang.Ins.Get("暂无奖励");
            component.stage_txt.text = Lang.Ins.Get("当前阶段");
            component.max_txt.text = Lang.Ins.Get("最高伤害");
            component.record_containerHurt_txtT.text = Lang.Ins.Get("门派伤害");
            component.name_txt.text = Lang.Ins.Get("门派练功房");
        }

        protected override void OnShow()
        {
            base.OnShow();
            Refresh();
        }

        protected override void OnHide()
        {
            // Drops the list cells when the window hides; OnShow rebuilds them through Refresh.
            rankScroll.Clear(true);
            base.OnHide();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.Guild_Practice_Scene_End, Refresh);
            EventModule.Ins.WatchEvent(EventId.Guild_Practice_Hurt_Update, Refresh);
            EventModule.Ins.WatchEvent(EventId.Guild_Practice_Members_Hurt_Rank_Update, Refresh);
            EventModule.Ins.WatchEvent(EventId.Guild_Practice_Section_Prize_Get_Ok, Refresh);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            // Removes the same Refresh method group that OnRegister added, so each watch has a
            // matching remove.
            EventModule.Ins.RemoveEvent(EventId.Guild_Practice_Scene_End, Refresh);
            EventModule.Ins.RemoveEvent(EventId.Guild_Practice_Hurt_Update, Refresh);
            EventModule.Ins.RemoveEvent(EventId.Guild_Practice_Members_Hurt_Rank_Update, Refresh);
            EventModule.Ins.RemoveEvent(EventId.Guild_Practice_Section_Prize_Get_Ok, Refresh);
        }

        /// <summary>
        /// 按 GuildPracticeData 重画：阶段、伤害、次数、成员排行和自己一行
        /// </summary>
        public void Refresh()
        {
            // Only TrainRoomHurt is checked for null; PracticeInfo and its MountainDB must already
            // be set when this runs.
            var data = ManagedSingleton<GuildPracticeData>.Ins;
            var info = data.PracticeInfo;
            component.stage_level_txt.text = $"{data.CurLevel}";
            component.hurt_num_txt.text = data.TrainRoomHurt == null ? "0" : data.TrainRoomHurt.ToString(2);
            // Shows remaining times over free times, so Times 2 and free 3 give 2/3. At Times 0,
            // both the count widget and the challenge button's red dot hide.
            component.free_count_txt.text = $"{info.Times}/{info.MountainDB.free}";
            GameObjectUtil.SetActive(component.free_count, info.Times > 0);
            // 阶段奖励：有已达成未领取的阶段时亮红点
            bool canGet = data.GetTotalStageAwardLevel().Count > 0;
            GameObjectUtil.SetActive(component.hd, canGet);
            GameObjectUtil.SetActive(component.challenge_btnHdI, info.Times > 0);

            var members = data.GetMemberHurtRankOfWeek();
            rankScroll.SetDataList(members);
            // Finds the player's own entry in the weekly list by hero id, skipping entries that
            // have no hero id.
            var self = members.Find(x => x.heroId != null && x.heroId.IsSame(GlobalModule.SelfData.HeroId));
            if (self != null)
            {
                selfRankItem.SetData(self);
            }
            // When the player has no entry, the self row is hidden and keeps whatever it last
            // showed, because SetData is skipped.
            GameObjectUtil.SetActive(component.guilPracticeRankItem, self != null);
        }

        private void OpenStageReward()
        {
            Singleton<WindowManager>.Ins.Open<GuildPracticeStageRewardPop>(UIRootType.PopUI);
        }
    }
}
