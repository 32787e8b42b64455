/*
 * Holds one rod accessory entry: numeric ID and Quality, two asset path strings, and a localized
 * Name and Desc. Each localized field is read as a key and text pair. The text goes to the
 * settable property, and the key goes to a get-only property that only the JSON constructor fills.
 * TranslateText then replaces both texts through the translator, each using its own key.
 */
namespace cfg
{
public sealed class RodAccessoriesData :  Bright.Config.BeanBase 
{
    public RodAccessoriesData(SimpleJSON.JSONNode _json) 
    {
        if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); } ID = (int)_json["ID"];
        if(!_json["Quality"].IsNumber) { throw new Bright.Serialization.SerializationException(); } Quality = (int)_json["Quality"];
        // Fbx and Icon must be JSON strings; a number in either throws SerializationException
        // rather than being converted.
        if(!_json["Fbx"].IsString) { throw new Bright.Serialization.SerializationException(); } Fbx = (string)_json["Fbx"];
        if(!_json["Icon"].IsString) { throw new Bright.Serialization.SerializationException(); } Icon = (string)_json["Icon"];
        if(!_json["Name"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); } Name_l10n_key = (string)_json["Name"]["key"];
            if(!_json["Name"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); } Name = (string)_json["Name"]["text"];
        if(!_json["Desc"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); } Desc_l10n_key = (string)_json["Desc"]["key"];
            if(!_json["Desc"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); } Desc = (string)_json["Desc"]["text"];
        // Reached only after all six fields pass their checks, at which point the node is kept in
        // json.
        json = _json;
    }

    public RodAccessoriesData(int ID, int Quality, string Fbx, string Icon, string Name, string Desc ) 
    {
        this.ID = ID;
        this.Quality = Quality;
        this.Fbx = Fbx;
        this.Icon = Icon;
        this.Name = Name;
        this.Desc = Desc;
    }

    public static RodAccessoriesData DeserializeRodAccessoriesData(SimpleJSON.JSONNode _json)
    {
        return new RodAccessoriesData(_json);
    }

    public int ID { get; private set; }
    public int Quality { get; private set; }
    public string Fbx { get; private set; }
    public string Icon { get; private set; }
    public string Name { get; private set; }
    public string Name_l10n_key { get; }
    public string Desc { get; private set; }
    public string Desc_l10n_key { get; }

    public SimpleJSON.JSONNode json;
    public const int __ID__ = 226624083;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }
    public void TranslateText(System.Func<string, string, string> translator)
    {
        // Name and Desc are translated independently. Each result overwrites the current text,
        // while the keys stay unchanged for later calls.
        Name = translator(Name_l10n_key, Name);
        Desc = translator(Desc_l10n_key, Desc);
    }

    public override string ToString()
    {
        // Keys are not printed, so after TranslateText the output shows only the translated text.
        return "{ "
        + "ID:" + ID + ","
        + "Quality:" + Quality + ","
        + "Fbx:" + Fbx + ","
        + "Icon:" + Icon + ","
        + "Name:" + Name + ","
        + "Desc:" + Desc + ","
        + "}";
    }
}
}
