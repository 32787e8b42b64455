/*
 * Holds one daily task record with its target, score, jump and three prize maps, read from a
 * ByteBuf by Read. The item and currency maps come right after the scalar fields, then adId, then
 * the ad currency map, and Read returns id.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
public class TargetDailyTaskDB:IDB
{
  
    public int id { get; set; }
    public string taskDesc { get; set; }
    public int type { get; set; }
    public int targetID { get; set; }
    public int targetCount { get; set; }
    public int score { get; set; }
    public int jump { get; set; }
    public int targetParam { get; set; }
    public Dictionary<int,int> PRIZE_ItemStruct{ get; set; }
    public Dictionary<int,BigInt> PRIZE_CurrencyStruct{ get; set; }
    public int adId { get; set; }
    public Dictionary<int,BigInt> PRIZE_AD_CurrencyStruct{ get; set; }
    public  int Read(ByteBuf buf) 
    {
        
        id = buf.ReadInt();
        taskDesc = buf.ReadUTFString();
        type = buf.ReadInt();
        targetID = buf.ReadInt();
        targetCount = buf.ReadInt();
        score = buf.ReadInt();
        jump = buf.ReadInt();
        targetParam = buf.ReadInt();
        {
           // Count prefix for the item map; zero or less allocates nothing, so PRIZE_ItemStruct
           // stays null rather than empty.
           int length_1 = buf.ReadShort();
            if (length_1 > 0)
            {
                PRIZE_ItemStruct = new Dictionary<int,int>();
                for(int j = 0; j < length_1; j++)
                {
                    // Arguments evaluate left to right, so the key is read before the value; a key
                    // repeated in the stream makes Add throw.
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
                    PRIZE_CurrencyStruct.Add(buf.ReadInt(),new BigInt(buf.ReadLong(), buf.ReadInt()));
                }
            }
         }
        // adId sits between the two currency maps, so it must be read here to keep the second map
        // aligned.
        adId = buf.ReadInt();
        {
           int length_1 = buf.ReadShort();
            if (length_1 > 0)
            {
                PRIZE_AD_CurrencyStruct = new Dictionary<int,BigInt>();
                for(int j = 0; j < length_1; j++)
                {
                    PRIZE_AD_CurrencyStruct.Add(buf.ReadInt(),new BigInt(buf.ReadLong(), buf.ReadInt()));
                }
            }
         }

        
        return id;
    }
}
}
