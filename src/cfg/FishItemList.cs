/*
 * Builds a list of fish IDs, either from a JSON object whose FishIDList field must be an array of
 * numbers or from a list the caller supplies. DeserializeFishItemList is the static entry point
 * and only wraps the JSON constructor, which also keeps the source node in json.
 */
namespace cfg
{
public sealed class FishItemList :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Throws SerializationException when FishIDList is absent or not an array, or when any element
    /// is not a number. An empty array gives an empty list, and [101, 102] gives two ints in the
    /// same order.
    /// </summary>
    public FishItemList(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["FishIDList"].IsArray) { throw new Bright.Serialization.SerializationException(); } SimpleJSON.JSONArray __json0 = _json["FishIDList"].AsArray; FishIDList = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0; if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0;  FishIDList.Add(__v0); }   }
        json = _json;
    }

    /// <summary>
    /// Keeps the caller's list reference as given, and json stays null on this path.
    /// </summary>
    public FishItemList(System.Collections.Generic.List<int> FishIDList ) 
    {
        this.FishIDList = FishIDList;
    }

    public static FishItemList DeserializeFishItemList(SimpleJSON.JSONNode _json)
    {
        return new cfg.FishItemList(_json);
    }

    /// <summary>
    /// 鱼藏馆展示的鱼（最多6个）
    /// </summary>
    public System.Collections.Generic.List<int> FishIDList { get; private set; }
    public const int __ID__ = 1865528553;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "FishIDList:" + Bright.Common.StringUtil.CollectionToString(FishIDList) + ","
        + "}";
    }

    public SimpleJSON.JSONNode json;
}
}
