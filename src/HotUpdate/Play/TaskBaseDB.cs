using System;

namespace HotUpdate.Play
{
/// <summary>
/// Base for task rows. Its own Read consumes nothing and returns Id, so subclasses must override
/// Read to parse their fields.
/// </summary>
public class TaskBaseDB:IDB
{
    /// <summary>
    /// 编号
    /// </summary>
    public virtual int Id { get; }
    /// <summary>
    /// 描述
    /// </summary>
    public virtual string Desc { get; }

    /// <summary>
    /// 目标数组
    /// </summary>
    public virtual string[] Targets { get; }


    public virtual string Position { get; set; }
    /// <summary>
    /// 提交任务的方式，默认填0，表示在提交任务的地点交任务
    /// </summary>
    public virtual int SubmitType { get; set; }
    /// <summary>
    /// 背景音乐
    /// </summary>
    public virtual string Music { get; set; }
    /// <summary>
    /// 接任务的时候播的角色动作
    /// </summary>
    public int AnimationOnAccept { get; set; }
    /// <summary>
    /// 完成任务的时候播的角色动作
    /// </summary>
    public int AnimationOnComplete { get; set; }
    /// <summary>
    /// 预加载动作，一般下一个任务的动作
    /// </summary>
    public int PreloadAnimation { get; set; }
    /// <summary>
    /// 接任务到接任务时区域上的物件
    /// </summary>
    public string MapAreaObjectOnAccept { get; set; }
    /// <summary>
    /// 完成任务到接任务时区域上的物件
    /// </summary>
    public string MapAreaObjectOnComplete { get; set; }
    /// <summary>
    /// 接任务时的相机默认0不改变
    /// </summary>
    public int CameraOnAccept { get; set; }

    /// <summary>
    /// 是否忽略引导，包括是否忽略等级引导
    /// </summary>
    public bool IngoreGuide { get; set; }

    /// <summary>
    /// The base read consumes no bytes; a subclass that skips overriding it leaves the stream
    /// unread.
    /// </summary>
    public virtual  int Read(ByteBuf buf) 
    {
        
        return Id;
    }

    public virtual int StartChat { get; }
    public virtual int EndChat { get; }
    public virtual string Name { get; }
    public virtual int Level { get; }
    public virtual int Type { get; }
}
}
