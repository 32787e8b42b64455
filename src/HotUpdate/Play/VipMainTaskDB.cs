/*
 * Holds one VIP main task record read from a ByteBuf and exposes it through the VipTaskBaseDB
 * overrides. Unlike VipDailyTaskDB, TaskId forwards taskId rather than the row id, and type
 * surfaces as Type, with TaskType left to the base.
 */
using System;

namespace HotUpdate.Play
{
public class VipMainTaskDB:VipTaskBaseDB,IDB
{
    public override int TaskId => taskId;

    public override string Desc => desc;

    public override int Type => type;

    public override int TargetId => targetID;

    public override int TargetCount => targetCount;

    public override int[] ExtraArg => extraArg;

    public override string BasePRIZE_item => PRIZE_item;

    public override int BasePRIZE_vip_exp => PRIZE_vip_exp;


    public int id { get; set; }
    public int group { get; set; }
    public int taskId { get; set; }
    public int type { get; set; }
    public int targetID { get; set; }
    public int targetCount { get; set; }
    public int[] extraArg { get; set; }
    public string desc { get; set; }
    public string PRIZE_item { get; set; }
    public int PRIZE_vip_exp { get; set; }
    /// <summary>
    /// Returns the row id, which need not equal TaskId; like the daily variant, it hides the base
    /// Read rather than overriding it.
    /// </summary>
    public  int Read(ByteBuf buf) 
    {
        
        id = buf.ReadInt();
        group = buf.ReadInt();
        taskId = buf.ReadInt();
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
