/*
 * Keeps the player's mail list and the latest title news from PlayFab. SetMailData replaces the
 * whole list from a JSON array of MailData. The constructor subscribes to TitleNewsEvent, and each
 * such event is answered by fetching title news asynchronously and completing the event's
 * awaitable with the first news item or null.
 */
using System;
using System.Collections.Generic;
using asap.core;
using asap.playfab.async;
using Newtonsoft.Json;
using PlayFab.ClientModels;
using UnityEngine;
using UniRx;

namespace game
{
    public class MailData
    {
        public string mailId; //id
        public string title; //标题
        public string description; //活动描述
        public string content; //邮件内容
        public string sender; //发信人
        public string time; //时间
        public string reward; //奖励
        public int type; //0:邮件系统   1：礼包系统
        /// <summary>
        /// 1 marks a mail as read.
        /// </summary>
        public int isRead; //是否已读
        public string icon;  // 头像
        public int isDelete; //是否已删除
    }

    public class MailDataManager
    {
        //收取的每日发送的title news 作为公共邮件数据
        public TitleNewsItem News;
        private List<MailData> mailDatas = new List<MailData>();

        /// <summary>
        /// SetRead and SetDelete act on this mail, so it must be set first.
        /// </summary>
        public MailData curSelectMailData;

        public MailDataManager()
        {
            News = null;
            curSelectMailData = null;
            mailDatas.Clear();
            GContext.OnEvent<TitleNewsEvent>().Subscribe(ReadTitleNews);
        }

        public void SetMailData(string data)
        {
            mailDatas = JsonConvert.DeserializeObject<List<MailData>>(data);
        }

        public List<MailData> GetMailData()
        {
            return mailDatas;
        }

        private void SetRead()
        {
            curSelectMailData.isRead = 1;
        }

        private void SetAllRead()
        {
            foreach (var mail in mailDatas)
            {
                mail.isRead = 1;
            }
        }

        private void SetDelete()
        {
            curSelectMailData.isDelete = 1;
        }

        /// <summary>
        /// Only mails already read are marked deleted; unread mails stay.
        /// </summary>
        private void SetAllDelete()
        {
            foreach (var data in mailDatas)
            {
                if (data.isRead == 1)
                {
                    data.isDelete = 1;
                }
            }
        }

        private async void ReadTitleNews(TitleNewsEvent titleNewsEvent)
        {
            // The news cached by the previous fetch, or null before any fetch, is handed over
            // before the request starts.
            titleNewsEvent.titleNewsItem = News;
            
            var result = await PlayFabClientAsyncAPI.GetTitleNewsAsync(new GetTitleNewsRequest { });
            // The pattern treats a null result, a null News list and an empty list the same way.
            if (result is {News: { Count: > 0 }})
            {
                // Only the first news item is cached and returned.
                News = result.News[0];
                titleNewsEvent.titleNewsItemAwait.SetResult(result.News[0]);
            }
            else
            {
                News = null;
                titleNewsEvent.titleNewsItemAwait.SetResult(null);
            }
        }
    }
}
