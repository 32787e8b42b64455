/*
 * Sends ranking requests on the ERank socket module. These are a rank fetch, whose message id is 1
 * for the previous round and 0 for the current one, and a like.
 */
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class RankingRequester : BaseRequester<RankingRequester>
    {
        private readonly int ModId = (int)SocketModEnums.EMod.ERank;
        
        public void GetTypeRank(RankingType rankType, int page = 1, int rankNum = 100, bool isLast = false, int ServerType = 0)
        {
            // The first int is 2 for the listed guild, ring, arena and stronghold types and 1 for
            // all others; a nonzero ServerType replaces it. Example: Pet with ServerType 0 sends
            // 1.
            int type = 1;
            if (rankType == RankingType.Ring || rankType == RankingType.Guild || rankType == RankingType.GuildPractice ||
                rankType == RankingType.ArenaDay || rankType == RankingType.ArenaSeason || rankType == RankingType.StrongholdGuild ||
                rankType == RankingType.StrongholdPerson)
            {
                type = 2;
            }
            type = ServerType == 0 ? type : ServerType; 
            
            var buf = InitSendBuf(ModId, isLast ? 1 : 0);
            SocketByteUtil.WriteInt32(buf, type);
            SocketByteUtil.WriteInt32(buf, (int)rankType);
            SocketByteUtil.WriteInt32(buf, page);
            SocketByteUtil.WriteInt32(buf, rankNum);
            DoSend();
        }

        /// <summary> 点赞 </summary>
        public void ToLoveOther(int serverType, int type, int idx)
        {
            var buf = InitSendBuf(ModId, (int)RankingEnums.EMsgId.DEFAULT_LOVE);
            SocketByteUtil.WriteInt32(buf, serverType);
            SocketByteUtil.WriteInt32(buf, type);
            SocketByteUtil.WriteInt32(buf, idx);

            DoSend();
        }
    }
}
