/*
 * Holds one row of tuning numbers: two integer costs, several float point values, one float list,
 * two int lists and an integer count. The JSON constructor checks and converts every key in a
 * fixed order and keeps the source node. The value constructor takes already typed values and
 * leaves that node unset. Once built, each property can only be reassigned inside the class, and
 * ToString renders all of them on one line.
 */
namespace cfg
{
public sealed class ConstructionInfiniteConfig :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Keys are read in the order written, and the first value of the wrong kind throws
    /// SerializationException, so the caller never receives a half-filled object. Each array is
    /// copied element by element into a new list sized to the array's length. For example, []
    /// yields an empty list, while [0.5, "x"] throws on the second element after the first one was
    /// added.
    /// </summary>
    public ConstructionInfiniteConfig(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ResetCost"].IsNumber) { throw new Bright.Serialization.SerializationException(); } ResetCost = (int)_json["ResetCost"]; }
        { if(!_json["BasicCost"].IsNumber) { throw new Bright.Serialization.SerializationException(); } BasicCost = (int)_json["BasicCost"]; }
        { if(!_json["PerfectReturnPoint"].IsNumber) { throw new Bright.Serialization.SerializationException(); } PerfectReturnPoint = (float)_json["PerfectReturnPoint"]; }
        { var __json0 = _json["CashMagList"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } CashMagList = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v0 = (float)__e0;  CashMagList.Add(__v0); } }
        { var __json0 = _json["GoodRankClamp"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } GoodRankClamp = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v0 = (int)__e0;  GoodRankClamp.Add(__v0); } }
        { var __json0 = _json["FantasticRankClamp"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } FantasticRankClamp = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v0 = (int)__e0;  FantasticRankClamp.Add(__v0); } }
        { if(!_json["GoodReturnPoint"].IsNumber) { throw new Bright.Serialization.SerializationException(); } GoodReturnPoint = (float)_json["GoodReturnPoint"]; }
        { if(!_json["FantasticReturnPoint"].IsNumber) { throw new Bright.Serialization.SerializationException(); } FantasticReturnPoint = (float)_json["FantasticReturnPoint"]; }
        { if(!_json["ComboOnceReturnPoint"].IsNumber) { throw new Bright.Serialization.SerializationException(); } ComboOnceReturnPoint = (float)_json["ComboOnceReturnPoint"]; }
        { if(!_json["ComboReturnMaxCount"].IsNumber) { throw new Bright.Serialization.SerializationException(); } ComboReturnMaxCount = (int)_json["ComboReturnMaxCount"]; }
        // Assigned only after every check has passed, so the source node is kept only on objects
        // that were read completely.
        json = _json;
    }

    /// <summary>
    /// No JSON is involved here, so json stays null. The three lists are stored as the given
    /// references, which means later changes the caller makes to them show through this object.
    /// </summary>
    public ConstructionInfiniteConfig(int ResetCost, int BasicCost, float PerfectReturnPoint, System.Collections.Generic.List<float> CashMagList, System.Collections.Generic.List<int> GoodRankClamp, System.Collections.Generic.List<int> FantasticRankClamp, float GoodReturnPoint, float FantasticReturnPoint, float ComboOnceReturnPoint, int ComboReturnMaxCount ) 
    {
        this.ResetCost = ResetCost;
        this.BasicCost = BasicCost;
        this.PerfectReturnPoint = PerfectReturnPoint;
        this.CashMagList = CashMagList;
        this.GoodRankClamp = GoodRankClamp;
        this.FantasticRankClamp = FantasticRankClamp;
        this.GoodReturnPoint = GoodReturnPoint;
        this.FantasticReturnPoint = FantasticReturnPoint;
        this.ComboOnceReturnPoint = ComboOnceReturnPoint;
        this.ComboReturnMaxCount = ComboReturnMaxCount;
    }

    /// <summary>
    /// Forwards to the JSON constructor, with the same exceptions.
    /// </summary>
    public static ConstructionInfiniteConfig DeserializeConstructionInfiniteConfig(SimpleJSON.JSONNode _json)
    {
        return new cfg.ConstructionInfiniteConfig(_json);
    }

    public int ResetCost { get; private set; }
    public int BasicCost { get; private set; }
    public float PerfectReturnPoint { get; private set; }
    /// <summary>
    /// The private setter protects only the reference: code holding the list can still add, remove
    /// or change its elements.
    /// </summary>
    public System.Collections.Generic.List<float> CashMagList { get; private set; }
    public System.Collections.Generic.List<int> GoodRankClamp { get; private set; }
    public System.Collections.Generic.List<int> FantasticRankClamp { get; private set; }
    public float GoodReturnPoint { get; private set; }
    public float FantasticReturnPoint { get; private set; }
    public float ComboOnceReturnPoint { get; private set; }
    public int ComboReturnMaxCount { get; private set; }

    /// <summary>
    /// Fixed type identifier returned by GetTypeId. It is compared as a key, not used in
    /// arithmetic.
    /// </summary>
    public const int __ID__ = 719729095;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Empty, like TranslateText below: these fields hold no references to other tables and no text
    /// to translate.
    /// </summary>
    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Each name:value pair is followed by a comma, and lists go through
        // StringUtil.CollectionToString. Floats use the current culture's default format, so 0.5
        // may print as 0,5.
        return "{ "
        + "ResetCost:" + ResetCost + ","
        + "BasicCost:" + BasicCost + ","
        + "PerfectReturnPoint:" + PerfectReturnPoint + ","
        + "CashMagList:" + Bright.Common.StringUtil.CollectionToString(CashMagList) + ","
        + "GoodRankClamp:" + Bright.Common.StringUtil.CollectionToString(GoodRankClamp) + ","
        + "FantasticRankClamp:" + Bright.Common.StringUtil.CollectionToString(FantasticRankClamp) + ","
        + "GoodReturnPoint:" + GoodReturnPoint + ","
        + "FantasticReturnPoint:" + FantasticReturnPoint + ","
        + "ComboOnceReturnPoint:" + ComboOnceReturnPoint + ","
        + "ComboReturnMaxCount:" + ComboReturnMaxCount + ","
        + "}";
    }
    
    public SimpleJSON.JSONNode json;
}
}
