/*
 * Holds one record pairing an id with raw drop text, both read from a ByteBuf by Read.
 */
namespace HotUpdate.Play
{
public class TeamUpDropDB:IDB
{
  
    public int id { get; set; }
    public string dropItem { get; set; }

    public  int Read(ByteBuf buf) 
    {
        
        id = buf.ReadInt();
        dropItem = buf.ReadUTFString();

        return id;
    }
}
}
