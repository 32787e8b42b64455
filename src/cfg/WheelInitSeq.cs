/*
 * Holds one row linking a wheel ID to a sequence number, both read as JSON numbers from a
 * SimpleJSON node. A non-number throws SerializationException before json is stored. The value
 * constructor sets both ints and leaves json null. Resolve and TranslateText do nothing.
 */
namespace cfg
{
/// <summary>
/// 转盘初始化
/// </summary>
public sealed class WheelInitSeq :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    public WheelInitSeq(SimpleJSON.JSONNode _json)
    {
        if (!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        // Kept as a plain int; this bean does not check it against any other table.
        if (!_json["WheelSeq"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  WheelSeq = (int)_json["WheelSeq"];
        this.json = _json;
    }

    public WheelInitSeq(int ID, int WheelSeq ) 
    {
        this.ID = ID;
        this.WheelSeq = WheelSeq;
    }

    public static WheelInitSeq DeserializeWheelInitSeq(SimpleJSON.JSONNode _json)
    {
        return new WheelInitSeq(_json);
    }

    /// <summary>
    /// 转盘ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// WheelLevel的每日myrecharge界面顺序
    /// </summary>
    public int WheelSeq { get; private set; }

    public const int __ID__ = -1533425292;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Example: ID 2, WheelSeq 1 prints { ID:2,WheelSeq:1,}.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "WheelSeq:" + WheelSeq + ","
        + "}";
    }
}
}
