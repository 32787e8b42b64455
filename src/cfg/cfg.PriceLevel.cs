/*
 * Holds one row of a price level table, built either from a SimpleJSON node or directly from
 * values. The JSON constructor checks each field's JSON type in a fixed order, converts it, and
 * throws SerializationException at the first mismatch, so no partly filled object is ever
 * returned. DeserializePriceLevel wraps that constructor, and ToString prints every field, lists
 * included.
 */
using Bright.Serialization;

namespace cfg
{

/// <summary>
/// 价格档次表
/// </summary>
public sealed class PriceLevel : Bright.Config.BeanBase
{
    /// <summary>
    /// The node this row was parsed from; it stays null for objects made with the value
    /// constructor.
    /// </summary>
    public SimpleJSON.JSONNode json;
    /// <summary>
    /// Both list fields are read element by element in array order, so [4,9] gives a list holding 4
    /// then 9. An empty array gives an empty list, and a single non-numeric element rejects the
    /// whole row.
    /// </summary>
    public PriceLevel(SimpleJSON.JSONNode _json)
    {
        if (!_json["ID"].IsNumber) { throw new SerializationException(); }  ID = ((int)_json["ID"]);
        if (!_json["LevelScore"].IsNumber) { throw new SerializationException(); }  LevelScore = ((int)_json["LevelScore"]);
        if (!_json["DailyGiftDisplay"].IsNumber) { throw new SerializationException(); }  DailyGiftDisplay = ((int)_json["DailyGiftDisplay"]);
        { var __json0 = _json["DailyGiftPackList"]; if (!__json0.IsArray) { throw new SerializationException(); } DailyGiftPackList = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if (!__e0.IsNumber) { throw new SerializationException(); }  __v0 = ((int)__e0);   DailyGiftPackList.Add(__v0); }   }
        { var __json0 = _json["DailyPackList"]; if (!__json0.IsArray) { throw new SerializationException(); } DailyPackList = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if (!__e0.IsNumber) { throw new SerializationException(); }  __v0 = ((int)__e0);   DailyPackList.Add(__v0); }   }
        this.json = _json;
    }

    /// <summary>
    /// Skips every check and stores the given lists by reference without copying, so later changes
    /// the caller makes to them show up here.
    /// </summary>
    public PriceLevel(int ID, int LevelScore, int DailyGiftDisplay, System.Collections.Generic.List<int> DailyGiftPackList, System.Collections.Generic.List<int> DailyPackList )
    {
        this.ID = ID;
        this.LevelScore = LevelScore;
        this.DailyGiftDisplay = DailyGiftDisplay;
        this.DailyGiftPackList = DailyGiftPackList;
        this.DailyPackList = DailyPackList;
    }

    public static PriceLevel DeserializePriceLevel(SimpleJSON.JSONNode _json)
    {
        return new cfg.PriceLevel(_json);
    }

    /// <summary>
    /// ID
    /// </summary>
    public int ID { get; private set; }
    public int LevelScore { get; private set; }
    public int DailyGiftDisplay { get; private set; }
    public System.Collections.Generic.List<int> DailyGiftPackList { get; private set; }
    public System.Collections.Generic.List<int> DailyPackList { get; private set; }
    

    public const int __ID__ = 512310235;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Nothing is linked here; the _tables argument is not read.
    /// </summary>
    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Each field, including the last, is followed by a comma, so the text always ends with
        // ",}"; for example, ID 3 gives text starting "{ ID:3,".
        return "{ "
        + "ID:" + ID + ","
        + "LevelScore:" + LevelScore + ","
        + "DailyGiftDisplay:" + DailyGiftDisplay + ","
        + "DailyGiftPackList:" + Bright.Common.StringUtil.CollectionToString(DailyGiftPackList) + ","
        + "DailyPackList:" + Bright.Common.StringUtil.CollectionToString(DailyPackList) + ","
        + "}";
    }
}

}
