/*
 * Describes one battle pass task. It holds an id, a localized description carried as a key plus
 * text, a condition type with string parameters, and a reward number. TranslateText is the only
 * method that changes the object after construction; it replaces Desc with the translator's
 * result.
 */
namespace cfg
{
public sealed class BattlePassTask :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Type is read as a JSON number and cast to ConditionType without a check that the value names
    /// a defined member, so any integer is accepted. Param must be an array of strings, and a
    /// numeric element in it throws.
    /// </summary>
    public BattlePassTask(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["TaskID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  TaskID = (int)_json["TaskID"]; }
        { if(!_json["Desc"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); } this.Desc_l10n_key = (string)_json["Desc"]["key"];}
        {if(!_json["Desc"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); }  Desc = (string)_json["Desc"]["text"]; }
        { if(!_json["Type"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Type = (ConditionType)_json["Type"].AsInt; }
        { var __json0 = _json["Param"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } Param = new System.Collections.Generic.List<string>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { string __v0;  if(!__e0.IsString) { throw new Bright.Serialization.SerializationException(); }  __v0 = (string)__e0; Param.Add(__v0); }   }
        { if(!_json["Reward"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Reward = (int)_json["Reward"]; }
        this.json = _json;
    }

    /// <summary>
    /// There is no key parameter, so Desc_l10n_key stays null for tasks built here.
    /// </summary>
    public BattlePassTask(int TaskID, string Desc, ConditionType Type, System.Collections.Generic.List<string> Param, int Reward ) 
    {
        this.TaskID = TaskID;
        this.Desc = Desc;
        this.Type = Type;
        this.Param = Param;
        this.Reward = Reward;
    }

    public static BattlePassTask DeserializeBattlePassTask(SimpleJSON.JSONNode _json)
    {
        return new BattlePassTask(_json);
    }

    public int TaskID { get; private set; }
    public string Desc { get; private set; }
    public string Desc_l10n_key { get; }
    /// <summary>
    /// 任务类型
    /// </summary>
    public ConditionType Type { get; private set; }
    public System.Collections.Generic.List<string> Param { get; private set; }
    public int Reward { get; private set; }
    public SimpleJSON.JSONNode json;

    public const int __ID__ = 1765991982;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
        // Passes the key first and the current text second, and the returned string becomes the
        // new Desc.
        Desc = translator(Desc_l10n_key, Desc);
    }

    public override string ToString()
    {
        // Type prints as its enum member name, or as the bare number if the value has no named
        // member.
        return "{ "
        + "TaskID:" + TaskID + ","
        + "Desc:" + Desc + ","
        + "Type:" + Type + ","
        + "Param:" + Bright.Common.StringUtil.CollectionToString(Param) + ","
        + "Reward:" + Reward + ","
        + "}";
    }
}

}
