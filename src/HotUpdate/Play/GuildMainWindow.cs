/*
 * Runs the guild main screen. The constructor loads the prefab, and OnInited wraps it in a
 * GuildMainComponent, wires the quit button to Close and asks the server for guild info if none
 * has arrived yet. OnFixedLanguage fills the labels through Lang. OnRegister and OnUnRegister form
 * a pair: one watches the leave event and ties seven buttons to numeric SystemOpener ids, the
 * other undoes exactly those steps.
 */
using System.Collections.Generic;
using UnityEngine;
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class GuildMainWindow : DoWindow
    {
        private GuildMainComponent component;

        public GuildMainWindow ()
        {
            LoadViewPrefab("Guild/GuildMain.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // The window registers a single area, its own RectTransform, as the main area.
            areas.Add(AreaType.MainArea, this.RectTransform);
        }

        protected override void OnInited ()
        {
            base.OnInited();
            component = new GuildMainComponent(this.Transform);
            // Close takes a method-group delegate, so the quit button needs no handler of its own.
            component.quit.OnClickEvent = Close;
            // The request goes out only while InfoGet is false, so reopening the window after the
            // data has arrived sends nothing.
            if(GuildInfoData.Ins.InfoGet == false)
            {
                GuildRequester.Ins.OnGuildGetInfo();
            }
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            this.component.guildInfoTxt.text = Lang.Ins.Get("门派主殿");
            this.component.guildDailyTxt.text = Lang.Ins.Get("签到台");
            this.component.guildShopTxt.text = Lang.Ins.Get("神宝阁");
            this.component.guildWineTxt.text = Lang.Ins.Get("瑶池仙宴");
            this.component.guildLotteryTxt.text = Lang.Ins.Get("灵签卜运");
            this.component.guildGuardianTxt.text = Lang.Ins.Get("守护兽");
            this.component.guildPracticeTxt.text = Lang.Ins.Get("练功房");
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // The window closes when a Guild_Leave_Ok event fires. RemoveEvent in OnUnRegister
            // uses the same id and handler to undo this.
            EventModule.Ins.WatchEvent(EventId.Guild_Leave_Ok, Close);
            // These lines read component, so they need OnInited to have run first. Each id here is
            // released in OnUnRegister; when you add or remove a button, change both lists.
            SystemOpener.Ins.RegisterSystemEnter(70, this.component.guildInfoBtn.gameObject);
            SystemOpener.Ins.RegisterSystemEnter(71, this.component.guildDailyBtn.gameObject);
            SystemOpener.Ins.RegisterSystemEnter(73, this.component.guildWineBtn.gameObject);
            SystemOpener.Ins.RegisterSystemEnter(74, this.component.guildLotteryBtn.gameObject);
            SystemOpener.Ins.RegisterSystemEnter(72, this.component.guildShopBtn.gameObject);
            SystemOpener.Ins.RegisterSystemEnter(102, this.component.guildGuardianBtn.gameObject);
            SystemOpener.Ins.RegisterSystemEnter(105, this.component.guildPracticeBtn.gameObject);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Guild_Leave_Ok, Close);
            // The same seven ids as in OnRegister, 70 through 74, 102 and 105. The order is not
            // significant, but the set must match.
            SystemOpener.Ins.ReleaseSystemEnter(70);
            SystemOpener.Ins.ReleaseSystemEnter(71);
            SystemOpener.Ins.ReleaseSystemEnter(73);
            SystemOpener.Ins.ReleaseSystemEnter(74);
            SystemOpener.Ins.ReleaseSystemEnter(72);
            SystemOpener.Ins.ReleaseSystemEnter(102);
            SystemOpener.Ins.ReleaseSystemEnter(105);
        }

        protected override void OnShow()
        {
            base.OnShow();
        }

        protected override void DoClose()
        {
            base.DoClose();
        }

    }
}
