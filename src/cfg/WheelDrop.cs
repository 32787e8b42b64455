/*
 * Holds one weighted drop row of seven integers read from a SimpleJSON node: a type, points, a
 * weight with its drop ID, and an extra weight with its extra drop ID. Fields are checked one by
 * one in declaration order, and the first value that is not a number throws
 * SerializationException. The value constructor sets all seven fields directly and leaves json
 * null. Resolve and TranslateText do nothing.
 */
namespace cfg
{
/// <summary>
/// 权重
/// </summary>
public sealed class WheelDrop :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    public WheelDrop(SimpleJSON.JSONNode _json)
    {
        if (!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        if (!_json["Type"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Type = (int)_json["Type"];
        if (!_json["Point"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Point = (int)_json["Point"];
        // Any number is accepted for both weights; the constructor applies no bounds, so zero or
        // negative values pass through unchanged.
        if (!_json["Weight"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Weight = (int)_json["Weight"];
        if (!_json["DropID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  DropID = (int)_json["DropID"];
        if (!_json["ExtraWeight"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ExtraWeight = (int)_json["ExtraWeight"];
        if (!_json["ExtraDropID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ExtraDropID = (int)_json["ExtraDropID"];
        // Reached only when all seven checks have passed.
        this.json = _json;
    }

    /// <summary>
    /// Builds a row without a source node, so json stays null.
    /// </summary>
    public WheelDrop(int ID, int Type, int Point, int Weight, int DropID, int ExtraWeight, int ExtraDropID ) 
    {
        this.ID = ID;
        this.Type = Type;
        this.Point = Point;
        this.Weight = Weight;
        this.DropID = DropID;
        this.ExtraWeight = ExtraWeight;
        this.ExtraDropID = ExtraDropID;
    }

    public static WheelDrop DeserializeWheelDrop(SimpleJSON.JSONNode _json)
    {
        return new WheelDrop(_json);
    }

    /// <summary>
    /// 权重ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 类型
    /// </summary>
    public int Type { get; private set; }
    /// <summary>
    /// 获得的积分
    /// </summary>
    public int Point { get; private set; }
    /// <summary>
    /// 权重
    /// </summary>
    public int Weight { get; private set; }
    /// <summary>
    /// 掉落ID
    /// </summary>
    public int DropID { get; private set; }
    /// <summary>
    /// 增值权重
    /// </summary>
    public int ExtraWeight { get; private set; }
    /// <summary>
    /// 增值权重掉落
    /// </summary>
    public int ExtraDropID { get; private set; }

    public const int __ID__ = 670914762;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Example: ID 1, Type 2, Point 10, Weight 50, DropID 1001, ExtraWeight 0, ExtraDropID 0 prints
    /// { ID:1,Type:2,Point:10,Weight:50,DropID:1001,ExtraWeight:0,ExtraDropID:0,}.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "Type:" + Type + ","
        + "Point:" + Point + ","
        + "Weight:" + Weight + ","
        + "DropID:" + DropID + ","
        + "ExtraWeight:" + ExtraWeight + ","
        + "ExtraDropID:" + ExtraDropID + ","
        + "}";
    }
}
}
