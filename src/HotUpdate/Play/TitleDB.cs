/*
 * Holds one title record read from a ByteBuf by Read: name, limit type and quality, a long time
 * value, cost and display text, an attribute map and a package name, with id returned.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
/// <summary>
/// 称号id
/// </summary>
public class TitleDB:IDB
{
  
    public int id { get; set; }
    public string name { get; set; }
    public int limitType { get; set; }
    public int quality { get; set; }
    public long time { get; set; }
    public string COST_item { get; set; }
    /// <summary>
    /// 获取是否显示
    /// </summary>
    public int push { get; set; }
    public string desc { get; set; }
    public string icon { get; set; }
    public string colorname { get; set; }
    public string OutLineColor { get; set; }
    public Dictionary<int,BigInt> ATTR_AttributeStruct{ get; set; }
    public string packageName { get; set; }
    public  int Read(ByteBuf buf) 
    {
        
        id = buf.ReadInt();
        name = buf.ReadUTFString();
        limitType = buf.ReadInt();
        quality = buf.ReadInt();
        // time is the only long in the record, read with ReadLong; reading it with ReadInt would
        // shift every later field.
        time = buf.ReadLong();
        COST_item = buf.ReadUTFString();
        push = buf.ReadInt();
        desc = buf.ReadUTFString();
        icon = buf.ReadUTFString();
        colorname = buf.ReadUTFString();
        OutLineColor = buf.ReadUTFString();
        {
           // Short count of attribute entries, each an int key plus a long and an int for the
           // BigInt; zero or less leaves the map null.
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
        packageName = buf.ReadUTFString();

        
        return id;
    }
}
}
