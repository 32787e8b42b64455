/*
 * Holds one row pairing a day number with a list of buff IDs, read from a SimpleJSON node. Both
 * fields are type-checked, and a mismatch throws SerializationException before json is stored. The
 * value constructor takes the list reference as given and leaves json null. Resolve and
 * TranslateText do nothing.
 */
namespace cfg
{
/// <summary>
/// 周buff初始
/// </summary>
public sealed class WeelyBuffInit :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    public WeelyBuffInit(SimpleJSON.JSONNode _json)
    {
        if (!_json["Day"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Day = (int)_json["Day"];
        {
            var __json0 = _json["DailyBuffList"];
            if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); }
            DailyBuffList = new System.Collections.Generic.List<int>(__json0.Count);
            foreach(SimpleJSON.JSONNode __e0 in __json0.Children)
            {
                // After the IsNumber check, the element is converted to int through SimpleJSON's
                // implicit conversion; a non-number element aborts the whole parse.
                int __v0;                 if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v0 = __e0;
                DailyBuffList.Add(__v0);
            }
        }
        this.json = _json;
    }

    /// <summary>
    /// The list is stored by reference, so later changes the caller makes to it show through
    /// DailyBuffList.
    /// </summary>
    public WeelyBuffInit(int Day, System.Collections.Generic.List<int> DailyBuffList ) 
    {
        this.Day = Day;
        this.DailyBuffList = DailyBuffList;
    }

    public static WeelyBuffInit DeserializeWeelyBuffInit(SimpleJSON.JSONNode _json)
    {
        return new WeelyBuffInit(_json);
    }

    /// <summary>
    /// 天数
    /// </summary>
    public int Day { get; private set; }
    /// <summary>
    /// 每日buff列表
    /// </summary>
    public System.Collections.Generic.List<int> DailyBuffList { get; private set; }

    public const int __ID__ = -1572776153;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Example: Day 3 with buffs [5, 7] prints { Day:3,DailyBuffList: followed by
    /// CollectionToString's output for the list, then a comma and the closing brace.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "Day:" + Day + ","
        + "DailyBuffList:" + Bright.Common.StringUtil.CollectionToString(DailyBuffList) + ","
        + "}";
    }
}
}
