/*
 * Reads one egg record from a SimpleJSON node: ID, a localized name, quality, a float weight,
 * prefab and icon paths, a float list of hatch times, a reward and four integer lists. Each value
 * is type-checked in field order, and the first mismatch throws SerializationException. The four
 * HatchFish lists are read independently; nothing in this class pairs them or checks that their
 * lengths match. TranslateText is the only method that changes a property after construction,
 * replacing Name through its localization key.
 */
namespace cfg
{
public sealed class AquariumEgg :  Bright.Config.BeanBase 
{
    public AquariumEgg(SimpleJSON.JSONNode _json)
    {
        if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        // Name is an object holding a "key" string and a default "text" string, and both must be
        // strings.
        if(!_json["Name"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); }  Name_l10n_key = (string)_json["Name"]["key"];
        if(!_json["Name"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); }  Name = (string)_json["Name"]["text"];
        if(!_json["Quality"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Quality = (int)_json["Quality"];
        // Weight is read as a float, so a value such as 0.25 keeps its fraction, while Quality
        // above is cast to int.
        if(!_json["Weight"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Weight = (float)_json["Weight"];
        if(!_json["Prefab"].IsString) { throw new Bright.Serialization.SerializationException(); }  Prefab = (string)_json["Prefab"];
        if(!_json["Icon"].IsString) { throw new Bright.Serialization.SerializationException(); }  Icon = (string)_json["Icon"];
        { var _json1 = _json["HatchTime"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } HatchTime = new System.Collections.Generic.List<float>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { float __v; if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (float)__e;  HatchTime.Add(__v); }   }
        // BreakReward is read between the HatchTime list and the HatchFishQuality list, so a bad
        // HatchTime element throws before BreakReward is checked.
        if(!_json["BreakReward"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  BreakReward = (int)_json["BreakReward"];
        { var _json1 = _json["HatchFishQuality"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } HatchFishQuality = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v; if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (int)__e;  HatchFishQuality.Add(__v); }   }
        { var _json1 = _json["HatchFishQualityProb"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } HatchFishQualityProb = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v; if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (int)__e;  HatchFishQualityProb.Add(__v); }   }
        { var _json1 = _json["HatchFishQuantity"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } HatchFishQuantity = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v; if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (int)__e;  HatchFishQuantity.Add(__v); }   }
        { var _json1 = _json["HatchFishQuantityProb"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } HatchFishQuantityProb = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v; if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (int)__e;  HatchFishQuantityProb.Add(__v); }   }
        // Each list above is a new List sized to its array and filled in array order. An empty
        // array gives an empty list, and a single non-number element stops construction.
        // HatchFishQualityProb and HatchFishQuantityProb hold ints, so they use the int cast
        // rather than float.
        json = _json;
    }

    /// <summary>
    /// Lists are stored by reference with no length or range checks. Name_l10n_key and json stay
    /// null, because only the JSON constructor sets them.
    /// </summary>
    public AquariumEgg(int ID, string Name, int Quality, float Weight, string Prefab, string Icon, System.Collections.Generic.List<float> HatchTime, int BreakReward, System.Collections.Generic.List<int> HatchFishQuality, System.Collections.Generic.List<int> HatchFishQualityProb, System.Collections.Generic.List<int> HatchFishQuantity, System.Collections.Generic.List<int> HatchFishQuantityProb ) 
    {
        this.ID = ID;
        this.Name = Name;
        this.Quality = Quality;
        this.Weight = Weight;
        this.Prefab = Prefab;
        this.Icon = Icon;
        this.HatchTime = HatchTime;
        this.BreakReward = BreakReward;
        this.HatchFishQuality = HatchFishQuality;
        this.HatchFishQualityProb = HatchFishQualityProb;
        this.HatchFishQuantity = HatchFishQuantity;
        this.HatchFishQuantityProb = HatchFishQuantityProb;
    }

    public static AquariumEgg DeserializeAquariumEgg(SimpleJSON.JSONNode _json)
    {
        return new cfg.AquariumEgg(_json);
    }

    public int ID { get; private set; }
    public string Name { get; private set; }
    /// <summary>
    /// This property is get-only and set only by the JSON constructor; it is the key passed to the
    /// translator.
    /// </summary>
    public string Name_l10n_key {get; }
    public int Quality { get; private set; }
    public float Weight { get; private set; }
    public string Prefab { get; private set; }
    public string Icon { get; private set; }
    public System.Collections.Generic.List<float> HatchTime { get; private set; }
    public int BreakReward { get; private set; }
    public System.Collections.Generic.List<int> HatchFishQuality { get; private set; }
    public System.Collections.Generic.List<int> HatchFishQualityProb { get; private set; }
    public System.Collections.Generic.List<int> HatchFishQuantity { get; private set; }
    public System.Collections.Generic.List<int> HatchFishQuantityProb { get; private set; }
    public SimpleJSON.JSONNode json;


    public const int __ID__ = 174826522;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    /// <summary>
    /// The translator gets the key and the current Name and returns the text to keep. Calling it
    /// again passes the already translated Name as the fallback.
    /// </summary>
    public void TranslateText(System.Func<string, string, string> translator)
    {
        Name = translator(Name_l10n_key, Name);
    }

    /// <summary>
    /// Lists go through CollectionToString, and every field, the last included, is followed by a
    /// comma before the closing brace.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "Name:" + Name + ","
        + "Quality:" + Quality + ","
        + "Weight:" + Weight + ","
        + "Prefab:" + Prefab + ","
        + "Icon:" + Icon + ","
        + "HatchTime:" + Bright.Common.StringUtil.CollectionToString(HatchTime) + ","
        + "BreakReward:" + BreakReward + ","
        + "HatchFishQuality:" + Bright.Common.StringUtil.CollectionToString(HatchFishQuality) + ","
        + "HatchFishQualityProb:" + Bright.Common.StringUtil.CollectionToString(HatchFishQualityProb) + ","
        + "HatchFishQuantity:" + Bright.Common.StringUtil.CollectionToString(HatchFishQuantity) + ","
        + "HatchFishQuantityProb:" + Bright.Common.StringUtil.CollectionToString(HatchFishQuantityProb) + ","
        + "}";
    }
}
}
