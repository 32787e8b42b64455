using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using asap.core;
using com.fpnn.rtm;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace game
{
    /// <summary>What a club chat message is: its body is read by this kind.</summary>
    public enum ChatType
    {
        Text = 1,
        Emoji = 2,
        System = 3,
        System2 = 4,
        HelpEnergy = 5,
        Photo = 6,
    }

    /// <summary>A message of the club chat as the chat server keeps it (mtime in Unix milliseconds).</summary>
    public class ChatMessage
    {
        public long cursorId;
        public long fromUid;
        public string message;
        public long mtime;
    }

    /// <summary>The club chat loaded so far, oldest message first; lastId is the cursor for the next older page.</summary>
    public class GroupChatData
    {
        public long groupId;
        public long lastId;
        public List<ChatMessage> messageList = new List<ChatMessage>();
    }

    /// <summary>The club chat has changed: new messages (push), or an older page (nextContent).</summary>
    public class ChatChangeEvent
    {
        public bool push;
        public bool nextContent;
    }

    /// <summary>
    /// The club chat: the player's club is a group of the RTM chat server, which the player joins
    /// with the internal id the account server gave and a token from it.
    /// </summary>
    public interface IChatService
    {
        void LoginRTM(int retry);
        void GetConversationList(long groupId);
        GroupChatData GetGroupChat();
        void NextPage();
        void InitChatData();
        void OnQuit();
        Task<List<long>> GetOnlineUsers(List<long> uids);
        string[] ParseChat(string message);
        void SendTxTMessage(string text);
        void SendEmoji(string icon);
        void SendSystemMessage(string message);
        void SendSystemMessage2(string message);
        Task<long> SendGetPhotoMessage(string pictureId);
        Task<long> SendHelpEnergyMessage(int itemId);
        Task<bool> TextAudit(string text);
    }

    /// <summary>
    /// The club chat over the RTM chat server (its endpoint and project id are the RTMEndpoint and
    /// RTMProjectId settings; without an endpoint there is no chat). A message is sent as
    /// "type|body"; one the server sends for a player is "playFabId|type|body". Pages of
    /// PageSize messages are read from the newest back.
    /// </summary>
    public class ChatService : IChatService
    {
        public const int PageSize = 20;
        public const char Separator = '|';
        /// <summary>RTM message type of the game's chat messages (the body says the ChatType).</summary>
        private const byte ChatMType = 30;

        [Inject] public IUserService userService { get; set; }
        [Inject] public ICustomServerMgr customServerMgr { get; set; }
        [Inject] public IConfig config { get; set; }

        private RTMClient client;
        private bool loggedIn;
        private bool loggingIn;
        private GroupChatData groupChat;

        public void LoginRTM(int retry)
        {
            if (loggedIn || loggingIn)
                return;
            _ = Login(retry);
        }

        private async Task Login(int retry)
        {
            var endpoint = config?.Get("RTMEndpoint", string.Empty);
            long projectId = config?.Get("RTMProjectId", 0L) ?? 0L;
            if (string.IsNullOrEmpty(endpoint) || userService == null || userService.InternalId == 0)
                return;
            loggingIn = true;
            try
            {
                for (int i = 0; i <= retry && !loggedIn; i++)
                {
                    var token = await GetToken();
                    if (!string.IsNullOrEmpty(token))
                    {
                        client ??= RTMClient.getInstance(endpoint, projectId, (long)userService.InternalId, new ChatQuestProcessor());
                        var done = new TaskCompletionSource<bool>();
                        if (!client.Login((pid, uid, ok, errorCode) => done.TrySetResult(ok), token))
                            done.TrySetResult(false);
                        loggedIn = await done.Task;
                    }
                    if (!loggedIn)
                        await Task.Delay(1000);
                }
                if (!loggedIn)
                    Debug.LogWarning("[ChatService] chat login failed");
                else if (groupChat != null)
                    LoadPage(groupChat.groupId, 0, false);
            }
            finally
            {
                loggingIn = false;
            }
        }

        /// <summary>The chat login token the account server gives the player.</summary>
        private async Task<string> GetToken()
        {
            var json = await customServerMgr.AccountRequest("GetRTMToken", new { playerId = userService.UserId });
            if (string.IsNullOrEmpty(json))
                return null;
            try
            {
                return (string)JObject.Parse(json)["token"];
            }
            catch (Exception e)
            {
                Debug.LogWarning($"[ChatService] token: {e.Message}");
                return null;
            }
        }

        /// <summary>Opens the club's chat: its newest page is read.</summary>
        public void GetConversationList(long groupId)
        {
            groupChat = new GroupChatData { groupId = groupId };
            LoadPage(groupId, 0, false);
        }

        public GroupChatData GetGroupChat() => groupChat;

        /// <summary>Reads the page older than the ones loaded.</summary>
        public void NextPage()
        {
            if (groupChat == null || groupChat.lastId <= 0)
                return;
            LoadPage(groupChat.groupId, groupChat.lastId, true);
        }

        private void LoadPage(long groupId, long lastId, bool older)
        {
            if (!loggedIn || client == null)
                return;
            client.GetGroupMessage((count, nextLastId, beginMsec, endMsec, messages, errorCode) =>
            {
                if (errorCode != 0 || groupChat == null || groupChat.groupId != groupId || messages == null)
                    return;
                var known = new HashSet<long>(groupChat.messageList.Select(m => m.cursorId));
                foreach (var m in messages)
                {
                    if (m.mtype != ChatMType || !known.Add(m.cursorId))
                        continue;
                    groupChat.messageList.Add(new ChatMessage { cursorId = m.cursorId, fromUid = m.fromUid, message = m.stringMessage, mtime = m.modifiedTime });
                }
                groupChat.messageList.Sort((a, b) => a.cursorId.CompareTo(b.cursorId));
                if (older || groupChat.lastId == 0)
                    groupChat.lastId = nextLastId;
                GContext.Publish(new ChatChangeEvent { push = !older, nextContent = older });
            }, groupId, true, PageSize, 0, 0, lastId);
        }

        /// <summary>Drops the chat loaded (the social screen has closed); the club's chat is read again when it opens.</summary>
        public void InitChatData()
        {
            if (groupChat != null)
                groupChat = new GroupChatData { groupId = groupChat.groupId };
        }

        /// <summary>The player has left the club.</summary>
        public void OnQuit()
        {
            groupChat = null;
        }

        /// <summary>Which of uids (internal ids) are online now.</summary>
        public async Task<List<long>> GetOnlineUsers(List<long> uids)
        {
            if (!loggedIn || client == null || uids == null || uids.Count == 0)
                return new List<long>();
            var done = new TaskCompletionSource<List<long>>();
            if (!client.GetOnlineUsers((online, errorCode) => done.TrySetResult(errorCode == 0 && online != null ? online.ToList() : new List<long>()), new HashSet<long>(uids)))
                return new List<long>();
            return await done.Task;
        }

        /// <summary>A message's parts: "type", "body", with the sender first when the server sent it for a player.</summary>
        public string[] ParseChat(string message)
        {
            var parts = (message ?? string.Empty).Split(Separator);
            if (parts.Length >= 3)
                return new[] { parts[0], parts[1], string.Join(Separator.ToString(), parts.Skip(2)) };
            if (parts.Length == 2)
                return parts;
            return new[] { "0", message ?? string.Empty };
        }

        public void SendTxTMessage(string text)
        {
            if (!string.IsNullOrEmpty(text))
                _ = Send(ChatType.Text, text);
        }

        public void SendEmoji(string icon) => _ = Send(ChatType.Emoji, icon);

        /// <summary>A notice in the chat (joined, left, signed in, promoted...): "KIND_playFabId[_role]".</summary>
        public void SendSystemMessage(string message) => _ = Send(ChatType.System, message);

        /// <summary>A notice the members can like: "playFabId_mapIndex".</summary>
        public void SendSystemMessage2(string message) => _ = Send(ChatType.System2, message);

        /// <summary>Asks the club for a photo; the message's id (0 when not sent).</summary>
        public Task<long> SendGetPhotoMessage(string pictureId) => Send(ChatType.Photo, pictureId);

        /// <summary>Asks the club for lures (item itemId); the message's id (0 when not sent).</summary>
        public Task<long> SendHelpEnergyMessage(int itemId) => Send(ChatType.HelpEnergy, itemId.ToString());

        private async Task<long> Send(ChatType type, string body)
        {
            if (!loggedIn || client == null || groupChat == null)
                return 0;
            var done = new TaskCompletionSource<long>();
            string message = (int)type + Separator.ToString() + body;
            if (!client.SendGroupMessage((messageId, errorCode) => done.TrySetResult(errorCode == 0 ? messageId : 0), groupChat.groupId, ChatMType, message))
                return 0;
            long id = await done.Task;
            if (id > 0)
                LoadPage(groupChat.groupId, 0, false);
            return id;
        }

        /// <summary>Whether the chat server's text check lets text through (a name the player chose).</summary>
        public async Task<bool> TextAudit(string text)
        {
            if (!loggedIn || client == null)
                return true;
            var done = new TaskCompletionSource<bool>();
            if (!client.TextCheck((result, errorCode) => done.TrySetResult(errorCode == 0 && result != null && result.result == 0), text))
                return true;
            return await done.Task;
        }
    }
}
