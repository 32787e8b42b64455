/*
 * Base for VIP task records: virtual accessors that subclasses map to their own fields, and a Read
 * that consumes nothing from the buffer and just returns TaskId.
 */
using System;

namespace HotUpdate.Play
{
public class VipTaskBaseDB : IDB
{
    public virtual int TaskId { get; }
    public virtual int TaskType { get; set; }

    public virtual int Type { get; }

    public virtual string Desc { get; }

    public virtual int TargetId { get; }

    public virtual int TargetCount { get; set; }

    public  virtual  int[] ExtraArg { get; set; }

    public virtual string BasePRIZE_item { get; set; }

    public virtual int BasePRIZE_vip_exp { get; set; }

    public int AnimationOnAccept { get; set; }

    public virtual  int Read(ByteBuf buf) 
    {
        
        return TaskId;
    }
}
}
