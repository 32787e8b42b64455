/*
 * Builds and sends the Friend module's client requests. Each method opens a send buffer with the
 * module id and a sub-command number, appends its payload and sends it; replies come back through
 * FriendResponser.
 */
using System.Collections.Generic;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class FriendRequester : BaseRequester<FriendRequester>
    {
        private readonly int ModId = (int)EModId.Friend;

        public void Get()
        {
            InitSendBuf(ModId, 0);
            DoSend();
        }

        public void Remove(HeroId heroId)
        {
            ByteBuf buf = InitSendBuf(ModId, 1);
            heroId.Encode(buf);
            DoSend();
        }

        public void Add(HeroId heroId)
        {
            ByteBuf buf = InitSendBuf(ModId, 2);
            heroId.Encode(buf);
            DoSend();
        }

        /// <summary>
        /// Answers an incoming request; the flag goes out as an int, 1 for agree and 0 for refuse,
        /// ahead of the hero id.
        /// </summary>
        public void AddReply(HeroId heroId, bool agree)
        {
            ByteBuf buf = InitSendBuf(ModId, 3);
            SocketByteUtil.WriteInt32(buf, agree ? 1 : 0);
            heroId.Encode(buf);
            DoSend();
        }

        /// <summary>
        /// Writes the agree flag once, then each hero id back to back with no count, so the
        /// receiver reads ids until the message ends; an empty list sends only the flag.
        /// </summary>
        public void AddReply(List<HeroId> heroIds, bool agree)
        {
            ByteBuf buf = InitSendBuf(ModId, 3);
            SocketByteUtil.WriteInt32(buf, agree ? 1 : 0);
            foreach(HeroId heroId in heroIds)
            {
                heroId.Encode(buf);
            }
            DoSend();
        }

        public void Search(string name)
        {
            ByteBuf buf = InitSendBuf(ModId, 4);
            SocketByteUtil.WriteString(buf, name);
            DoSend();
        }

        public void Recommend()
        {
            InitSendBuf(ModId, 5);
            DoSend();
        }

        public void BlackList(HeroId heroId)
        {
            ByteBuf buf = InitSendBuf(ModId, 6);
            heroId.Encode(buf);
            DoSend();
        }
    }
    
}
