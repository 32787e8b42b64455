/*
 * Describes how a mutant fish looks and what it rewards: three required strings for the material
 * and eye effects, six flat number lists, and one list of number lists. Everything is read from
 * JSON with a type check at every level. The JSON constructor fills the fields in declaration
 * order and throws SerializationException at the first mismatch, and DeserializeFishMutant only
 * wraps it. The second constructor takes already-built lists by reference. Resolve and
 * TranslateText are empty, so the strings are used exactly as stored and never pass through a
 * translator.
 */
namespace cfg
{
public sealed class FishMutant :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Each list is preallocated to its array's length and filled in array order. An empty array
    /// gives an empty list, and any non-numeric element throws. The code never checks the lists
    /// against each other, so MutantProb, FishingScale and the rest may have different lengths.
    /// </summary>
    public FishMutant(SimpleJSON.JSONNode _json) 
    {
        // Material must be a JSON string. A number there throws rather than being converted, while
        // an empty string is accepted.
        if(!_json["Material"].IsString) { throw new Bright.Serialization.SerializationException(); }  Material = (string)_json["Material"];
        if(!_json["FxLeftEye"].IsString) { throw new Bright.Serialization.SerializationException(); }  FxLeftEye = (string)_json["FxLeftEye"];
        if(!_json["FxRightEye"].IsString) { throw new Bright.Serialization.SerializationException(); }  FxRightEye = (string)_json["FxRightEye"];
        { if(!_json["MutantProb"].IsArray) { throw new Bright.Serialization.SerializationException(); } SimpleJSON.JSONArray __json0 = _json["MutantProb"].AsArray; MutantProb = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0;  MutantProb.Add(__v0); }   }
        { if(!_json["ExtraReward"].IsArray) { throw new Bright.Serialization.SerializationException(); } SimpleJSON.JSONArray __json0 = _json["ExtraReward"].AsArray; ExtraReward = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0; if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0;  ExtraReward.Add(__v0); }   }
        { if(!_json["FishingScale"].IsArray) { throw new Bright.Serialization.SerializationException(); } SimpleJSON.JSONArray __json0 = _json["FishingScale"].AsArray; FishingScale = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0;  FishingScale.Add(__v0); }   }
        { if(!_json["AquariumScale"].IsArray) { throw new Bright.Serialization.SerializationException(); } SimpleJSON.JSONArray __json0 = _json["AquariumScale"].AsArray; AquariumScale = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0;  AquariumScale.Add(__v0); }   }
        { if(!_json["FxFishingScale"].IsArray) { throw new Bright.Serialization.SerializationException(); } SimpleJSON.JSONArray __json0 = _json["FxFishingScale"].AsArray; FxFishingScale = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0;  FxFishingScale.Add(__v0); }   }
        { if(!_json["FxAquariumScale"].IsArray) { throw new Bright.Serialization.SerializationException(); } SimpleJSON.JSONArray __json0 = _json["FxAquariumScale"].AsArray; FxAquariumScale = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0; if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0;  FxAquariumScale.Add(__v0); }   }
        { if(!_json["FishingExtraParam"].IsArray) { throw new Bright.Serialization.SerializationException(); } SimpleJSON.JSONArray __json0 = _json["FishingExtraParam"].AsArray; FishingExtraParam = new System.Collections.Generic.List<System.Collections.Generic.List<float>>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { { if(!__e0.IsArray) { throw new Bright.Serialization.SerializationException(); } SimpleJSON.JSONArray __json1 = __e0.AsArray; System.Collections.Generic.List<float> __v1 = new System.Collections.Generic.List<float>(__json1.Count); foreach(SimpleJSON.JSONNode __e1 in __json1.Children) { float __v2; if(!__e1.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v2 = (float)__e1;  __v1.Add(__v2); } FishingExtraParam.Add(__v1); } }  }
        // Reached only after all ten fields have parsed. By then FishingExtraParam holds one inner
        // list per outer element: [[1,2],[3]] gives inner lists of 2 and 1 values, while [1,[2]]
        // would already have thrown at its first element.
        json = _json;
    }

    /// <summary>
    /// Keeps each list reference as given, so later changes to a caller's list show through this
    /// object. No validation runs, and json remains null.
    /// </summary>
    public FishMutant(string Material, string FxLeftEye, string FxRightEye, System.Collections.Generic.List<float> MutantProb, System.Collections.Generic.List<int> ExtraReward, System.Collections.Generic.List<float> FishingScale, System.Collections.Generic.List<float> AquariumScale, System.Collections.Generic.List<float> FxFishingScale, System.Collections.Generic.List<float> FxAquariumScale, System.Collections.Generic.List<System.Collections.Generic.List<float>> FishingExtraParam ) 
    {
        this.Material = Material;
        this.FxLeftEye = FxLeftEye;
        this.FxRightEye = FxRightEye;
        this.MutantProb = MutantProb;
        this.ExtraReward = ExtraReward;
        this.FishingScale = FishingScale;
        this.AquariumScale = AquariumScale;
        this.FxFishingScale = FxFishingScale;
        this.FxAquariumScale = FxAquariumScale;
        this.FishingExtraParam = FishingExtraParam;
    }

    /// <summary>
    /// Static entry point equivalent to calling the JSON constructor directly; it adds no checks of
    /// its own.
    /// </summary>
    public static FishMutant DeserializeFishMutant(SimpleJSON.JSONNode _json)
    {
        return new cfg.FishMutant(_json);
    }

    /// <summary>
    /// 材质
    /// </summary>
    public string Material { get; private set; }
    /// <summary>
    /// 眼特效
    /// </summary>
    public string FxLeftEye { get; private set; }
    /// <summary>
    /// 右眼特效
    /// </summary>
    public string FxRightEye { get; private set; }
    /// <summary>
    /// 变异的概率
    /// </summary>
    public System.Collections.Generic.List<float> MutantProb { get; private set; }
    /// <summary>
    /// 额外掉落
    /// </summary>
    public System.Collections.Generic.List<int> ExtraReward { get; private set; }
    /// <summary>
    /// 钓鱼比例
    /// </summary>
    public System.Collections.Generic.List<float> FishingScale { get; private set; }
    /// <summary>
    /// 水族馆比例
    /// </summary>
    public System.Collections.Generic.List<float> AquariumScale { get; private set; }
    /// <summary>
    /// 钓鱼时特效大小
    /// </summary>
    public System.Collections.Generic.List<float> FxFishingScale { get; private set; }
    /// <summary>
    /// 水族馆展示时特效大小
    /// </summary>
    public System.Collections.Generic.List<float> FxAquariumScale { get; private set; }
    /// <summary>
    /// 钓鱼时的额外参数
    /// </summary>
    public System.Collections.Generic.List<System.Collections.Generic.List<float>> FishingExtraParam { get; private set; }
    public const int __ID__ = 1306643251;
    /// <summary>
    /// Returns the class constant, which is the same for every FishMutant.
    /// </summary>
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Lists are rendered through Bright.Common.StringUtil.CollectionToString. Each of the ten
        // entries is followed by a comma, including the last.
        return "{ "
        + "Material:" + Material + ","
        + "FxLeftEye:" + FxLeftEye + ","
        + "FxRightEye:" + FxRightEye + ","
        + "MutantProb:" + Bright.Common.StringUtil.CollectionToString(MutantProb) + ","
        + "ExtraReward:" + Bright.Common.StringUtil.CollectionToString(ExtraReward) + ","
        + "FishingScale:" + Bright.Common.StringUtil.CollectionToString(FishingScale) + ","
        + "AquariumScale:" + Bright.Common.StringUtil.CollectionToString(AquariumScale) + ","
        + "FxFishingScale:" + Bright.Common.StringUtil.CollectionToString(FxFishingScale) + ","
        + "FxAquariumScale:" + Bright.Common.StringUtil.CollectionToString(FxAquariumScale) + ","
        + "FishingExtraParam:" + Bright.Common.StringUtil.CollectionToString(FishingExtraParam) + ","
        + "}";
    }

    /// <summary>
    /// Holds the node the instance was parsed from, and is null when the instance was built from
    /// values.
    /// </summary>
    public SimpleJSON.JSONNode json;
}
}
