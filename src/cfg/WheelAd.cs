/*
 * Holds one wheel-advertisement row of four integers read from a SimpleJSON node. Each field must
 * be a JSON number, or SerializationException is thrown and json is left unset. The value
 * constructor copies the four ints and leaves json null. Resolve and TranslateText do nothing, and
 * ToString prints the four fields in order.
 */
namespace cfg
{
/// <summary>
/// 转盘看广告
/// </summary>
public sealed class WheelAd :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    public WheelAd(SimpleJSON.JSONNode _json)
    {
        if (!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        // Read as a whole int; the bean itself does no unit conversion.
        if (!_json["Interval"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Interval = (int)_json["Interval"];
        if (!_json["Reward"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Reward = (int)_json["Reward"];
        // Stored as an int rather than a bool; this code gives no meaning to particular values.
        if (!_json["VipFree"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  VipFree = (int)_json["VipFree"];
        this.json = _json;
    }

    /// <summary>
    /// No validation happens here, unlike the JSON constructor.
    /// </summary>
    public WheelAd(int ID, int Interval, int Reward, int VipFree ) 
    {
        this.ID = ID;
        this.Interval = Interval;
        this.Reward = Reward;
        this.VipFree = VipFree;
    }

    public static WheelAd DeserializeWheelAd(SimpleJSON.JSONNode _json)
    {
        return new WheelAd(_json);
    }

    /// <summary>
    /// 订单ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 刷新间隔（s）
    /// </summary>
    public int Interval { get; private set; }
    /// <summary>
    /// 抽次数
    /// </summary>
    public int Reward { get; private set; }
    /// <summary>
    /// 是否为vip
    /// </summary>
    public int VipFree { get; private set; }

    public const int __ID__ = -1317736258;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Example: ID 1, Interval 60, Reward 2, VipFree 0 prints {
    /// ID:1,Interval:60,Reward:2,VipFree:0,}.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "Interval:" + Interval + ","
        + "Reward:" + Reward + ","
        + "VipFree:" + VipFree + ","
        + "}";
    }
}
}
