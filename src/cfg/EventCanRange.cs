/*
 * Describes one entry of a can drop range: a range id, an item id with a default count, a weight
 * and a MinMax list of integers. It is built either from a validated JSON object or from values
 * passed in directly. Afterwards only the class itself can change its properties. Nothing in this
 * class reads Weight or MinMax; they are kept exactly as read.
 */
namespace cfg
{
/// <summary>
/// 砸罐子掉落区间Range
/// </summary>
public sealed class EventCanRange :  Bright.Config.BeanBase 
{
    /// <summary>
    /// The four numbers must be JSON numbers. MinMax can be any JSON array of numbers and its
    /// length is not checked, so code that reads it as a pair has to cope with shorter or longer
    /// lists. Any failing check throws a SerializationException.
    /// </summary>
    public EventCanRange(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["RangeID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  RangeID = (int)_json["RangeID"]; }
        { if(!_json["ItemID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ItemID = (int)_json["ItemID"]; }
        { if(!_json["ItemNum"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ItemNum = (int)_json["ItemNum"]; }
        { if(!_json["Weight"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Weight = (int)_json["Weight"]; }
        { if(!_json["MinMax"].IsArray) { throw new Bright.Serialization.SerializationException(); }  MinMax = new System.Collections.Generic.List<int>(_json["MinMax"].Count); foreach(SimpleJSON.JSONNode __e in _json["MinMax"].Children) { int __v;  if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v = (int)__e;  MinMax.Add(__v); }   }
        // Set last, so only rows that parsed fully keep their node.
        this.json = _json;
    }

    /// <summary>
    /// MinMax is stored by reference, not copied, and json is left null.
    /// </summary>
    public EventCanRange(int RangeID, int ItemID, int ItemNum, int Weight, System.Collections.Generic.List<int> MinMax )
    {
        this.RangeID = RangeID;
        this.ItemID = ItemID;
        this.ItemNum = ItemNum;
        this.Weight = Weight;
        this.MinMax = MinMax;
    }

    public static EventCanRange DeserializeEventCanRange(SimpleJSON.JSONNode _json)
    {
        return new cfg.EventCanRange(_json);
    }

    public SimpleJSON.JSONNode json;

    /// <summary>
    /// RangeID
    /// </summary>
    public int RangeID { get; private set; }
    /// <summary>
    /// 物品ID
    /// </summary>
    public int ItemID { get; private set; }
    /// <summary>
    /// 默认掉落数量
    /// </summary>
    public int ItemNum { get; private set; }
    /// <summary>
    /// 掉落权重
    /// </summary>
    public int Weight { get; private set; }
    /// <summary>
    /// 掉落区间
    /// </summary>
    public System.Collections.Generic.List<int> MinMax { get; private set; }
    public const int __ID__ = -1248856089;

    /// <summary>
    /// Returns the constant declared just above, which is unique among the beans shown.
    /// </summary>
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // For RangeID 3, ItemID 10, ItemNum 1 and Weight 20, the text begins "{
        // RangeID:3,ItemID:10,ItemNum:1,Weight:20,MinMax:" and ends with the list text and ",}".
        return "{ "
        + "RangeID:" + RangeID + ","
        + "ItemID:" + ItemID + ","
        + "ItemNum:" + ItemNum + ","
        + "Weight:" + Weight + ","
        + "MinMax:" + Bright.Common.StringUtil.CollectionToString(MinMax) + ","
        + "}";
    }
}
}
