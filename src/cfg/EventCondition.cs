/*
 * Describes one event unlock condition: a ConditionType, a list of string parameters and a
 * localized tip. In JSON the tip is an object with a key and a text. The constructor keeps both,
 * and TranslateText later swaps the text for whatever the translator returns.
 */
namespace cfg
{
/// <summary>
/// event解锁条件
/// </summary>
public sealed class EventCondition :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Condition is read with AsInt and cast to the enum. C# accepts any integer in that cast, so a
    /// value that no ConditionType member names still passes. TipforUnlocked must be an object
    /// whose key and text are both JSON strings, and every Param element must be a string.
    /// </summary>
    public EventCondition(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["Condition"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Condition = (ConditionType)_json["Condition"].AsInt; }
        { if(!_json["Param"].IsArray) { throw new Bright.Serialization.SerializationException(); }  Param = new System.Collections.Generic.List<string>(_json["Param"].Count); foreach(SimpleJSON.JSONNode __e in _json["Param"].Children) { string __v;  if(!__e.IsString) { throw new Bright.Serialization.SerializationException(); }  __v = (string)__e;  Param.Add(__v); }   }
        { if(!_json["TipforUnlocked"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); }  TipforUnlocked_l10n_key = (string)_json["TipforUnlocked"]["key"]; }
        { if(!_json["TipforUnlocked"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); }  TipforUnlocked = (string)_json["TipforUnlocked"]["text"]; }
        this.json = _json;
    }

    /// <summary>
    /// Takes no localization key, so TipforUnlocked_l10n_key stays null, and json stays null too,
    /// for conditions built here.
    /// </summary>
    public EventCondition(ConditionType Condition, System.Collections.Generic.List<string> Param, string TipforUnlocked )
    {
        this.Condition = Condition;
        this.Param = Param;
        this.TipforUnlocked = TipforUnlocked;
    }

    public static EventCondition DeserializeEventCondition(SimpleJSON.JSONNode _json)
    {
        return new cfg.EventCondition(_json);
    }

    public SimpleJSON.JSONNode json;

    public cfg.ConditionType Condition { get; private set; }
    /// <summary>
    /// 条件参数
    /// </summary>
    public System.Collections.Generic.List<string> Param { get; private set; }
    /// <summary>
    /// ID读表
    /// </summary>
    public string TipforUnlocked { get; private set; }
    /// <summary>
    /// Get-only, so it can be assigned only in a constructor, and the JSON constructor is the only
    /// one that assigns it.
    /// </summary>
    public string TipforUnlocked_l10n_key { get;}
    public const int __ID__ = -907398207;

    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        // Passes the key and the current text and stores the result. The key never changes, so a
        // second call hands over the already translated text as the second argument.
        TipforUnlocked = translator(TipforUnlocked_l10n_key, TipforUnlocked);
    }

    public override string ToString()
    {
        // Condition prints its enum name, or the bare number if no member matches.
        return "{ "
        + "Condition:" + Condition + ","
        + "Param:" + Bright.Common.StringUtil.CollectionToString(Param) + ","
        + "TipforUnlocked:" + TipforUnlocked + ","
        + "}";
    }
}
}
