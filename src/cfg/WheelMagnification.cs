/*
 * Holds one wheel multiplier setup read from a SimpleJSON node: an integer threshold, an integer
 * multiplier list and a default multiplier. Fields are read in the order threshold, list, default,
 * so a bad list throws SerializationException before DefultMagnification is checked. The value
 * constructor stores the three values directly and leaves json null. Resolve and TranslateText do
 * nothing.
 */
namespace cfg
{
/// <summary>
/// 转盘加倍
/// </summary>
public sealed class WheelMagnification :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    public WheelMagnification(SimpleJSON.JSONNode _json)
    {
        if (!_json["SurpassThisCoin"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  SurpassThisCoin = (int)_json["SurpassThisCoin"];
        {
            // Must be a JSON array of numbers; the list keeps the array order, e.g. [1, 2, 3]
            // gives WheelMagnificationList[2] = 3.
            var __json0 = _json["WheelMagnificationList"];
            if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); }
            WheelMagnificationList = new System.Collections.Generic.List<int>(__json0.Count);
            foreach(SimpleJSON.JSONNode __e0 in __json0.Children)
            {
                int __v0;                 if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v0 = __e0;
                WheelMagnificationList.Add(__v0);
            }
        }
        // Read after the list, even though the property is declared last and appears last in
        // ToString.
        if (!_json["DefultMagnification"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  DefultMagnification = (int)_json["DefultMagnification"];
        this.json = _json;
    }

    /// <summary>
    /// The list is stored by reference and not checked.
    /// </summary>
    public WheelMagnification(int SurpassThisCoin, System.Collections.Generic.List<int> WheelMagnificationList, int DefultMagnification ) 
    {
        this.SurpassThisCoin = SurpassThisCoin;
        this.WheelMagnificationList = WheelMagnificationList;
        this.DefultMagnification = DefultMagnification;
    }

    public static WheelMagnification DeserializeWheelMagnification(SimpleJSON.JSONNode _json)
    {
        return new WheelMagnification(_json);
    }

    /// <summary>
    /// 每日可以超过当前积分
    /// </summary>
    public int SurpassThisCoin { get; private set; }
    /// <summary>
    /// 等级的积分差加权奖励
    /// </summary>
    public System.Collections.Generic.List<int> WheelMagnificationList { get; private set; }
    /// <summary>
    /// 自动降落倍数
    /// </summary>
    public int DefultMagnification { get; private set; }

    public const int __ID__ = 1782867912;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Example: threshold 100, list [1,2] and default 1 print the threshold, then
        // CollectionToString's form of the list, then DefultMagnification:1, each followed by a
        // comma.
        return "{ "
        + "SurpassThisCoin:" + SurpassThisCoin + ","
        + "WheelMagnificationList:" + Bright.Common.StringUtil.CollectionToString(WheelMagnificationList) + ","
        + "DefultMagnification:" + DefultMagnification + ","
        + "}";
    }
}
}
