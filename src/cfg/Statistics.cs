/*
 * Parses one statistics entry: integer Id and Sort, an Icon string, a ConditionType enum value and
 * a localized text. Each field is type-checked before it is read, and the constructor throws
 * SerializationException on the first mismatch. TranslateText swaps Text through its key.
 */
namespace cfg
{
public sealed class Statistics : Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;
    public const int __ID__ = 1898876227;

	public Statistics(SimpleJSON.JSONNode _json) 
    {
		if(!_json["Id"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Id = (int)_json["Id"]; 
		if(!_json["Sort"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Sort = (int)_json["Sort"]; 
		if(!_json["Icon"].IsString) { throw new Bright.Serialization.SerializationException(); }  Icon = (string)_json["Icon"]; 
		// The JSON key is "Condition_Type", and its integer is cast straight to the enum. A number
		// with no matching member therefore still loads as that raw value. The localized text that
		// follows sits under the lowercase key "text", with nested "key" and "text" strings.
		if(!_json["Condition_Type"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ConditionType = (ConditionType)_json["Condition_Type"].AsInt; 
        {if(!_json["text"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); }  Text_l10n_key = (string)_json["text"]["key"];}
        {if(!_json["text"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); }  Text = (string)_json["text"]["text"];}
    
        json = _json;
    }

    /// <summary>
    /// Text_l10n_key is not set on this path and stays null.
    /// </summary>
    public Statistics(int Id, int Sort, string Icon, ConditionType Condition_Type, string text ) 
    {
        this.Id = Id;
        this.Sort = Sort;
        this.Icon = Icon;
        this.ConditionType = Condition_Type;
        this.Text = text;
    }

    public static Statistics DeserializeStatistics(SimpleJSON.JSONNode _json)
    {
        return new Statistics(_json);
    }

    public int Id { get; private set; }
    public int Sort { get; private set; }
    public string Icon { get; private set; }
    public ConditionType ConditionType { get; private set; }
    public string Text { get; private set; }
    public string Text_l10n_key {get;}
    
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    /// <summary>
    /// Text is replaced by translator(Text_l10n_key, Text).
    /// </summary>
    public  void TranslateText(System.Func<string, string, string> translator)
    {
        Text = translator(Text_l10n_key, Text);
    }

    /// <summary>
    /// The enum prints by member name, or as its number when no member matches.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "Id:" + Id + ","
        + "Sort:" + Sort + ","
        + "Icon:" + Icon + ","
        + "ConditionType:" + ConditionType + ","
        + "Text:" + Text + ","
        + "}";
    }
}
}
