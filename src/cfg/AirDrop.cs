/*
 * Builds one read-only air drop record from a SimpleJSON node, checking the JSON type of every
 * field before converting it and throwing Bright's SerializationException at the first mismatch.
 * The JSON constructor is reached directly or through DeserializeAirDrop. It fills the scalar
 * fields, a localized name stored as a key plus default text, and three number lists, then keeps
 * the source node. TranslateText is the one later step that changes state, replacing Name with
 * text chosen through its localization key.
 */
namespace cfg
{
public sealed class AirDrop :  Bright.Config.BeanBase 
{
    public AirDrop(SimpleJSON.JSONNode _json)
    {
        // Fields are checked in the order written, so the first failing check throws before any
        // later field is read, and no half-built object is returned.
        if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        // Name must be an object whose "key" and "text" are both strings; the key is kept
        // separately so TranslateText can pass it to the translator later.
        if(!_json["Name"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); }  Name_l10n_key = (string)_json["Name"]["key"];
        if(!_json["Name"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); }  Name = (string)_json["Name"]["text"];
        if(!_json["Icon"].IsString) { throw new Bright.Serialization.SerializationException(); }  Icon = (string)_json["Icon"];
        if(!_json["Prefab"].IsString) { throw new Bright.Serialization.SerializationException(); }  Prefab = (string)_json["Prefab"];
        if(!_json["Prob"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Prob = (float)_json["Prob"];
        if(!_json["ShieldDropID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ShieldDropID = (int)_json["ShieldDropID"];
        { var _json1 = _json["DropWeight"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } DropWeight = new System.Collections.Generic.List<float>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { float __v; if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (float)__e;  DropWeight.Add(__v); }   }
        { var _json1 = _json["DropID"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } DropID = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v; if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (int)__e;  DropID.Add(__v); }   }
        { var _json1 = _json["FbxID"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } FbxID = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v; if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (int)__e;  FbxID.Add(__v); }   }
        // Each array above becomes a new list sized to the array's count and filled in array
        // order. An empty array gives an empty list, and one non-number element throws. Nothing
        // here checks that DropWeight and DropID have the same length.
        json = _json;
    }

    /// <summary>
    /// The given lists are stored by reference without checks. Name_l10n_key and json stay null,
    /// because only the JSON constructor sets them.
    /// </summary>
    public AirDrop(int ID, string Name, string Icon, string Prefab, float Prob, int ShieldDropID, System.Collections.Generic.List<float> DropWeight, System.Collections.Generic.List<int> DropID, System.Collections.Generic.List<int> FbxID ) 
    {
        this.ID = ID;
        this.Name = Name;
        this.Icon = Icon;
        this.Prefab = Prefab;
        this.Prob = Prob;
        this.ShieldDropID = ShieldDropID;
        this.DropWeight = DropWeight;
        this.DropID = DropID;
        this.FbxID = FbxID;
    }

    public static AirDrop DeserializeAirDrop(SimpleJSON.JSONNode _json)
    {
        return new cfg.AirDrop(_json);
    }

    public int ID { get; private set; }
    public string Name { get; private set; }
    /// <summary>
    /// This property is get-only, so it can be assigned only in a constructor; it is the key handed
    /// to the translator.
    /// </summary>
    public string Name_l10n_key {get; }
    public string Icon { get; private set; }
    public string Prefab { get; private set; }
    public float Prob { get; private set; }
    public int ShieldDropID { get; private set; }
    public System.Collections.Generic.List<float> DropWeight { get; private set; }
    public System.Collections.Generic.List<int> DropID { get; private set; }
    public System.Collections.Generic.List<int> FbxID { get; private set; }
    /// <summary>
    /// This is a public mutable field, unlike the private-set properties.
    /// </summary>
    public SimpleJSON.JSONNode json;


    public const int __ID__ = 671678265;
    /// <summary>
    /// GetTypeId returns the fixed constant __ID__ for every instance.
    /// </summary>
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// The body is empty, so _tables is not read and no field changes.
    /// </summary>
    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    /// <summary>
    /// The translator receives the key first and the current Name second, and its result replaces
    /// Name. For example, a translator that returns its second argument for an unknown key leaves
    /// Name unchanged. A second call passes the already translated Name as the fallback.
    /// </summary>
    public void TranslateText(System.Func<string, string, string> translator)
    {
        Name = translator(Name_l10n_key, Name);
    }

    /// <summary>
    /// Every field, the last one included, is followed by a comma, and lists are rendered by
    /// CollectionToString. Floats are formatted with the current culture.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "Name:" + Name + ","
        + "Icon:" + Icon + ","
        + "Prefab:" + Prefab + ","
        + "Prob:" + Prob + ","
        + "ShieldDropID:" + ShieldDropID + ","
        + "DropWeight:" + Bright.Common.StringUtil.CollectionToString(DropWeight) + ","
        + "DropID:" + Bright.Common.StringUtil.CollectionToString(DropID) + ","
        + "FbxID:" + Bright.Common.StringUtil.CollectionToString(FbxID) + ","
        + "}";
    }
}
}
