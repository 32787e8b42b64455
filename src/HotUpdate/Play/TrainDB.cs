/*
 * Holds one record read from a ByteBuf by Read: condition, attribute and cost parameters as raw
 * text, an attribute type, a max level and an icon, with id returned.
 */
namespace HotUpdate.Play
{
public class TrainDB:IDB
{
  
    public int id { get; set; }
    public string condition { get; set; }
    public int attrType { get; set; }
    public string attrParam { get; set; }
    public string costParam { get; set; }
    public int maxLevel { get; set; }
    public string icon { get; set; }

    public  int Read(ByteBuf buf) 
    {
        
        id = buf.ReadInt();
        condition = buf.ReadUTFString();
        attrType = buf.ReadInt();
        attrParam = buf.ReadUTFString();
        costParam = buf.ReadUTFString();
        maxLevel = buf.ReadInt();
        icon = buf.ReadUTFString();

        return id;
    }
}
}
