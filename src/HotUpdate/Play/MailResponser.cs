/*
 * Decodes module 14 server messages by sub-id and applies them to MailData. It also opens tips or
 * reward windows and raises mail events.
 */
using System.Collections.Generic;
using Google.Protobuf;
using HotUpdate.Event;
using HotUpdate.Play;
using HotUpdate.Socket;
using Proto;
using AOT;

namespace HotUpdate.Play
{
    public class MailResponser : BaseResponser
    {
        public override int ModId
        {
            get { return 14; }
        }

        /// <summary>
        /// These are response sub-ids, numbered apart from the request ids: for example, request 3
        /// claims a prize and the claim result arrives as 5.
        /// </summary>
        protected override void OnInit()
        {
            handlers.Add(0, OnMailErr);
            handlers.Add(1, OnMailNew);
            handlers.Add(2, OnMailGetAll);
            handlers.Add(3, OnMailRead);
            handlers.Add(4, OnMailDelete);
            handlers.Add(5, OnMailGetPrize);
        }

        /// <summary>
        /// An empty body means the claim failed. Otherwise the body is a run of claimed ids.
        /// Rewards are shown first, while the mails still read as unclaimed, and only afterwards
        /// does each id get marked claimed and raise the award event.
        /// </summary>
        private void OnMailGetPrize(ByteBuf buf)
        {
            if (buf.ReadableCount == 0)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("领取失败"));
                return;
            }

            List<int> mails = new List<int>();

            while (buf.ReadableCount > 0)
            {
                int id = SocketByteUtil.ReadInt32(buf);
                mails.Add(id);
            }

            // Several ids point to a batch claim, so the combined list from getAllMailIds is
            // shown. A single id shows only that mail's items, and only when it has any.
            if (mails.Count > 1)
            {
                TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString,
                    ManagedSingleton<MailData>.Ins.GetAllPrizeItem());
            }
            else if (ManagedSingleton<MailData>.Ins.GetPrizeItem(mails[0]) != null &&
                     ManagedSingleton<MailData>.Ins.GetPrizeItem(mails[0]).Count > 0)
            {
                TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString,
                    ManagedSingleton<MailData>.Ins.GetPrizeItem(mails[0]));
            }

            for (int i = 0; i < mails.Count; i++)
            {
                int mail = mails[i];
                ManagedSingleton<MailData>.Ins.SetMailPrize(mail);
                EventModule.Ins.TriggerEvent(EventId.Mail_Recever_Award, null, mail);
            }
        }

        /// <summary>
        /// Reads ids until the buffer ends, updates the list and raises one delete event for each
        /// id.
        /// </summary>
        private void OnMailDelete(ByteBuf buf)
        {
            List<int> ids = new List<int>();
            while (buf.ReadableCount > 0)
            {
                ids.Add(SocketByteUtil.ReadInt32(buf));
            }

            ManagedSingleton<MailData>.Ins.DeleteMail(ids);
            for (int i = 0; i < ids.Count; i++)
            {
                EventModule.Ins.TriggerEvent(EventId.Mail_Delete_Item, null, ids[i]);
            }
        }

        private void OnMailRead(ByteBuf buf)
        {
        }

        /// <summary>
        /// The body holds the mail proto, then the page number, then a bool that is read and
        /// discarded. Page is set before SetMailData because page 1 replaces the list. The bulk
        /// red-dot event and the module callback run even when the body is empty.
        /// </summary>
        private void OnMailGetAll(ByteBuf buf)
        {
            if (buf.ReadableCount > 0)
            {
                MailsProto mail = MessageUtils.DeSerialize<MailsProto>(buf);
                int pages = SocketByteUtil.ReadInt32(buf);
                SocketByteUtil.ReadBool(buf);
                ManagedSingleton<MailData>.Ins.Page = pages;
                ManagedSingleton<MailData>.Ins.SetMailData(mail);
            }

            EventModule.Ins.TriggerEvent(EventId.Mail_GET_ALLHD);
            MailModule.Ins.OnInitialize();
        }

        private void OnMailNew(ByteBuf buf)
        {
            if (buf.ReadableCount > 0)
                ManagedSingleton<MailData>.Ins.ReceiptNewMail(MessageUtils.DeSerialize<MailProto>(buf));
        }

        /// <summary>
        /// Passes the server's numeric code to the shared error-tip helper under the mail error
        /// key.
        /// </summary>
        private void OnMailErr(ByteBuf buf)
        {
            int code = SocketByteUtil.ReadInt32(buf);
            TipsUtils.ServerErrorCodeOpenTips("邮件错误码", code);
        }
    }
}
