/*
 * Builds and sends the three client requests of module 79, each chosen by a sub-id; only the prize
 * claim carries a body.
 */
namespace HotUpdate.Play
{
    using System.Collections.Generic;
    using HotUpdate.Socket;

    public class GuildPracticeRequester : BaseRequester<GuildPracticeRequester>
    {
        private readonly int ModId = 79;

        public void OnTrainRoomSectionPrizeGet(List<int> levelList)
        {
            // Writes one Int32 per level, in list order and with no count prefix; an empty list
            // sends no level values.
            var byteBuf = InitSendBuf(ModId, 2);

            foreach (var level in levelList)
            {
                SocketByteUtil.WriteInt32(byteBuf, level);
            }

            DoSend(false);
        }

        public void RequestEnter()
        {
            InitSendBuf(ModId, 1);
            DoSend(false);
        }

        public void GetGuildHurtRankRequest()
        {
            InitSendBuf(ModId, 0);
            DoSend(false);
        }
    }
}
