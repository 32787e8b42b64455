/*
 * Holds the client's mail list and the game notices, and keeps the red-dot (HD) nodes for each
 * mail in step with that list. Server responses feed in through SetMailData for page loads,
 * ReceiptNewMail for pushed mail, SetMailPrize after a claim and DeleteMail after a delete. Each
 * of these ends in OnHandMail, which sorts, caps the list at 100 and registers any missing HD
 * nodes. GetAllMaill and ClearMail send requests built from the current list. getAllMailIds holds
 * the batch that GetAllPrizeItem later reads back when the claim response arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.Event;
using LitJson;

namespace HotUpdate.Play
{
    public class MailData : DataSingleton<MailData>
    {
        /// <summary>
        /// Kept sorted by MailCompare and capped at 100 entries by OnHandMail after every change.
        /// </summary>
        public List<MailInfo> mailInfos = new List<MailInfo>();
        public List<int> getAllMailIds = new List<int>();
        /// <summary>
        /// Set by the response handler before SetMailData runs; a value of 1 makes SetMailData
        /// replace the list instead of appending to it.
        /// </summary>
        public int Page;
        public int allIndex;
        private List<MailNoticeInfo> noticeInfos = new List<MailNoticeInfo>();

        /// <summary>
        /// Requests the notice list and builds the fixed HD chain; the mail list itself is loaded
        /// by MailRequester.Initialize.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            SendGetNotice();
            InitHD();
        }

        /// <summary>
        /// Empties both lists; HD nodes and getAllMailIds are not touched here.
        /// </summary>
        public override void Clean()
        {
            base.Clean();
            mailInfos.Clear();
            noticeInfos.Clear();
        }
        
        /// <summary>
        /// 邮件红点
        /// </summary>
        public bool CheckMailHD(int id)
        {
            MailInfo info = GetMailInfoById(id);
            if (info == null)
                return false;
            if (info.proto == null)
                return false;
            if (!info.proto.Received)
            {
                return true;
            }

            return false;
        }
        


        /// <summary>
        /// 字符串替换增加只替换第一个
        /// </summary>
        private static string ReplaceFirst(string source, string toReplace, string replacement)
        {
            int index = source.IndexOf(toReplace);
            // 如果在源字符串中没有找到<chars>，则返回原始字符串。
            if (index < 0)
            {
                return source;
            }
            // 截取 <chars> 之前的子字符串，拼接替换字符串和 <chars> 之后的子字符串
            return source.Substring(0, index) + replacement + source.Substring(index + toReplace.Length);
        }

        /// <summary>
        ///  创建邮件数据
        /// </summary>
        private MailInfo OnCreateMailInfo(Proto.MailProto mail)
        {
            string splitStr = "~@#";
            string[] info = mail.Arg.ToArray();
            MailDB mailConfig = DB.Get<MailDB>(mail.Type);
            string[] contents = null;
            if (mailConfig == null)
            {
                contents = info.Count() == 0
                    ? Lang.Ins.Get("邮件参数异常").Split(",")
                    : info;
                for (int i = 0; i < contents.Length; i++)
                {
                    contents[i] = Lang.Ins.DBGet(contents[i]);
                }
            }
            else
            {
                var mailFormat = Lang.Ins.DBGet(mailConfig.title) + splitStr +
                                 Lang.Ins.DBGet(mailConfig.content);
                foreach (string value in info)
                {
                    mailFormat = ReplaceFirst(mailFormat, "#s", Lang.Ins.DBGet(value));
                }

                contents = mailFormat.Split(splitStr);
            }

            // If only one part exists, the content is the localized error text. contents[0] is
            // read unguarded, so both branches need at least one element.
            return new MailInfo()
            {
                proto = mail,
                title = contents[0],
                content = contents.Length <= 1 ? Lang.Ins.Get("邮件异常") : contents[1],
                id = mail.Id
            };
        }

        /// <summary>
        /// A null Mail field changes nothing. Page 1 first removes every existing mail's HD node
        /// and empties the list; any other page appends. In both cases OnHandMail then re-sorts and
        /// registers nodes for the new entries.
        /// </summary>
        public void SetMailData(Proto.MailsProto mailsProto)
        {
            if (mailsProto.Mail != null)
            {
                if (Page == 1)
                {
                    foreach (var obj in mailInfos)
                    {
                        HDManager.Ins.RemoveNode(HDManager.GetHDID(HDType.DynamicMail, 1, obj.id));
                    }

                    mailInfos.Clear();
                }

                foreach (Proto.MailProto item in mailsProto.Mail.ToArray())
                {
                    var mailInfo = OnCreateMailInfo(item);
                    mailInfos.Add(mailInfo);
                }

                OnHandMail();
            }
        }

        /// <summary>
        /// The cap runs after sorting, so the entries dropped are the last in sort order: claimed
        /// mail first, then the oldest. Take creates a new list and assigns it, so a list returned
        /// earlier by GetMailDateInfos no longer reflects later changes. A node is registered only
        /// for ids that have none, so calling this repeatedly does not add duplicates.
        /// </summary>
        public void OnHandMail()
        {
            //按邮件奖励领取排序
            mailInfos.Sort(MailCompare);
            //最多保留100封邮件
            if (mailInfos.Count > 100)
            {
                mailInfos = mailInfos.Take(100).ToList();
            }

            foreach (var obj in mailInfos)
            {
                if (HDManager.Ins.GetHDNode(HDManager.GetHDID(HDType.DynamicMail, 1, obj.id)) == null)
                    RegisterMailHD(obj.id);
            }
        }

        /// <summary>
        /// 邮件排序
        /// </summary>
        public int MailCompare(MailInfo mailInfo1, MailInfo mailInfo2)
        {
            int receivedOrder = mailInfo1.proto.Received.CompareTo(mailInfo2.proto.Received);
            if (receivedOrder != 0)
            {
                return receivedOrder;
            }

            int timeOrder = mailInfo2.proto.Time.CompareTo(mailInfo1.proto.Time);
            return timeOrder == 0 ? mailInfo1.id.CompareTo(mailInfo2.id) : timeOrder;
        }

        /// <summary>
        /// 收到新邮件
        /// </summary>
        /// <param name="mailsProto"></param>
        public void ReceiptNewMail(Proto.MailProto mailsProto)
        {
            if (mailsProto != null)
            {
                var newMail = OnCreateMailInfo(mailsProto);
                mailInfos.Add(newMail);
                foreach (var obj in mailInfos)
                {
                    HDManager.Ins.RemoveNode(HDManager.GetHDID(HDType.DynamicMail, 1, obj.id));
                }

                OnHandMail();
                EventModule.Ins.TriggerEvent(EventId.Mail_New_Accept, null, newMail.id);
            }
        }

        /// <summary>
        /// 一键领取按钮交互
        /// </summary>
        public bool IsOpenOneKey()
        {
            if (mailInfos.Count > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 邮件领取奖励
        /// </summary>
        public int IsRecived()
        {
            int num = 0;
            foreach (MailInfo mailInfo in mailInfos)
            {
                if (mailInfo.proto.Received)
                {
                    num++;
                }
            }

            if (num == 0)
            {
                return 0;
            }

            if (num == 0 || num >= mailInfos.Count)
            {
                return 2;
            }

            return 1;
        }

        /// <summary>
        /// 获取单项奖励
        /// </summary>
        public List<CommonItemData> GetPrizeItem(int id)
        {
            MailInfo m = mailInfos.Find(x => x.id == id);
            if (m == null)
                return null;
            return CommonUtil.GetPrizeItemData(m.proto.Prize, m.proto.Received);
        }

        /// <summary>
        /// 得到全部的奖励
        /// </summary>
        public List<CommonItemData> GetAllPrizeItem()
        {
            List<CommonItemData> list = new List<CommonItemData>();
            foreach (int i in this.getAllMailIds)
            {
                int num = i;
                MailInfo m = this.mailInfos.Find(x => x.id == num);
                if (m != null)
                {
                    CommonUtil.GetPrizeItemData(list, m.proto.Prize, m.proto.Received);
                }
            }

            return list;
        }

        /// <summary>
        /// 界面显示邮件内容
        /// </summary>
        public List<MailInfo> GetMailDateInfos()
        {
            return mailInfos;
        }

        public MailInfo GetMailInfoById(int id)
        {
            for (int i = 0; i < mailInfos.Count; i++)
            {
                if (mailInfos[i].id == id)
                {
                    return mailInfos[i];
                }
            }

            return null;
        }

        /// <summary>
        /// 一键领取
        /// </summary>
        public void GetAllMaill()
        {
            getAllMailIds.Clear();
            allIndex = 0;
            for (int i = 0; i < mailInfos.Count; i++)
            {
                if (!mailInfos[i].proto.Received)
                {
                    getAllMailIds.Add(mailInfos[i].proto.Id);
                }
            }

            BaseRequester<MailRequester>.Ins.MailGetALLPrize(getAllMailIds);
        }

        /// <summary>
        /// 清空操作
        /// </summary>
        public void ClearMail()
        {
            List<int> deleteId = new List<int>();
            for (int i = 0; i < mailInfos.Count; i++)
            {
                if (mailInfos[i].proto.Received)
                {
                    deleteId.Add(mailInfos[i].proto.Id);
                    HDManager.Ins.RemoveNode(HDManager.GetHDID(HDType.DynamicMail, 1, mailInfos[i].id));
                }
            }

            BaseRequester<MailRequester>.Ins.MailDelete(deleteId);
        }

        /// <summary>
        ///  删除邮件
        /// </summary>
        public void DeleteMail(List<int> ids)
        {
            for (int i = 0, len = ids.Count; i < len; i++)
            {
                for (int j = 0; j < mailInfos.Count; j++)
                {
                    if (mailInfos[j].id == ids[i])
                    {
                        HDManager.Ins.RemoveNode(HDManager.GetHDID(HDType.DynamicMail, 1, mailInfos[j].id));
                        mailInfos[j].Clear();
                        mailInfos.Remove(mailInfos[j]);
                    }
                }
            }

            OnHandMail();
        }

        /// <summary>
        /// 领取成功
        /// </summary>
        /// <param name="id"></param>
        public void SetMailPrize(int id)
        {
            for (int i = 0; i < mailInfos.Count; i++)
            {
                if (mailInfos[i].proto.Id == id)
                {
                    mailInfos[i].proto.Received = true;
                }
            }

            OnHandMail();
        }

        /// <summary>
        /// 得到批量邮件公告
        /// </summary>
        public List<MailNoticeInfo> GetNoticeInfo()
        {
            return noticeInfos;
        }

        /// <summary>
        /// The callback reads a JSON array whose entries have id, title, content and updatetime;
        /// content is stored as desc. InitNoteHD runs on failure too, so the notice node always
        /// exists.
        /// </summary>
        public void SendGetNotice()
        {
            BackstageModule.Ins.GameNoticeList(
                delegate(bool success, string msg)
                {
                    if (success)
                    {
                        JsonData jd = JsonMapper.ToObject(msg);
                        for (int i = 0, count = jd.Count; i < count; i++)
                        {
                            JsonData data = jd[i];
                            ManagedSingleton<MailData>.Ins.AddNoticeInfo((int)data["id"], (string)data["title"],
                                (string)data["content"], (int)data["updatetime"]);
                        }
                    }

                    InitNoteHD();
                }
            );
        }

        /// <summary>
        /// Only desc is filled; the content field stays unset. The time is formatted as
        /// year/month/day with 24-hour time from the value GetLocalTimeValue returns.
        /// </summary>
        public void AddNoticeInfo(int id, string title, string desc, int time)
        {
            noticeInfos.Add(new MailNoticeInfo()
            {
                id = id,
                title = title,
                desc = desc,
                time = string.Format("{0:yyyy/M/d HH:mm:ss}", time.GetLocalTimeValue())
            });
        }

        /// <summary>
        /// Chains the Bottom, Mail and DynamicMail ids, using the same argument order as
        /// RegisterMailHD, which places each mail's node under DynamicMail.
        /// </summary>
        private void InitHD()
        {
            HDManager.Ins.AddNode(HDManager.GetHDID(HDType.Bottom), HDManager.GetHDID(HDType.Mail));
            HDManager.Ins.AddNode(HDManager.GetHDID(HDType.Mail), HDManager.GetHDID(HDType.DynamicMail));
        }

        /// <summary>
        /// The notice dot is on only when there are more than one notice; with 0 or 1 notices it is
        /// off.
        /// </summary>
        private void InitNoteHD()
        {
            var node = HDManager.Ins.AddNode(HDManager.GetHDID(HDType.Mail), HDManager.GetHDID(HDType.Notice));
            if (noticeInfos.Count > 1)
            {
                node.SetState(true);
            }
            else
            {
                node.SetState(false);
            }
        }

        /// <summary>
        /// Each node's id combines DynamicMail, 1 and the mail id, the same formula used everywhere
        /// nodes are removed. It uses CheckMailHD as its check and subscribes to the bulk-load,
        /// new-mail and award events.
        /// </summary>
        public void RegisterMailHD(int id)
        {
            HDNode node = HDManager.Ins.AddNode(HDManager.GetHDID(HDType.DynamicMail),
                HDManager.GetHDID(HDType.DynamicMail, 1, id), () => { return CheckMailHD(id); });
            node.RegisterEvent(EventId.Mail_GET_ALLHD);
            node.RegisterEvent(EventId.Mail_New_Accept);
            node.RegisterEvent(EventId.Mail_Recever_Award);
        }
    }
}
