// Stand-in for the RTM real-time messaging SDK (com.fpnn.rtm): the chat client. No RTM server is reachable from this machine, so a login answers through its callback with an error code and the client never has a session; the other quests are not sent (they return false) while there is none.
using System;
using System.Collections.Generic;

namespace com.fpnn.rtm
{
    public delegate void AuthDelegate(long projectId, long uid, bool successful, int errorCode);

    public delegate void MessageIdDelegate(long messageId, int errorCode);

    public delegate void HistoryMessageDelegate(int count, long lastId, long beginMsec, long endMsec, List<HistoryMessage> messages, int errorCode);

    /// <summary>A message of a group's history.</summary>
    public class HistoryMessage
    {
        public long cursorId;
        public long fromUid;
        public byte mtype;
        public string stringMessage;
        public long modifiedTime;
    }

    /// <summary>The text check's verdict: 0 lets the text through.</summary>
    public class TextCheckResult
    {
        public int result;
    }

    public class RTMClient
    {
        /// <summary>The error code a login gets when the server can't be reached (the stand-in's only answer).</summary>
        private const int ErrorCodeUnreachable = 20001;

        private readonly long projectId;
        private readonly long uid;

        private RTMClient(long projectId, long uid)
        {
            this.projectId = projectId;
            this.uid = uid;
        }

        public static RTMClient getInstance(string endpoint, long pid, long uid, RTMQuestProcessor serverPushProcessor)
        {
            return new RTMClient(pid, uid);
        }

        /// <summary>Starts a login; the callback answers it. The server is never reached here: the answer is unsuccessful, with ErrorCodeUnreachable.</summary>
        public bool Login(AuthDelegate callback, string token)
        {
            if (callback == null)
                return false;
            callback(projectId, uid, false, ErrorCodeUnreachable);
            return true;
        }

        // The quests below need a session, which this client never has: none is sent (false).

        public bool GetGroupMessage(HistoryMessageDelegate callback, long groupId, bool desc, int count, long beginMsec, long endMsec, long lastId)
        {
            return false;
        }

        public bool GetOnlineUsers(Action<HashSet<long>, int> callback, HashSet<long> uids)
        {
            return false;
        }

        public bool SendGroupMessage(MessageIdDelegate callback, long groupId, byte mtype, string message)
        {
            return false;
        }

        public bool TextCheck(Action<TextCheckResult, int> callback, string text)
        {
            return false;
        }
    }
}
