/*
 * Shows one row of the friend window's list, for either the friend tab or the blacklist tab,
 * depending on FriendInfo.blackListed. Refresh adds an online or offline look to the base display:
 * the head button, frame and icon turn gray when offline, and a colored status text is shown. A
 * blacklisted row shows a remove button in place of the chat button; remove asks for confirmation
 * and then calls the base RemoveBlackList. Chat copies the player's fields into a ChatItemData,
 * closes all windows and hands the data to ChatData's slData.AddSiLiao.
 */
using AOT;
using HotUpdate.UIExtern;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class FriendNormalItem : FriendItem
    {
        private S3Button chat_btn;
        private S3Button remove_btn;
        private Text online_txt;

        /// <summary>
        /// Static, so all rows share these colors. The text uses onlineColor when info.online is
        /// true and offlineColor otherwise.
        /// </summary>
        private static Color onlineColor = new Color(0.4666f, 0.7294f, 0.3843f, 1.0f);
        private static Color offlineColor = new Color(0.3372f, 0.3372f, 0.3372f, 1.0f);

        public FriendNormalItem(FriendWindow window) : base(window)
        {
            this.window = window;
        }

        protected override void FindComponent(Transform trans)
        {
            base.FindComponent(trans);
            chat_btn = trans.Find("chat_btn").GetComponent<S3Button>();
            remove_btn = trans.Find("remove_btn").GetComponent<S3Button>();
            online_txt = trans.Find("online_txt").GetComponent<Text>();
        }
        protected override void Refresh()
        {
            base.Refresh();
            if (info.online)
            {
                // Both states are set explicitly because cells are reused. A button grayed for an
                // offline player must be reset when the cell shows an online one.
                head_btn.SetDefault();
            }
            else
            {
                head_btn.SetGray();
            }
            head_frame_img.Gray(!info.online);
            head_icon_img.Gray(!info.online);
            // Exactly one of the two buttons is visible, chosen by blackListed.
            GameObjectUtil.SetActive(chat_btn, !info.blackListed);
            GameObjectUtil.SetActive(remove_btn, info.blackListed);
            online_txt.text = info.online ? Singleton<Lang>.Ins.Get("在线") : Singleton<Lang>.Ins.Get("离线");
            online_txt.color = info.online ? onlineColor : offlineColor;
        }

        protected override void BindBtn()
        {
            base.BindBtn();
            chat_btn.OnClickEvent = OnBtnChat;
            remove_btn.OnClickEvent = OnBtnRemove;
        }

        protected override void OnBtnHeadIcon()
        {
            PopRoleInfoWindow.Data message = new PopRoleInfoWindow.Data { heroId = info.heroId, frameId = info.frameId, headId = info.headId, level = info.level, name = info.name, guildName = info.guildName, vip = info.vip, mainDungeonLayer = info.mainDungeonLayer, mainDungeonWave = info.mainDungeonWave, awaken = info.awaken, wearTitle = info.WearTitle };
            // A blacklisted player gets a shorter action list than a friend. The codes go to
            // PopRoleInfoWindow as they are.
            if (info.blackListed)
            {
                message.operates = new List<int>() { 0, 5 };
            }
            else
            {
                message.operates = new List<int>() { 0, 1, 3, 4, 6 };
            }
            Singleton<WindowManager>.Ins.Open<PopRoleInfoWindow>(UIRootType.AfficheUI, message);
        }

        private void OnBtnChat()
        {
            ChatItemData data = new ChatItemData();
            data.heroid = info.heroId;
            data.frameID = info.frameId;
            data.headID = info.headId;
            data.heroLevel = info.level;
            data.playerName = info.name;
            data.guildName = info.guildName;
            data.vipLevel = info.vip;
            data.mainDungeonLayer = info.mainDungeonLayer;
            data.mainDungeonWave = info.mainDungeonWave;
            data.awaken = info.awaken;
            data.wearTitle = info.WearTitle;
            // Every window is closed before the chat entry is added.
            Singleton<WindowManager>.Ins.CloseAll();
            ManagedSingleton<ChatData>.Ins.slData.AddSiLiao(info.heroId, data);
        }

        private void OnBtnRemove()
        {
            // This click only opens the pop-up. The removal happens in the pop-up's callback.
            TipsUtils.OpenPopView(Singleton<Lang>.Ins.Get("是否将 {0} 从黑名单移除", info.name), RemoveBlackList);
        }
    }
}
