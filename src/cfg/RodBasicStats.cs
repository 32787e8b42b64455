/*
 * Describes one basic rod stat: an ID, a DisplayOrder, a localized Title and Desc, an icon path,
 * and an integer Min and Max. The JSON constructor validates each field in source order and stops
 * at the first bad one with SerializationException, discarding the half-filled object.
 * TranslateText rewrites Title and Desc from their stored keys, and Resolve is empty.
 */
namespace cfg
{
public sealed class RodBasicStats :  Bright.Config.BeanBase 
{
    public RodBasicStats(SimpleJSON.JSONNode _json) 
    {
        if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); } ID = (int)_json["ID"];
        if(!_json["DisplayOrder"].IsNumber) { throw new Bright.Serialization.SerializationException(); } DisplayOrder = (int)_json["DisplayOrder"];
        // Title comes from a nested object. Its key goes to the get-only Title_l10n_key, and its
        // text becomes the Title shown until TranslateText runs.
        if(!_json["Title"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); } Title_l10n_key = (string)_json["Title"]["key"];
            if(!_json["Title"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); } Title = (string)_json["Title"]["text"];
        if(!_json["Desc"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); } Desc_l10n_key = (string)_json["Desc"]["key"];
            if(!_json["Desc"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); } Desc = (string)_json["Desc"]["text"];
        if(!_json["Icon"].IsString) { throw new Bright.Serialization.SerializationException(); } Icon = (string)_json["Icon"];
        // Min and Max are checked separately with IsNumber, so a value such as 3.7 passes and is
        // then converted by the int cast.
        if(!_json["Min"].IsNumber) { throw new Bright.Serialization.SerializationException(); } Min = (int)_json["Min"];
        if(!_json["Max"].IsNumber) { throw new Bright.Serialization.SerializationException(); } Max = (int)_json["Max"];
        json = _json;
    }

    public RodBasicStats(int ID, int DisplayOrder, string Title, string Desc, string Icon, int Min, int Max ) 
    {
        this.ID = ID;
        this.DisplayOrder = DisplayOrder;
        this.Title = Title;
        this.Desc = Desc;
        this.Icon = Icon;
        this.Min = Min;
        this.Max = Max;
    }

    public static RodBasicStats DeserializeRodBasicStats(SimpleJSON.JSONNode _json)
    {
        return new RodBasicStats(_json);
    }

    public int ID { get; private set; }
    public int DisplayOrder { get; private set; }
    public string Title { get; private set; }
    public string Title_l10n_key { get; }
    public string Desc { get; private set; }
    public string Desc_l10n_key { get; }
    public string Icon { get; private set; }
    public int Min { get; private set; }
    public int Max { get; private set; }

    public SimpleJSON.JSONNode json;
    public const int __ID__ = 410969624;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }
    public void TranslateText(System.Func<string, string, string> translator)
    {
        // Each call feeds the current text back to the translator, so repeated calls build on the
        // previous result rather than on the text read from JSON.
        Title = translator(Title_l10n_key, Title);
        Desc = translator(Desc_l10n_key, Desc);
    }

    public override string ToString()
    {
        // For ID 1 and DisplayOrder 2, the string starts "{ ID:1,DisplayOrder:2,".
        return "{ "
        + "ID:" + ID + ","
        + "DisplayOrder:" + DisplayOrder + ","
        + "Title:" + Title + ","
        + "Desc:" + Desc + ","
        + "Icon:" + Icon + ","
        + "Min:" + Min + ","
        + "Max:" + Max + ","
        + "}";
    }
}
}
