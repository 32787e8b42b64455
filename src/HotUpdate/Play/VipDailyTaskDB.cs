/*
 * Holds one VIP daily task record read from a ByteBuf and exposes it through the VipTaskBaseDB
 * overrides, which forward to the fields Read fills.
 */
namespace HotUpdate.Play
{
public class VipDailyTaskDB:VipTaskBaseDB,IDB
{
    public override int TaskId => id;

    public override string Desc => desc;

    /// <summary>
    /// type is exposed as TaskType here, while VipMainTaskDB maps its type to Type instead; Type
    /// itself keeps the base default of 0.
    /// </summary>
    public override int TaskType => type;

    public override int TargetId => targetID;

    public override int TargetCount => targetCount;

    public override int[] ExtraArg => extraArg;

    public override string BasePRIZE_item => PRIZE_item;

    public override int BasePRIZE_vip_exp => PRIZE_vip_exp;


    public int id { get; set; }
    public int type { get; set; }
    public int targetID { get; set; }
    public int targetCount { get; set; }
    public int[] extraArg { get; set; }
    public string desc { get; set; }
    public string PRIZE_item { get; set; }
    public int PRIZE_vip_exp { get; set; }
    /// <summary>
    /// Declared without override, so it hides VipTaskBaseDB.Read; a call through a VipTaskBaseDB
    /// reference runs the base version, which reads nothing.
    /// </summary>
    public  int Read(ByteBuf buf) 
    {
        
        id = buf.ReadInt();
        type = buf.ReadInt();
        targetID = buf.ReadInt();
        targetCount = buf.ReadInt();
        {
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
        desc = buf.ReadUTFString();
        PRIZE_item = buf.ReadUTFString();
        PRIZE_vip_exp = buf.ReadInt();

        
        return id;
    }
}
}
