namespace cfg
{
/// <summary>
/// vip等级
/// </summary>
public sealed class VipLevel :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Holds the source row only when the JSON constructor ran. The value constructor leaves it
    /// null.
    /// </summary>
    public SimpleJSON.JSONNode json;

    /// <summary>
    /// Throws SerializationException unless ID and LevelScore are JSON numbers and
    /// WeeklyTaskDropList an array of numbers. The (int) cast
    /// truncates fractions, so 12.7 becomes 12.
    /// </summary>
    public VipLevel(SimpleJSON.JSONNode _json)
    {
        if (!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        if (!_json["LevelScore"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  LevelScore = (int)_json["LevelScore"];
        { var __json0 = _json["WeeklyTaskDropList"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } WeeklyTaskDropList = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; WeeklyTaskDropList.Add(__v0); }   }
        this.json = _json;
    }

    public VipLevel(int ID, int LevelScore, System.Collections.Generic.List<int> WeeklyTaskDropList ) 
    {
        this.ID = ID;
        this.LevelScore = LevelScore;
        this.WeeklyTaskDropList = WeeklyTaskDropList;
    }

    public static VipLevel DeserializeVipLevel(SimpleJSON.JSONNode _json)
    {
        return new VipLevel(_json);
    }

    /// <summary>
    /// 等级ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 所需积分
    /// </summary>
    public int LevelScore { get; private set; }
    /// <summary>
    /// 任务奖励掉落：0-2 每日任务，3 起为每周进度
    /// </summary>
    public System.Collections.Generic.List<int> WeeklyTaskDropList { get; private set; }

    public const int __ID__ = 1536217479;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "LevelScore:" + LevelScore + ","
        + "WeeklyTaskDropList:" + Bright.Common.StringUtil.CollectionToString(WeeklyTaskDropList) + ","
        + "}";
    }
}
}
