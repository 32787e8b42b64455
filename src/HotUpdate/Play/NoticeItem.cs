/*
 * Renders one notice row from a MailNoticeInfo and opens its full text on demand. Both the row and
 * its read button call OpenReadWindow. If the body is not yet cached on the info, a wait tip
 * appears and the body is fetched by id through BackstageModule. The callback stores it on the
 * info before opening NoticePopWindow, so later taps open the window directly.
 */
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class NoticeItem: LoopScrollCellItemDelegate
    {
        private S3Button item_btn;
        private S3Button read_btn;
        private Text title_txt;
        private Text time_txt;
        private Text content_txt;
        private Text read_txt;

        private MailNoticeInfo info;
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        { 
            base.Initialize(item,transform);
            FindComponent(transform);
            BindBtn();
            read_txt.text = Singleton<Lang>.Ins.Get("阅读");
        }
        public override void SetData(object data)
        {
            base.SetData(data);
            info = data as MailNoticeInfo;
            Refresh();
        }

        void FindComponent(Transform trans)
        {
            item_btn = trans.GetComponent<S3Button>();
            read_btn = trans.Find("read_btn").GetComponent<S3Button>();
            title_txt = trans.Find("title_txt").GetComponent<Text>();
            time_txt = trans.Find("time_txt").GetComponent<Text>();
            content_txt = trans.Find("content_txt").GetComponent<Text>();
            read_txt = trans.Find("read_txt").GetComponent<Text>();
        }

        void Refresh()
        {
            // Only the summary fields are shown here; the full content is loaded lazily.
            title_txt.text = info.title;
            time_txt.text = info.time;
            content_txt.text = info.desc;
        }
        void OnGameNoticeInfo(bool success, string msg)
        {
            // The wait tip opened in OpenReadWindow is closed on both outcomes.
            TipsUtils.CloseWaitTip();
            if (success)
            {
                // The response is JSON whose content field must be a string, or the LitJson cast
                // throws.
                JsonData jsonData = JsonMapper.ToObject(msg);
                info.content = (string)jsonData["content"];
                Singleton<WindowManager>.Ins.Open<NoticePopWindow>(UIRootType.PopUI,info);
            }
            else
            {
                // Failure logs the raw message and shows a localized failure tip; no window opens.
                LogUtil.LogError($"获取游戏公告信息异常：{msg}");
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("获取游戏公告信息失败"));
            }
        }

        void BindBtn()
        {
            item_btn.OnClickEvent = OpenReadWindow;
            read_btn.OnClickEvent = OpenReadWindow;
        }

        void OpenReadWindow()
        {
            if (string.IsNullOrEmpty(info.content))
            {
                TipsUtils.OpenWaitTip(Singleton<Lang>.Ins.Get("获取游戏公告信息中"));
                Singleton<BackstageModule>.Ins.GameNoticeInfo(info.id, OnGameNoticeInfo);
            }
            else
            {
                Singleton<WindowManager>.Ins.Open<NoticePopWindow>(UIRootType.PopUI,info);
            }
        }
    }
}
