/*
 * Holds one score-threshold reward record: an id, the score needed, and item and currency prize
 * maps, filled in that order by Read from a ByteBuf.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
public class TargetDailyScoreAwardDB:IDB
{
  
    public int id { get; set; }
    public int needScore { get; set; }
    public Dictionary<int,int> PRIZE_ItemStruct{ get; set; }
    public Dictionary<int,BigInt> PRIZE_CurrencyStruct{ get; set; }
    public  int Read(ByteBuf buf) 
    {
        
        id = buf.ReadInt();
        needScore = buf.ReadInt();
        {
           // Each map is a short count followed by that many key-value pairs; a count of zero or
           // less leaves the map null.
           int length_1 = buf.ReadShort();
            if (length_1 > 0)
            {
                PRIZE_ItemStruct = new Dictionary<int,int>();
                for(int j = 0; j < length_1; j++)
                {
                    PRIZE_ItemStruct.Add(buf.ReadInt(),buf.ReadInt());
                }
            }
         }
         {
           int length_1 = buf.ReadShort();
            if (length_1 > 0)
            {
                PRIZE_CurrencyStruct = new Dictionary<int,BigInt>();
                for(int j = 0; j < length_1; j++)
                {
                    // The key comes first, then a long and an int that together build the BigInt
                    // value.
                    PRIZE_CurrencyStruct.Add(buf.ReadInt(),new BigInt(buf.ReadLong(), buf.ReadInt()));
                }
            }
         }

        
        return id;
    }
}
}
