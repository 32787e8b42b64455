/*
 * Guards and sends chat from the local player. CheckChatConditon tests the selected channel
 * against its ChatOpenDB row and, at the first failed rule, shows a tip and returns false; the
 * rules are level, an AwakenData stage check, send interval, then guild or team membership.
 * onBtnMicStop ends a recording, drops clips under one second, and sends a chat message whose
 * content carries the duration and a new GUID name. It uploads the 16-bit sample bytes under that
 * name on a background thread; for private chat it also adds the item to local history and any
 * shown ChatWindow.
 */
using UnityEngine;
using AOT;
namespace HotUpdate.Play
{
    public class ChatWindowUtils : Singleton<ChatWindowUtils>
    {
        public bool CheckChatConditon()
        {
            var type = ManagedSingleton<ChatData>.Ins.selChannelType;
            // Private chat groups use the private channel's ChatOpenDB row.
            if (ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.siLiaoGroup)
                type = ChatEnums.ChatChannelType.siliao;

            var openDB = DB.Get<ChatOpenDB>((int)type);
            var level = GlobalModule.SelfData.level;
            if (GlobalModule.SelfData.level < openDB.chatLevel)
            {
                var str = AOT.Singleton<Lang>.Ins.Get("等级达到{0}级，才能在此频道发言").Replace("{0}", openDB.chatLevel.ToString());
                TipsUtils.OpenTips(str);
                return false;
            }
            if (openDB.isFeiSheng > 0 && ManagedSingleton<AwakenData>.Ins.Stage <= 0)
            {
                TipsUtils.OpenTips("完成飞升后，可在该频道发言");
                return false;
            }

            // now is the current time minus the value stored for the channel; it uses the unmapped
            // channel, while holdtime comes from the mapped row.
            int now = TimeUtil.GetNow() - ManagedSingleton<ChatData>.Ins.saveData.GetSendInterval(ManagedSingleton<ChatData>.Ins.selChannelType);
            // A holdtime of 0 turns the check off; with holdtime 10 and now 4, the tip asks to
            // wait 6 seconds.
            if (now < openDB.holdtime && openDB.holdtime > 0)
            {
                var str = AOT.Singleton<Lang>.Ins.Get("您的发言过快，请{0}秒后再发").Replace("{0}", (openDB.holdtime - now).ToString());
                TipsUtils.OpenTips(str);
                return false;
            }
            if (ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.bangpai)
            {
                // A guild ID of zero or less counts as no guild.
                if (ManagedSingleton<GuildInfoData>.Ins.ID.ToLong() <= 0)
                {
                    TipsUtils.OpenTips(AOT.Singleton<Lang>.Ins.Get("您没有门派，无法在门派频道发言！"));
                    return false;
                }
            }
            else if (ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.duiwu)
            {
                if (!ManagedSingleton<TeamData>.Ins.HasTeam)
                {
                    TipsUtils.OpenTips(AOT.Singleton<Lang>.Ins.Get("您没有队伍，无法在队伍频道发言！"));
                    return false;
                }
            }
            return true;
        }
        private void onBtnMicStop()
        {

            AudioClip clip = MicrophoneGet.Stop();
            string audioName = System.Guid.NewGuid().ToString();
            var miniTime = 1;//发送的最小秒数
            var time = MicrophoneGet.UseTime();
            // Recordings under one second are discarded after the microphone has already been
            // stopped.
            if (time < miniTime)
            {
                return;
            }
            if (clip != null)
            {

                // Only the recorded part of the clip is converted, per UseTime.
                byte[] bts = MicrophoneGet.CastAudioToByte(clip);
                //发送消息//
                ChatSendInfo sendObj = new ChatSendInfo();
                // Content is "##;A*", the duration to one decimal, ",," and the GUID; 3.46 s gives
                // "3.5".
                sendObj.content = "##;A*" + MicrophoneGet.UseTime().ToString("#0.0") + ",," + audioName;

                BaseRequester<ChatRequester>.Ins.ReqChat(sendObj);
                //上传
                ChatDef.ftp.UpLoadInThread(bts, "ad/" + audioName, (string err) =>
                {
                    if (err != null)
                    {
                        LogUtil.LogError("upload err:" + err);
                    }
                });
                //录音本地显示
                ChatItemData itemdata = new ChatItemData();
                itemdata.content = sendObj.content;
                itemdata.playerName = GlobalModule.SelfData.Name;
                itemdata.playerRace = GlobalModule.SelfData.race;
                itemdata.itemType = ChatEnums.ChatViewType.self;
                itemdata.audioPath = audioName;
                itemdata.frameID = GlobalModule.SelfData.frameId;

                itemdata.itemType = ChatEnums.ChatViewType.self;
                itemdata.heroid = GlobalModule.SelfData.HeroId;
                itemdata.slGroupNum = 88;
                // Only the private channel adds the voice item locally here.
                if (ManagedSingleton<ChatData>.Ins.selChannelType == ChatEnums.ChatChannelType.siliao)
                {
                    ManagedSingleton<ChatData>.Ins.slData.AddSiLiao(ManagedSingleton<ChatData>.Ins.slData.curChatPop.heroid, itemdata, false, false);
                    // The null-conditional skips the list update when ChatWindow is not shown.
                    AOT.Singleton<WindowManager>.Ins.GetShowed<ChatWindow>()?.addListItem(itemdata);
                }
            }
        }
    }
}
