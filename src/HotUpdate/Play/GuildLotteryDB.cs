/*
 * Holds one row with a weight, a condition string and a prizePer value. Read decodes the four
 * values and returns type, because the row has no id.
 */
namespace HotUpdate.Play
{
    public class GuildLotteryDB : IDB
    {
        public int type { get; set; }
        public string condition { get; set; }
        public int weight { get; set; }
        public int prizePer { get; set; }

        public int Read(ByteBuf buf)
        {
            type = buf.ReadInt();
            condition = buf.ReadUTFString();
            weight = buf.ReadInt();
            prizePer = buf.ReadInt();
            return type;
        }

    }
}
