/*
 * Confirmation popup for leaving the guild. The close, cancel and backdrop controls dismiss it,
 * and confirm sends GuildRequester.OnGuildLeave and closes. The limit line puts the GuildDB
 * enterCD value into a localized sentence about the wait before joining another guild. A
 * Guild_Leave_Ok event also closes it while registered.
 */
using AOT;
using LitJson;
using SuperScrollView;
using System.Collections.Generic;
using HotUpdate.UIExtern;
using HotUpdate.Event;
using UnityEngine;
using UnityEngine.UI;
using Cysharp.Threading.Tasks;

namespace HotUpdate.Play
{
    public class GuildQuitPopWindow : DoWindow
    {
        private GuildQuitPopComponent component;

        public GuildQuitPopWindow()
        {
            LoadViewPrefab("Guild/GuildInfo/GuildQuitPop.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new GuildQuitPopComponent(Transform);
            component.closeBtn.OnClickEvent = Close;
            component.cancelBtn.OnClickEvent = Close;
            component.mark.OnClickEvent = Close;
            component.confrimBtn.OnClickEvent = OnBtnConfirm;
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
            component.tipsTxt.text = Singleton<Lang>.Ins.Get("退出门派");
            component.confrimTxt.text = Singleton<Lang>.Ins.Get("确定");
            component.cancelTxt.text = Singleton<Lang>.Ins.Get("取消");
            component.titleTxt.text = Singleton<Lang>.Ins.Get("您确定退出门派吗");
            // enterCD is read when the language texts are applied, not on each show, and fills the
            // {0} placeholder.
            component.limitTxt.text = string.Format( Singleton<Lang>.Ins.Get("退出门派{0}小时才可以加入新门派"), GuildInfoData.Ins.GuildDB.enterCD );
        }

        protected override void OnShow()
        {
            base.OnShow();
        }

        void OnBtnConfirm()
        {
            // The window closes right after the request is sent; a later Guild_Leave_Ok finds it
            // already closing.
            BaseRequester<GuildRequester>.Ins.OnGuildLeave();
            Close();
        }
        
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.contentPanel.GetComponent<RectTransform>());
        }
    }
}
