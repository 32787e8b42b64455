/*
 * Drives the popup that shows a single mail in full. The constructor names the prefab, OnInited
 * wraps it in a MailPopComponent and wires the reward list to ItemMailElement cells, and
 * SwitchView, given a mail id, looks up the MailInfo and fills in the title, body, local send
 * time, rewards and claim/received state. The claim button sends a prize request. The popup then
 * waits for the award event, registered in OnRegister and removed in OnUnRegister, to refresh its
 * list and swap the button for the received badge.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ItemMailPopWindow : DoWindow
    {
        private MailPopComponent component;
        private LoopScrollCellList mailItem_Grp;
        public Text time;
        private int ItemId;
        private MailInfo info;
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea,component.container.GetComponent<RectTransform>());
        }

        public ItemMailPopWindow()
        {
            LoadViewPrefab("Mail/MailPop.prefab");
        }
        protected override void OnInited()
        {
            component = new MailPopComponent(Transform);
            GameObjectUtil.SetActive(component.pullChen_Img.gameObject,false);
            
            // The Receive_Grp image in the component carries the LoopScrollCellList that recycles
            // the reward cells.
            mailItem_Grp = component.receive_Grp.GetComponent<LoopScrollCellList>();
            // Reaches the same object the component caches as time_tex, by the same path under
            // TopContainer.
            time = component.topContainer.transform.Find("time_tex").GetComponent<Text>();
            component.pullChen_Txt.text = Singleton<Lang>.Ins.Get("已领取");
            component.rece_tex.text = Singleton<Lang>.Ins.Get("领取");
            mailItem_Grp.SetItemLogicDelegate(() =>
            {
                return  new ItemMailElement();
            });
            base.OnInited();
        }
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // With no data the previous info is reused, so the first call must pass an id. Data
            // has to be a boxed int or the cast throws, and the id must match a loaded mail
            // because info is read below.
            if (data != null)
            {
                ItemId = (int)data;
                info = ManagedSingleton<MailData>.Ins.mailInfos.Find(s => s.id == ItemId);
            }
            mailItem_Grp.SetDataList<CommonItemData>(ManagedSingleton<MailData>.Ins.GetPrizeItem(info.id));
            component.topContainer.transform.Find("TitleTxt").GetComponent<Text>().text = Singleton<Lang>.Ins.DBGet(info.title);
            component.receive_btn.OnClickEvent = OnPullBtn;
            component.mail_tex.text = info.content;
            var time2 = info.proto.Time.GetLocalTimeValue();
            time.text = time2.ToString("yyyy/M/d    HH:mm:ss");
            GameObjectUtil.SetActive(component.receive_btn.gameObject, !info.proto.Received);
            GameObjectUtil.SetActive(component.pullChen_Img.gameObject, info.proto.Received);

            var items = ManagedSingleton<MailData>.Ins.GetPrizeItem(info.id);
            // A mail with no prize items gets the read wording on the button. Otherwise the claim
            // wording is set again, since SwitchView can run again for another mail and the label
            // would keep the read wording.
            if (items == null || items.Count == 0)
            {
                component.rece_tex.text = Singleton<Lang>.Ins.Get("阅读");
                return;
            }
            component.rece_tex.text = Singleton<Lang>.Ins.Get("领取");
        }

        protected override void OnShow()
        {
            base.OnShow();
            GameObjectUtil.SetActive(component.mark, true);
        }

        protected override void OnHide()
        {
            base.OnHide();
            GameObjectUtil.SetActive(component.mark, false);
        }

        void OnPullBtn()
        {
            BaseRequester<MailRequester>.Ins.MailGetPrize(info.proto.Id);
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.Mail_Recever_Award, OnMailRecver);
            InitBtnEvents();
        }

        void InitBtnEvents()
        {
            component.mark.OnClickEvent = Close;
            component.closeBtn.OnClickEvent = Close;
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Mail_Recever_Award, OnMailRecver);
        }

        void OnMailRecver()
        {
            // The event carries no payload, so the refresh uses this window's current mail id.
            mailItem_Grp.SetDataList<CommonItemData>(ManagedSingleton<MailData>.Ins.GetPrizeItem(info.id));
            GameObjectUtil.SetActive(component.receive_btn.gameObject, false);
            GameObjectUtil.SetActive(component.pullChen_Img.gameObject, true);
        }
    }
}
