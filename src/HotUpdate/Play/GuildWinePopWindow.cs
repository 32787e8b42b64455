/*
 * Confirmation popup for drinking wine. GuildWineWindow opens it when an unlocked slot already has
 * quality 4 or higher. Confirm sends OnGuildDrink and closes, while the close button, mask and
 * cancel button all only close. While registered, the popup also closes on Guild_Leave_Ok.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate.Play
{
    public class GuildWinePopWindow:DoWindow
    {
        public GuildWinePopWindow()
        {
            LoadViewPrefab("Guild/GuildWine/GuildWinePop.prefab");
        }

        private GuildWinePopComponent component;

        protected override void OnInited()
        {
            base.OnInited();
            // The component is built here, and the later overrides (OnFixedLanguage, OnShow,
            // OnInitArea) all dereference it.
            component=new GuildWinePopComponent(Transform);
            component.closeBtn.OnClickEvent = Close;
            component.mark.OnClickEvent = Close;
            component.cancelBtn.OnClickEvent = Close;
            component.confrimBtn.OnClickEvent = OnBtnConfirm;
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.Guild_Leave_Ok, Close);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Guild_Leave_Ok, Close);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.titleTxt.text = Singleton<Lang>.Ins.Get("仙酒增益");
            component.confrimTxt.text = Singleton<Lang>.Ins.Get("确定");
            component.cancelTxt.text = Singleton<Lang>.Ins.Get("取消");
            // text1 and text2 bypass Lang, so they are not translated. The spaces inside the
            // brackets are placed literally; the quality label itself goes into text3 in OnShow.
            component.text1.text = $"已存在【{"         "}】或以上的增益，";
            component.text2.text = $"是否继续喝酒?";
        }
        
        protected override void OnShow()
        {
            base.OnShow();
            // text3 always shows the SS quality sprite, whatever the actual quality of the slots
            // that triggered the popup.
            component.text3.text = UIConfigure.GetSpriteByQua(QualitType.SS);
        }

        private void OnBtnConfirm()
        {
            BaseRequester<GuildRequester>.Ins.OnGuildDrink();
            Close();
        }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Only contentPanel is registered as the pop area; the mask outside it is not part of
            // that area.
            areas.Add(AreaType.PopArea, component.contentPanel.GetComponent<RectTransform>());
        }
    }
}
