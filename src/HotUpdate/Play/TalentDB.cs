namespace HotUpdate.Play
{
/// <summary>
/// 属性表
/// </summary>
public class TalentDB:IDB
{
  
    public int id { get; set; }
    /// <summary>
    /// 天赋类型
    /// </summary>
    public int type { get; set; }
    /// <summary>
    /// 等级
    /// </summary>
    public int level { get; set; }
    /// <summary>
    /// 消耗天赋点
    /// </summary>
    public int cost { get; set; }
    /// <summary>
    /// 升级条件
    /// </summary>
    public string condition { get; set; }
    /// <summary>
    /// 被动效果ID
    /// </summary>
    public int passiveEffectId { get; set; }
    /// <summary>
    /// 描述
    /// </summary>
    public int describe { get; set; }
    /// <summary>
    /// 描述参数
    /// </summary>
    public string describeParam { get; set; }

    /// <summary>
    /// Reads the talent row in stream order; id, type, level and cost are ints, condition and
    /// describeParam are strings.
    /// </summary>
    public  int Read(ByteBuf buf) 
    {
        
        id = buf.ReadInt();
        type = buf.ReadInt();
        level = buf.ReadInt();
        cost = buf.ReadInt();
        condition = buf.ReadUTFString();
        passiveEffectId = buf.ReadInt();
        describe = buf.ReadInt();
        describeParam = buf.ReadUTFString();

        // The id is the row key, so each talent level needs its own id.
        return id;
    }
}
}
