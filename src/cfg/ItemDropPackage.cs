/*
 * Reads one ItemDropPackage row: an ID, an icon string, a localized Desc made of a key and a text,
 * and four lists. DropList and ItemDisplay hold integers, CountDisplay holds strings and
 * ProbDisplay holds floats. Each list must be a JSON array whose elements all have that type, or
 * the constructor throws SerializationException. Only Desc is changed by TranslateText.
 */
namespace cfg
{
/// <summary>
/// One ItemDropPackage row (掉落展示包), read from its JSON object; every field must be present with its type.
/// </summary>
public sealed class ItemDropPackage :  Bright.Config.BeanBase 
{
    public ItemDropPackage(SimpleJSON.JSONNode _json)
    {
        if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        if(!_json["Icon"].IsString) { throw new Bright.Serialization.SerializationException(); }  Icon = _json["Icon"];
        // Desc keeps its localization key beside the text so that TranslateText can put in the
        // translated text later. Both parts must be strings.
        if(!_json["Desc"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); }  Desc_l10n_key = _json["Desc"]["key"]; if(!_json["Desc"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); }  Desc = _json["Desc"]["text"];
        { var __json0 = _json["DropList"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } DropList = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0; if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v0 = (int)__e0; DropList.Add(__v0); } }
        { var __json0 = _json["ItemDisplay"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } ItemDisplay = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0; if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v0 = (int)__e0; ItemDisplay.Add(__v0); } }
        { var __json0 = _json["CountDisplay"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } CountDisplay = new System.Collections.Generic.List<string>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { string __v0; if(!__e0.IsString) { throw new Bright.Serialization.SerializationException(); } __v0 = __e0; CountDisplay.Add(__v0); } }
        { var __json0 = _json["ProbDisplay"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } ProbDisplay = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v0 = (float)__e0; ProbDisplay.Add(__v0); } }
    }

    public static ItemDropPackage DeserializeItemDropPackage(SimpleJSON.JSONNode _json)
    {
        return new ItemDropPackage(_json);
    }

    public int ID { get; private set; }
    public string Icon { get; private set; }
    public string Desc_l10n_key { get; private set; }
    public string Desc { get; private set; }
    /// <summary>
    /// Each list is built in its array's order with a capacity equal to the array's length. An
    /// empty array gives an empty list.
    /// </summary>
    public System.Collections.Generic.List<int> DropList { get; private set; }
    /// <summary>
    /// ItemDisplay, CountDisplay and ProbDisplay are read one after another, each on its own, so
    /// each length is whatever its JSON array holds.
    /// </summary>
    public System.Collections.Generic.List<int> ItemDisplay { get; private set; }
    public System.Collections.Generic.List<string> CountDisplay { get; private set; }
    /// <summary>
    /// Each JSON number in ProbDisplay is cast to float, so a value such as 0.25 is stored as
    /// 0.25f.
    /// </summary>
    public System.Collections.Generic.List<float> ProbDisplay { get; private set; }

    public const int __ID__ = 1556149559;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        // The translator is called with the key first and the current text second, and its result
        // becomes Desc.
        Desc = translator(Desc_l10n_key, Desc);
    }

    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "Icon:" + Icon + ","
        + "Desc:" + Desc + ","
        + "DropList:" + Bright.Common.StringUtil.CollectionToString(DropList) + ","
        + "ItemDisplay:" + Bright.Common.StringUtil.CollectionToString(ItemDisplay) + ","
        + "CountDisplay:" + Bright.Common.StringUtil.CollectionToString(CountDisplay) + ","
        + "ProbDisplay:" + Bright.Common.StringUtil.CollectionToString(ProbDisplay) + ","
        + "}";
    }
}

}
