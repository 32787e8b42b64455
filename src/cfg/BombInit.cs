/*
 * Holds one bomb config row with an integer ID and Type, read from JSON with a
 * SerializationException on non-numeric values, or set directly by the value constructor.
 */
namespace cfg
{
/// <summary>
/// 炸弹配置表
/// </summary>
public sealed class BombInit :  Bright.Config.BeanBase 
{
    /// <summary>
    /// ID is read before Type, so when both are invalid the exception comes from ID. The json node
    /// is kept only when both succeed.
    /// </summary>
    public BombInit(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"]; }
        { if(!_json["Type"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Type = (int)_json["Type"]; }
        this.json = _json;
    }

    public BombInit(int ID, int Type ) 
    {
        this.ID = ID;
        this.Type = Type;
    }

    public static BombInit DeserializeBombInit(SimpleJSON.JSONNode _json)
    {
        return new BombInit(_json);
    }

    public int ID { get; private set; }
    public int Type { get; private set; }
    public SimpleJSON.JSONNode json;

    public const int __ID__ = 2003392242;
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
        + "ID:" + ID + ","
        + "Type:" + Type + ","
        + "}";
    }
}

}
