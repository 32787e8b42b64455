/*
 * Holds one task record read from a ByteBuf by Read: the link to nextTaskID, target fields, an
 * optional extraArg array, a description, prizes and guide data, with id returned.
 */
namespace HotUpdate.Play
{
/// <summary>
/// 任务表
/// </summary>
public class TaskDB:IDB
{
  
    public int id { get; set; }
    public int nextTaskID { get; set; }
    public int index { get; set; }
    public int type { get; set; }
    public int targetID { get; set; }
    public int targetCount { get; set; }
    public int[] extraArg { get; set; }
    public string des { get; set; }
    public string PRIZE_item { get; set; }
    public int PRIZE_silver { get; set; }
    public int PRIZE_gold_bound { get; set; }
    public int PRIZE_exp { get; set; }
    public int guideId { get; set; }
    public string guideTips { get; set; }

    public  int Read(ByteBuf buf) 
    {
        
        id = buf.ReadInt();
        nextTaskID = buf.ReadInt();
        index = buf.ReadInt();
        type = buf.ReadInt();
        targetID = buf.ReadInt();
        targetCount = buf.ReadInt();
        {
           // Short count for extraArg; zero or less leaves extraArg null, so callers must check
           // for null before indexing.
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
        des = buf.ReadUTFString();
        // PRIZE_item stays raw text, while silver, bound gold and exp arrive as plain ints.
        PRIZE_item = buf.ReadUTFString();
        PRIZE_silver = buf.ReadInt();
        PRIZE_gold_bound = buf.ReadInt();
        PRIZE_exp = buf.ReadInt();
        guideId = buf.ReadInt();
        guideTips = buf.ReadUTFString();

        return id;
    }
}
}
