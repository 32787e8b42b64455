/*
 * Holds one record of an id and raw attrLevel text, both read from a ByteBuf by Read.
 */
namespace HotUpdate.Play
{
public class TrainStageDB:IDB
{
  
    public int id { get; set; }
    public string attrLevel { get; set; }

    public  int Read(ByteBuf buf) 
    {
        
        id = buf.ReadInt();
        attrLevel = buf.ReadUTFString();

        return id;
    }
}
}
