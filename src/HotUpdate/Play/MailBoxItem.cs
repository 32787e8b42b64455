/*
 * Renders one row of the mailbox list from a MailInfo: the localized title, local send time, a
 * nested list of MailPrizeItem cells sized to its prize count, and either a claim button or a
 * received badge. Tapping the row opens ItemMailPopWindow for the mail's id; tapping the claim
 * button either opens that popup or sends a prize request. Because rows are recycled, InitCom
 * resets the texts, list and visibility it touches on each SetData.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class MailBoxItem: LoopScrollCellItemDelegate
    {
        public Text mailtitle;
        public Text time;
        public Image pullChen;
        public S3Button pull;
        public S3Button OpenWin;
        public Image bgImg;
        public Text pullTxt;
        public Text pullchen_txt;
        
        LoopScrollCellList prizeItemGrp;

        private MailWindow win;
        private MailInfo mailInfo;
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            bgImg = transform.Find("mails_img/GetImg").GetComponent<Image>();
            mailtitle = transform.Find("mailtilte_tex").GetComponent<Text>();
            time = transform.Find("Time_txt").GetComponent<Text>();
            prizeItemGrp = transform.Find("mails_img/mailPrize_Grp").GetComponent<LoopScrollCellList>();
            pullChen = transform.Find("mails_img/PullChen_Img").GetComponent<Image>();
            pull = transform.Find("mails_img/Pull_btn").GetComponent<S3Button>();
            pullTxt = transform.Find("mails_img/Pull_btn/txt").GetComponent<Text>();
            pullchen_txt = transform.Find("mails_img/PullChen_Img/PullChen_Txt").GetComponent<Text>();
            OpenWin = transform.GetComponent<S3Button>();
            win = Singleton<WindowManager>.Ins.GetShowed<MailWindow>();
            pull.OnClickEvent = OnPullBtn;
            OpenWin.OnClickEvent = OpenWindow;
            prizeItemGrp.SetItemLogicDelegate(() =>
            {
                return new MailPrizeItem();
            });
            // Default claim wording; InitCom overwrites both labels for each mail.
            pullTxt.text = Singleton<Lang>.Ins.Get("领取");
            pullchen_txt.text = Singleton<Lang>.Ins.Get("已领取");
        }

        void OpenWindow()
        {
            // Passes the mail id as the view data, which ItemMailPopWindow.SwitchView unboxes to
            // find the MailInfo.
            Singleton<WindowManager>.Ins.Open<ItemMailPopWindow>(UIRootType.PopUI, mailInfo.id);
        }

        void OnPullBtn()
        {
            // A prize list that exists but is empty means a read-only mail, so the button opens
            // the popup instead. A null list falls through to the prize request.
            if (ManagedSingleton<MailData>.Ins.GetPrizeItem(mailInfo.id) !=null &&ManagedSingleton<MailData>.Ins.GetPrizeItem(mailInfo.id).Count ==0)
            {
                OpenWindow();
                return;
            }
            BaseRequester<MailRequester>.Ins.MailGetPrize(mailInfo.proto.Id);
        }
        public override void SetData(object data)
        {
            base.SetData(data);
            mailInfo = data as MailInfo;
            InitCom();
        }

        void InitCom()
        {
            mailtitle.text = Singleton<Lang>.Ins.DBGet(mailInfo.title);
            
           DateTimeOffset  time1 = mailInfo.proto.Time.GetLocalTimeValue();
            
            time.text = time1.ToString("yyyy/M/d HH:mm:ss");
            var items = ManagedSingleton<MailData>.Ins.GetPrizeItem(mailInfo.id);
            prizeItemGrp.Clear();
            RectTransform rtr = prizeItemGrp.GetComponent<RectTransform>();
            if (items == null)
            {
                // A missing list is treated as empty so the width and wording below still work.
                items = new List<CommonItemData>();
            }
     
            // Width is a 12-unit margin plus 85 per prize, capped at 498. Three prizes give 12 +
            // 255 = 267, while six give 522, which is clamped to 498.
            int num= 12 +items.Count *85;
            rtr.sizeDelta = new Vector2(num > 498 ? 498:num,rtr.sizeDelta.y);
            prizeItemGrp.SetDataList<CommonItemData>(items);
            // Empty lists use read wording; otherwise the claim wording is restored for recycled
            // rows.
            if (items.Count == 0)
            {
                pullTxt.text = Singleton<Lang>.Ins.Get("阅读");
                pullchen_txt.text =Singleton<Lang>.Ins.Get("已读");
            }
            else
            {
                pullTxt.text = Singleton<Lang>.Ins.Get("领取");
                pullchen_txt.text = Singleton<Lang>.Ins.Get("已领取");
            }
            
            // Received mails show the badge and hide both the claim button and the GetImg
            // highlight; mails not yet received show the reverse.
            if (mailInfo.proto.Received)
            {
                GameObjectUtil.SetActive(pullChen.gameObject, true);
                GameObjectUtil.SetActive(pull.gameObject, false);
                GameObjectUtil.SetActive(bgImg.gameObject, false);
            }
            else
            {
                GameObjectUtil.SetActive(pullChen.gameObject, false);
                GameObjectUtil.SetActive(pull.gameObject, true);
                GameObjectUtil.SetActive(bgImg.gameObject, true);
            }

        }

        public override void OnClear()
        {
            base.OnClear();
        }
    }
}
