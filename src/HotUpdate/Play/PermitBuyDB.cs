/*
 * Holds one permit purchase row. A count-prefixed string array is read last, and id is the key.
 */
namespace HotUpdate.Play
{
    public class PermitBuyDB : IDB
    {
        public int id { get; set; }

        public int type { get; set; }

        public string name { get; set; }

        public int rmb { get; set; }

        public string PRIZE_item { get; set; }

        public int PRIZE_poker_fragment { get; set; }
        public string[] clientParams { get; set; }
        public int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            type = buf.ReadInt();
            name = buf.ReadUTFString();
            rmb = buf.ReadInt();
            PRIZE_item = buf.ReadUTFString();
            PRIZE_poker_fragment = buf.ReadInt();
            // A count of zero or less leaves clientParams null rather than an empty array.
            short count = buf.ReadShort();
            if(count > 0)
            {
                clientParams = new string[count];
                for(int i = 0;i < count;i++)
                {
                     clientParams[i] = buf.ReadUTFString();
                }
            }
            return id;
        }
    }
}
