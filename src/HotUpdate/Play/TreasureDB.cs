/*
 * Holds one record read from a ByteBuf by Read: name, type, quality, group, icons and max level,
 * then six int-to-int maps for costs and initial and growth attributes, then upgradeCostParam.
 * Each map is a short count followed by key-value pairs, read in declaration order, and Read
 * returns id.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
public class TreasureDB:IDB
{
  
    public int id { get; set; }
    public string name { get; set; }
    public int type { get; set; }
    public int quality { get; set; }
    public int group { get; set; }
    public string bigIcon { get; set; }
    public string icon { get; set; }
    public int maxLevel { get; set; }
    public int beizhu { get; set; }
    /// <summary>
    /// Each of these six maps stays null when its count in the stream is zero or less, so a record
    /// without activation costs, for example, has ACTIVE_COST_CurrencyStruct1 null rather than
    /// empty.
    /// </summary>
    public Dictionary<int,int> COST_CurrencyStruct1{ get; set; }
    public Dictionary<int,int> ACTIVE_COST_CurrencyStruct1{ get; set; }
    public Dictionary<int,int> GROWTH_INIT_AttributeStruct1{ get; set; }
    public Dictionary<int,int> FIGHT_INIT_AttributeStruct1{ get; set; }
    public Dictionary<int,int> GROWTH_AttributeStruct1{ get; set; }
    public Dictionary<int,int> FIGHT_AttributeStruct1{ get; set; }
    public long upgradeCostParam { get; set; }
    public  int Read(ByteBuf buf) 
    {
        
        id = buf.ReadInt();
        name = buf.ReadUTFString();
        type = buf.ReadInt();
        quality = buf.ReadInt();
        group = buf.ReadInt();
        bigIcon = buf.ReadUTFString();
        icon = buf.ReadUTFString();
        maxLevel = buf.ReadInt();
        beizhu = buf.ReadInt();
        {
           // The six blocks share one pattern; their order here must match the stream, since a
           // swapped block would put one map's pairs into another.
           int length_1 = buf.ReadShort();
            if (length_1 > 0)
            {
                COST_CurrencyStruct1 = new Dictionary<int,int>();
                for(int j = 0; j < length_1; j++)
                {
                    // The key is read before the value because arguments evaluate left to right; a
                    // key repeated within one map makes Add throw.
                    COST_CurrencyStruct1.Add(buf.ReadInt(),buf.ReadInt());
                }
            }
         }
         {
           int length_1 = buf.ReadShort();
            if (length_1 > 0)
            {
                ACTIVE_COST_CurrencyStruct1 = new Dictionary<int,int>();
                for(int j = 0; j < length_1; j++)
                {
                    ACTIVE_COST_CurrencyStruct1.Add(buf.ReadInt(),buf.ReadInt());
                }
            }
         }
         {
           int length_1 = buf.ReadShort();
            if (length_1 > 0)
            {
                GROWTH_INIT_AttributeStruct1 = new Dictionary<int,int>();
                for(int j = 0; j < length_1; j++)
                {
                    GROWTH_INIT_AttributeStruct1.Add(buf.ReadInt(),buf.ReadInt());
                }
            }
         }
         {
           int length_1 = buf.ReadShort();
            if (length_1 > 0)
            {
                FIGHT_INIT_AttributeStruct1 = new Dictionary<int,int>();
                for(int j = 0; j < length_1; j++)
                {
                    FIGHT_INIT_AttributeStruct1.Add(buf.ReadInt(),buf.ReadInt());
                }
            }
         }
         {
           int length_1 = buf.ReadShort();
            if (length_1 > 0)
            {
                GROWTH_AttributeStruct1 = new Dictionary<int,int>();
                for(int j = 0; j < length_1; j++)
                {
                    GROWTH_AttributeStruct1.Add(buf.ReadInt(),buf.ReadInt());
                }
            }
         }
         {
           int length_1 = buf.ReadShort();
            if (length_1 > 0)
            {
                FIGHT_AttributeStruct1 = new Dictionary<int,int>();
                for(int j = 0; j < length_1; j++)
                {
                    FIGHT_AttributeStruct1.Add(buf.ReadInt(),buf.ReadInt());
                }
            }
         }
        // upgradeCostParam follows the last map and is read as a long; it lands correctly only if
        // every map count above matched its pairs.
        upgradeCostParam = buf.ReadLong();

        
        return id;
    }
}
}
