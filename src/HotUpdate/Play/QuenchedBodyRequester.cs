/*
 * Sends module 98 messages. Sub 0, sent by Initialize, asks for the stored pill counts. Sub 1
 * writes the race followed by one type and count pair per entry, with no length prefix written.
 */
using System.Collections.Generic;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class QuenchedBodyRequester:BaseRequester<QuenchedBodyRequester>
    {
        private readonly int ModId= 98;

        public override void Initialize()
        {
            GetPassInfo();
        }

        public void GetPassInfo()
        {
            InitSendBuf(ModId,0); 
            DoSend();
        }

        public void EatPill(int race,List<RacePill> lits)
        {
            ByteBuf buf = InitSendBuf(ModId,1); 
            buf.WriteInt32(race);

            for (int i = 0; i < lits.Count; i++)
            {
                buf.WriteInt32(lits[i].type);
                buf.WriteInt32(lits[i].count);
            }
            
            DoSend();
        }
    }
}
