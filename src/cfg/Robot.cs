/*
 * Describes one robot entry read from JSON: scalar numbers, an avatar path, a localized name and a
 * list of float progress values. The JSON constructor reads Name as a nested object holding a key
 * and a text, and keeps both. TranslateText later replaces the text with whatever the supplied
 * translator returns for that key. The get-only key can be assigned only in a constructor, and
 * only the JSON constructor assigns it.
 */
namespace cfg
{
public sealed class Robot :  Bright.Config.BeanBase 
{
    public Robot(SimpleJSON.JSONNode _json) 
    {
        if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); } ID = (int)_json["ID"];
        // Both Name.key and Name.text must be JSON strings; if either is missing or of another
        // type, SerializationException is thrown.
        if(!_json["Name"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); } Name_l10n_key = (string)_json["Name"]["key"];
            if(!_json["Name"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); } Name = (string)_json["Name"]["text"];
        if(!_json["Avatar"].IsString) { throw new Bright.Serialization.SerializationException(); } Avatar = (string)_json["Avatar"];
        if(!_json["ConstructionOffset"].IsNumber) { throw new Bright.Serialization.SerializationException(); } ConstructionOffset = (int)_json["ConstructionOffset"];
        if(!_json["HatchSlots"].IsNumber) { throw new Bright.Serialization.SerializationException(); } HatchSlots = (int)_json["HatchSlots"];
        if(!_json["HatchProb"].IsNumber) { throw new Bright.Serialization.SerializationException(); } HatchProb = (float)_json["HatchProb"];
         { var __json0 = _json["MatureProgress"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } MatureProgress = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v0 = (float)__e0;
 // MatureProgress must be a JSON array of numbers. The list is sized to the array count, an empty
 // array yields an empty list, and the first non-numeric element throws.
 MatureProgress.Add(__v0); }  }
        json = _json;
    }

    public Robot(int ID, string Name, string Avatar, int ConstructionOffset, int HatchSlots, float HatchProb, System.Collections.Generic.List<float> MatureProgress ) 
    {
        this.ID = ID;
        this.Name = Name;
        this.Avatar = Avatar;
        this.ConstructionOffset = ConstructionOffset;
        this.HatchSlots = HatchSlots;
        this.HatchProb = HatchProb;
        this.MatureProgress = MatureProgress;
    }

    public static Robot DeserializeRobot(SimpleJSON.JSONNode _json)
    {
        return new Robot(_json);
    }

    public int ID { get; private set; }
    public string Name { get; private set; }
    public string Name_l10n_key { get; }
    public string Avatar { get; private set; }
    public int ConstructionOffset { get; private set; }
    public int HatchSlots { get; private set; }
    public float HatchProb { get; private set; }
    public System.Collections.Generic.List<float> MatureProgress { get; private set; }

    public SimpleJSON.JSONNode json;
    public const int __ID__ = 79133258;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }
    public void TranslateText(System.Func<string, string, string> translator)
    {
        // The translator receives the key first and the current Name second. A repeated call
        // therefore passes the already-translated text as the second argument.
        Name = translator(Name_l10n_key, Name);
    }

    public override string ToString()
    {
        // MatureProgress is rendered through Bright's CollectionToString; every other field is
        // plain concatenation.
        return "{ "
        + "ID:" + ID + ","
        + "Name:" + Name + ","
        + "Avatar:" + Avatar + ","
        + "ConstructionOffset:" + ConstructionOffset + ","
        + "HatchSlots:" + HatchSlots + ","
        + "HatchProb:" + HatchProb + ","
        + "MatureProgress:" + Bright.Common.StringUtil.CollectionToString(MatureProgress) + ","
        + "}";
    }
}
}
