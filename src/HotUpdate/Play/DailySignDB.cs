/*
 * Decodes one DailySignDB row: the id, loop, group and day ints, two prize groups, then the dayDes
 * string.
 */
namespace HotUpdate.Play
{
    public partial class DailySignDB:IDB
    {

        public int id    {
            get;
            set;
        }
        public int loop    {
            get;
            set;
        }
        public int group    {
            get;
            set;
        }
        public int day    {
            get;
            set;
        }
        public string PRIZE_item    {
            get;
            set;
        }
        public int PRIZE_gold_bound    {
            get;
            set;
        }
        public int PRIZE_gold    {
            get;
            set;
        }
        public int PRIZE2_gold    {
            get;
            set;
        }
        public string PRIZE2_item    {
            get;
            set;
        }
        public int PRIZE2_gold_bound    {
            get;
            set;
        }
        public string dayDes    {
            get;
            set;
        }


        public int Read(ByteBuf buf)
        {          
            id  = buf.ReadInt();
            loop  = buf.ReadInt();
            group  = buf.ReadInt();
            day  = buf.ReadInt();
            // The first prize group is read as item string, gold_bound int, then gold int.
            PRIZE_item  = buf.ReadUTFString();
            PRIZE_gold_bound  = buf.ReadInt();
            PRIZE_gold  = buf.ReadInt();
            // The second group uses a different order (gold int, item string, gold_bound int), so
            // the reads of one group cannot be copied to the other without misaligning the row.
            PRIZE2_gold  = buf.ReadInt();
            PRIZE2_item  = buf.ReadUTFString();
            PRIZE2_gold_bound  = buf.ReadInt();
            dayDes  = buf.ReadUTFString();
            return id;
        }
    }
}
