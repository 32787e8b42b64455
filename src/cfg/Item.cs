/*
 * Reads one item row whose Name and Desc are localized; each is a JSON object holding a string key
 * and a string text. The key and the default text are stored side by side. TranslateText can then
 * replace the text with the translator's answer while the key stays fixed. Every other field is a
 * plain number or string checked for type, and any mismatch throws SerializationException.
 */
namespace cfg
{
/// <summary>
/// One Item row (物品), read from its JSON object; every field must be present with its type.
/// </summary>
public sealed class Item :  Bright.Config.BeanBase 
{
    public Item(SimpleJSON.JSONNode _json)
    {
        if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        if(!_json["Type"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Type = (int)_json["Type"];
        if(!_json["SubType"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  SubType = (int)_json["SubType"];
        if(!_json["RedirectID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  RedirectID = (int)_json["RedirectID"];
        // The key and text of Name are checked one after the other and must both be strings. The
        // key is stored in Name_l10n_key and the text in Name.
        if(!_json["Name"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); }  Name_l10n_key = _json["Name"]["key"]; if(!_json["Name"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); }  Name = _json["Name"]["text"];
        if(!_json["Desc"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); }  Desc_l10n_key = _json["Desc"]["key"]; if(!_json["Desc"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); }  Desc = _json["Desc"]["text"];
        if(!_json["Icon"].IsString) { throw new Bright.Serialization.SerializationException(); }  Icon = _json["Icon"];
        if(!_json["Quality"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Quality = (int)_json["Quality"];
        if(!_json["Fx"].IsString) { throw new Bright.Serialization.SerializationException(); }  Fx = _json["Fx"];
    }

    public static Item DeserializeItem(SimpleJSON.JSONNode _json)
    {
        return new Item(_json);
    }

    public int ID { get; private set; }
    public int Type { get; private set; }
    public int SubType { get; private set; }
    public int RedirectID { get; private set; }
    public string Name_l10n_key { get; private set; }
    public string Name { get; private set; }
    public string Desc_l10n_key { get; private set; }
    public string Desc { get; private set; }
    public string Icon { get; private set; }
    public int Quality { get; private set; }
    public string Fx { get; private set; }

    public const int __ID__ = 1965001533;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    /// <summary>
    /// The translator receives the key and the current text, and its return value replaces the
    /// text. For example, translator("k1", "Old") returning "New" makes Name "New". A second call
    /// would then pass "New" as the fallback, not the file's text.
    /// </summary>
    public void TranslateText(System.Func<string, string, string> translator)
    {
        Name = translator(Name_l10n_key, Name);
        Desc = translator(Desc_l10n_key, Desc);
    }

    /// <summary>
    /// The output shows the current, possibly translated, Name and Desc, but not their keys.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "Type:" + Type + ","
        + "SubType:" + SubType + ","
        + "RedirectID:" + RedirectID + ","
        + "Name:" + Name + ","
        + "Desc:" + Desc + ","
        + "Icon:" + Icon + ","
        + "Quality:" + Quality + ","
        + "Fx:" + Fx + ","
        + "}";
    }
}

}
