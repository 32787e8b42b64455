/*
 * Reads an aquarium settings record from a SimpleJSON node: an integer list, two floats, several
 * integers and one string. Each value is type-checked before it is converted, and the first
 * mismatch throws SerializationException, so a partly valid node never yields an object.
 * TranslateText and Resolve are empty, so nothing in the class changes the properties after
 * construction.
 */
namespace cfg
{
public sealed class AquariumConfig :  Bright.Config.BeanBase 
{
    public AquariumConfig(SimpleJSON.JSONNode _json)
    {
        { var _json1 = _json["AquariumSpFishList"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } AquariumSpFishList = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v; if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (int)__e;  AquariumSpFishList.Add(__v); }   }
        // Both AdAccelerate values are read as floats, so a fractional number keeps its fraction;
        // the integer fields that follow use SimpleJSON's int cast.
        if(!_json["AdAccelerate"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  AdAccelerate = (float)_json["AdAccelerate"];
        if(!_json["AdAccelerateFirst"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  AdAccelerateFirst = (float)_json["AdAccelerateFirst"];
        if(!_json["AdAccelerateDiamondCost"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  AdAccelerateDiamondCost = (int)_json["AdAccelerateDiamondCost"];
        if(!_json["AdMaxTime"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  AdMaxTime = (int)_json["AdMaxTime"];
        if(!_json["RefreshTime"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  RefreshTime = (int)_json["RefreshTime"];
        // MutantMaterial must be a JSON string; a number here throws.
        if(!_json["MutantMaterial"].IsString) { throw new Bright.Serialization.SerializationException(); }  MutantMaterial = (string)_json["MutantMaterial"];
        if(!_json["RaidChangeTimes"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  RaidChangeTimes = (int)_json["RaidChangeTimes"];
        // AquariumSpFishList above is filled in array order into a list sized to the array. An
        // empty array yields an empty list, and any non-number element throws.
        json = _json;
    }

    /// <summary>
    /// Parameters map one to one onto properties with no checks. The list is stored by reference,
    /// so later changes made by the caller show through, and json stays null.
    /// </summary>
    public AquariumConfig(System.Collections.Generic.List<int> AquariumSpFishList, float AdAccelerate, float AdAccelerateFirst, int AdAccelerateDiamondCost, int AdMaxTime, int RefreshTime, string MutantMaterial, int RaidChangeTimes ) 
    {
        this.AquariumSpFishList = AquariumSpFishList;
        this.AdAccelerate = AdAccelerate;
        this.AdAccelerateFirst = AdAccelerateFirst;
        this.AdAccelerateDiamondCost = AdAccelerateDiamondCost;
        this.AdMaxTime = AdMaxTime;
        this.RefreshTime = RefreshTime;
        this.MutantMaterial = MutantMaterial;
        this.RaidChangeTimes = RaidChangeTimes;
    }

    public static AquariumConfig DeserializeAquariumConfig(SimpleJSON.JSONNode _json)
    {
        return new cfg.AquariumConfig(_json);
    }

    public System.Collections.Generic.List<int> AquariumSpFishList { get; private set; }
    public float AdAccelerate { get; private set; }
    public float AdAccelerateFirst { get; private set; }
    public int AdAccelerateDiamondCost { get; private set; }
    public int AdMaxTime { get; private set; }
    public int RefreshTime { get; private set; }
    public string MutantMaterial { get; private set; }
    public int RaidChangeTimes { get; private set; }
    public SimpleJSON.JSONNode json;


    public const int __ID__ = -1587973363;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Floats are formatted with the current culture, so AdAccelerate may print with a comma as the
    /// decimal separator; each entry ends with a comma.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "AquariumSpFishList:" + Bright.Common.StringUtil.CollectionToString(AquariumSpFishList) + ","
        + "AdAccelerate:" + AdAccelerate + ","
        + "AdAccelerateFirst:" + AdAccelerateFirst + ","
        + "AdAccelerateDiamondCost:" + AdAccelerateDiamondCost + ","
        + "AdMaxTime:" + AdMaxTime + ","
        + "RefreshTime:" + RefreshTime + ","
        + "MutantMaterial:" + MutantMaterial + ","
        + "RaidChangeTimes:" + RaidChangeTimes + ","
        + "}";
    }
}
}
