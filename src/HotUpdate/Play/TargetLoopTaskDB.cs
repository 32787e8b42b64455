/*
 * Holds one loop task record read from a ByteBuf by Read: target fields, score, and item and
 * currency prize maps, with id returned.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
public class TargetLoopTaskDB:IDB
{
  
    public int id { get; set; }
    public string taskDesc { get; set; }
    public int type { get; set; }
    public int targetID { get; set; }
    public int targetCount { get; set; }
    public int jump { get; set; }
    public int score { get; set; }
    public Dictionary<int,int> PRIZE_ItemStruct{ get; set; }
    public Dictionary<int,BigInt> PRIZE_CurrencyStruct{ get; set; }
    public  int Read(ByteBuf buf) 
    {
        
        id = buf.ReadInt();
        taskDesc = buf.ReadUTFString();
        type = buf.ReadInt();
        targetID = buf.ReadInt();
        targetCount = buf.ReadInt();
        // jump is read before score here, the reverse of TargetDailyTaskDB, so the two layouts are
        // not interchangeable.
        jump = buf.ReadInt();
        score = buf.ReadInt();
        {
           // Same map layout as the other prize maps: a short count, then pairs; a count of zero
           // or less leaves the map null.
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
                    // Each currency entry consumes an int key, then a long and an int for the
                    // BigInt.
                    PRIZE_CurrencyStruct.Add(buf.ReadInt(),new BigInt(buf.ReadLong(), buf.ReadInt()));
                }
            }
         }

        
        return id;
    }
}
}
