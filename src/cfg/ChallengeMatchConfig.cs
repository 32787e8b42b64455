/*
 * Reads one match-settings row from a SimpleJSON node: four integers, a list of integers, one more
 * integer and a resource string, in that order. Each field's JSON type is checked before
 * conversion. The first mismatch throws a SerializationException with no message, so later fields
 * stay unread and the object is not returned. The value constructor takes the same seven values
 * and performs no checks.
 */
namespace cfg
{
public sealed class ChallengeMatchConfig :  Bright.Config.BeanBase 
{
    public ChallengeMatchConfig(SimpleJSON.JSONNode _json)  
    {
        // A number with a fraction still passes IsNumber and is converted by SimpleJSON's int
        // conversion, so the check guards the JSON type, not the range or integrality.
        if(!_json["ID"].IsNumber) { throw new  Bright.Serialization.SerializationException();  }  ID = (int)_json["ID"];
        if(!_json["EventTime"].IsNumber) { throw new  Bright.Serialization.SerializationException();  }  EventTime = (int)_json["EventTime"];
        if(!_json["DailyTimes"].IsNumber) { throw new  Bright.Serialization.SerializationException();  }  DailyTimes = (int)_json["DailyTimes"];
        if(!_json["InitTier"].IsNumber) { throw new  Bright.Serialization.SerializationException();  }  InitTier = (int)_json["InitTier"];
        { if(!_json["RandomSequenceConfig1"].IsArray) { throw new  Bright.Serialization.SerializationException(); } var __json0 = _json["RandomSequenceConfig1"].AsArray; RandomSequenceConfig1 = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0) { int __v0;  if(!__e0.IsNumber) { throw new  Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; RandomSequenceConfig1.Add(__v0); }   }
        // RandomSequenceConfig1, parsed just above, must be an array whose every element is a
        // number; its size is not compared with this value.
        if(!_json["RandomSequenceConfig2"].IsNumber) { throw new  Bright.Serialization.SerializationException();  }  RandomSequenceConfig2 = (int)_json["RandomSequenceConfig2"];
        if(!_json["ScenePanel"].IsString) { throw new  Bright.Serialization.SerializationException();  }  ScenePanel = (string)_json["ScenePanel"];
        // Assigned only after all seven fields succeed, so a stored node always matches the values
        // read from it.
        json = _json;
    }

    public ChallengeMatchConfig(int ID, int EventTime, int DailyTimes, int InitTier, System.Collections.Generic.List<int> RandomSequenceConfig1, int RandomSequenceConfig2, string ScenePanel ) 
    {
        this.ID = ID;
        this.EventTime = EventTime;
        this.DailyTimes = DailyTimes;
        this.InitTier = InitTier;
        // Stores the caller's list, so changing it afterwards changes RandomSequenceConfig1 here.
        this.RandomSequenceConfig1 = RandomSequenceConfig1;
        this.RandomSequenceConfig2 = RandomSequenceConfig2;
        this.ScenePanel = ScenePanel;
    }

    public static ChallengeMatchConfig DeserializeChallengeMatchConfig(SimpleJSON.JSONNode _json)
    {
        return new cfg.ChallengeMatchConfig(_json);
    }

    /// <summary>
    /// 标签
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 每小局时间
    /// </summary>
    public int EventTime { get; private set; }
    /// <summary>
    /// 每天匹配次数
    /// </summary>
    public int DailyTimes { get; private set; }
    /// <summary>
    /// 初始段位
    /// </summary>
    public int InitTier { get; private set; }
    /// <summary>
    /// 随机分数种子配置
    /// </summary>
    public System.Collections.Generic.List<int> RandomSequenceConfig1 { get; private set; }
    /// <summary>
    /// 触发种子配置上限
    /// </summary>
    public int RandomSequenceConfig2 { get; private set; }
    /// <summary>
    /// 界面资源
    /// </summary>
    public string ScenePanel { get; private set; }
    public SimpleJSON.JSONNode json; 
    public const int __ID__ = 60355876;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Lists go through Bright's CollectionToString, and every field, the last too, is followed by
    /// a comma before the closing brace.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "EventTime:" + EventTime + ","
        + "DailyTimes:" + DailyTimes + ","
        + "InitTier:" + InitTier + ","
        + "RandomSequenceConfig1:" + Bright.Common.StringUtil.CollectionToString(RandomSequenceConfig1) + ","
        + "RandomSequenceConfig2:" + RandomSequenceConfig2 + ","
        + "ScenePanel:" + ScenePanel + ","
        + "}";
    }
}
}
