/*
 * Holds one task definition: an ID, a localized description, an icon name, a condition type and
 * string parameters. Desc is read from a nested object, with "key" stored as Desc_l10n_key and
 * "text" as the starting Desc. TranslateText later replaces Desc using that key. Any field of the
 * wrong JSON type throws SerializationException. The value constructor does not take a key, so
 * Desc_l10n_key stays null for rows built that way.
 */
using SimpleJSON;
using Bright.Serialization;
using System.Collections.Generic;

namespace cfg
{
/// <summary>
/// 采集
/// </summary>
public sealed partial class Task : Bright.Config.BeanBase 
{
    public Task(JSONNode _json) 
    {
        { if(!_json["TaskID"].IsNumber) { throw new SerializationException(); }  TaskID = (int)_json["TaskID"]; }
        { if(!_json["Desc"]["key"].IsString) { throw new SerializationException(); } if(!_json["Desc"]["text"].IsString) { throw new SerializationException(); } Desc_l10n_key = (string)_json["Desc"]["key"]; Desc = (string)_json["Desc"]["text"]; }
        { if(!_json["Icon"].IsString) { throw new SerializationException(); }  Icon = (string)_json["Icon"]; }
        { if(!_json["Type"].IsNumber) { throw new SerializationException(); }  Type = (ConditionType)_json["Type"].AsInt; }
        { var _json1 = _json["Param"];if(!_json1.IsArray) { throw new SerializationException(); } Param = new System.Collections.Generic.List<string>(_json1.Count); foreach(JSONNode __e1 in _json1.Children) { string __v1; if(!__e1.IsString) { throw new SerializationException(); } __v1 = (string)__e1;  Param.Add(__v1);} }
        json = _json;
    }

    public Task(int TaskID, string Desc, string Icon, ConditionType Type, System.Collections.Generic.List<string> Param ) 
    {
        this.TaskID = TaskID;
        this.Desc = Desc;
        this.Icon = Icon;
        this.Type = Type;
        this.Param = Param;
    }

    public static Task DeserializeTask(JSONNode _json)
    {
        return new Task(_json);
    }

    public int TaskID { get; private set; }
    public string Desc { get; private set; }
    /// <summary>
    /// Has a getter only, so it can be set solely in a constructor; only the JSON constructor sets
    /// it.
    /// </summary>
    public string Desc_l10n_key { get; }
    public string Icon { get; private set; }
    public ConditionType Type { get; private set; }
    public System.Collections.Generic.List<string> Param { get; private set; }

    public SimpleJSON.JSONNode json;

    public const int __ID__ = 2599333;
    public override int GetTypeId() => __ID__;

    public void Resolve(Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        // The translator gets the key and the current text and returns the new Desc. Calling this
        // a second time passes the already translated text as the fallback.
        Desc = translator(Desc_l10n_key, Desc);
    }

    public override string ToString()
    {
        return "{ "
        + "TaskID:" + TaskID + ","
        + "Desc:" + Desc + ","
        + "Icon:" + Icon + ","
        + "Type:" + Type + ","
        + "Param:" + Bright.Common.StringUtil.CollectionToString(Param) + ","
        + "}";
    }
}

}
