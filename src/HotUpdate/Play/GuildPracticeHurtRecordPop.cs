/*
 * Popup that shows the guild's per-day practice damage records. Showing it turns on the mask and
 * requests the guild damage ranking from the server. The list fills only when the rank-update
 * event arrives, by reading GuildPracticeData.PracticeHurtRecordDic. Damage updates and the weekly
 * hero reset send a new request instead of redrawing directly, so every redraw goes through that
 * one event. Handlers are added in OnRegister and removed in OnUnRegister with the same delegates.
 */
namespace HotUpdate.Play
{
    using System.Collections.Generic;
    using System.Linq;
    using HotUpdate.Event;
    using HotUpdate.UIExtern;
    using UnityEngine;

    public class GuildPracticeHurtRecordPop : DoWindow
    {
        private GuildPracticeHurtRecordPopComponent component;

        private LoopScrollCellList hurtRecordScroll;

        private GuildPracticeInfo practiceInfo;

        /// <summary>
        /// Rebuilt from the dictionary's values on each refresh.
        /// </summary>
        private List<GuildTrainRoomRecordInfo> hurtRecordList;
        public GuildPracticeHurtRecordPop()
        {
            LoadViewPrefab("Guild/GuildPractice/GuildPracticeHurtRecordPop.prefab");
        }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.container.GetComponent<RectTransform>());
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new(Transform);
            hurtRecordScroll = component.record_scroll.GetComponent<LoopScrollCellList>();
            hurtRecordScroll.SetItemLogicDelegate(() =>
            {
                return new GuildPracticeHurtRecordItem(this);
            });
            practiceInfo = ManagedSingleton<GuildPracticeData>.Ins.PracticeInfo;

            BindBtn();
        }

        protected override void OnShow()
        {
            base.OnShow();
            GameObjectUtil.SetActive(component.mask, true);
            BaseRequester<GuildPracticeRequester>.Ins.GetGuildHurtRankRequest();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_txt.text = Lang.Ins.Get("门派记录");
            component.day_txt.text = Lang.Ins.Get("日期");
            component.max_txt.text = Lang.Ins.Get("最高伤害");
            component.state_txt.text = Lang.Ins.Get("阶段");
        }

        protected override void OnHide()
        {
            GameObjectUtil.SetActive(component.mask, false);
            base.OnHide();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.Guild_Practice_Members_Hurt_Rank_Update, RefreshList);
            AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.Guild_Practice_Hurt_Update, UpdateRecord);
            AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.WeeklyReset_Hero, UpdateRecord);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.Guild_Practice_Members_Hurt_Rank_Update, RefreshList);
            AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.Guild_Practice_Hurt_Update, UpdateRecord);
            AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.WeeklyReset_Hero, UpdateRecord);
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
        }

        private void BindBtn()
        {
            component.close_btn.OnClickEvent = Close;
            component.mask.OnClickEvent = Close;
        }

        /// <summary>
        /// Reads the dictionary that SetPracticeHurtRecord fills, so the new records must already
        /// be stored when the rank-update event fires.
        /// </summary>
        private void RefreshList()
        {
            hurtRecordList = ManagedSingleton<GuildPracticeData>.Ins.PracticeHurtRecordDic.Values.ToList();
            hurtRecordScroll.SetDataList(hurtRecordList);
        }

        /// <summary>
        /// Does not redraw here; the response's rank-update event triggers RefreshList.
        /// </summary>
        private void UpdateRecord()
        {
            BaseRequester<GuildPracticeRequester>.Ins.GetGuildHurtRankRequest();
        }
    }
}
