/*
 * Holds one level record for a title, read from a ByteBuf by Read: the title and level it belongs
 * to, its cost text and an attribute map, with id returned.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
/// <summary>
/// 称号升级
/// </summary>
public class TitleLevelDB:IDB
{
  
    public int id { get; set; }
    public int titleId { get; set; }
    public int level { get; set; }
    public string COST_item { get; set; }
    public Dictionary<int,BigInt> ATTR_AttributeStruct{ get; set; }
    public  int Read(ByteBuf buf) 
    {
        
        id = buf.ReadInt();
        titleId = buf.ReadInt();
        level = buf.ReadInt();
        COST_item = buf.ReadUTFString();
        {
           // The attribute map is read as in TitleDB; a count of zero or less leaves it null.
           int length_1 = buf.ReadShort();
            if (length_1 > 0)
            {
                ATTR_AttributeStruct = new Dictionary<int,BigInt>();
                for(int j = 0; j < length_1; j++)
                {
                    ATTR_AttributeStruct.Add(buf.ReadInt(),new BigInt(buf.ReadLong(), buf.ReadInt()));
                }
            }
         }

        
        return id;
    }
}
}
