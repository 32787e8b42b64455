/*
 * Edits the guild announcement. OnShow copies GuildInfoData.Announcement into the input field.
 * Confirm rejects text that the string filter alters or that matches the current announcement.
 * Otherwise it stores the text locally, refreshes the notice on GuildInfoView, sends the edit
 * request and closes. A Guild_Leave_Ok event closes the window while it is registered.
 */
using AOT;
using HotUpdate.Event;
using LitJson;
using SuperScrollView;
using System;
using System.Collections.Generic;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
using Cysharp.Threading.Tasks;
namespace HotUpdate.Play
{
    public class GuildNoticeEditWindow : DoWindow
    {
        private GuildNoticeEditPopComponent component;
        private InputField inputField;

        public GuildNoticeEditWindow()
        {
            LoadViewPrefab("Guild/GuildInfo/GuildNoticeEditPop.prefab");
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new GuildNoticeEditPopComponent(Transform);
            inputField = component.notice.GetComponent<InputField>();
            component.closeBtn.OnClickEvent = Close;
            component.confirmBtn.OnClickEvent = OnBtnConfirm;
            component.mark.OnClickEvent = Close;
        }
        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.Guild_Leave_Ok, Close);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Guild_Leave_Ok, Close);
        }
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.confirmTxt.text = Singleton<Lang>.Ins.Get("确认修改");
            component.titleTxt.text = Singleton<Lang>.Ins.Get("编辑公告");
        }

        protected override void OnShow()
        {
            base.OnShow();
            inputField.text = GuildInfoData.Ins.Announcement;
        }

        void OnBtnConfirm()
        {
            // The trimmed input is compared with DoFilter's result on the raw input, so any
            // mismatch is rejected as sensitive; leading or trailing spaces count unless DoFilter
            // also removes them.
            if ( !inputField.text.Trim().Equals( StringFilter.DoFilter(inputField.text) ) )
            {
                TipsUtils.OpenTips( Singleton<Lang>.Ins.Get( "很抱歉，门派宣言中包含敏感字符，请重新输入" ) );
                return;
            }
            
            // Uses an exact string comparison, so text equal to the stored announcement is
            // rejected with a tip and no request is sent.
            if (GuildInfoData.Ins.Announcement == inputField.text)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("门派宣言未更改"));
                return;
            }

            // Local data and the info view are updated before the request goes out, so the new
            // notice appears immediately.
            GuildInfoData.Ins.Announcement = inputField.text;
            Singleton<ViewManager>.Ins.Get<GuildInfoView>().RefreshNoticeText();
            BaseRequester<GuildRequester>.Ins.OnGuildAnnouncementEdit(inputField.text);
            Close();
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.contentPanel.GetComponent<RectTransform>());
        }
    }
}
