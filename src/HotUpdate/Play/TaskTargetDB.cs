/*
 * Holds one task target record read from a ByteBuf by Read: type, target id and count, an optional
 * extraArg array and three text fields, with id returned.
 */
namespace HotUpdate.Play
{
public class TaskTargetDB:IDB
{
  
    public int id { get; set; }
    public int type { get; set; }
    public int targetID { get; set; }
    public int targetCount { get; set; }
    public int[] extraArg { get; set; }
    public string keyWord { get; set; }
    public int carry { get; set; }
    public string dialogs { get; set; }
    public string param { get; set; }

    public  int Read(ByteBuf buf) 
    {
        
        id = buf.ReadInt();
        type = buf.ReadInt();
        targetID = buf.ReadInt();
        targetCount = buf.ReadInt();
        {
           // Count of extraArg ints; zero or less means no array is made and extraArg stays null.
           int length_1 = buf.ReadShort();
            if (length_1 > 0)
            {
                extraArg = new int[length_1];
                for(int j = 0; j < length_1; j++)
                {
                    extraArg[j] = buf.ReadInt();
                }
            }
         }
        keyWord = buf.ReadUTFString();
        carry = buf.ReadInt();
        dialogs = buf.ReadUTFString();
        param = buf.ReadUTFString();

        return id;
    }
}
}
