/*
 * Holds an integer ID, an integer Type and a float Param. The values come either from type-checked
 * JSON or from the value constructor.
 */
namespace cfg
{
public sealed class ConstructionSpEvent :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Param is the only float here, while ID and Type go through SimpleJSON's int conversion. Any
    /// value that fails IsNumber throws SerializationException.
    /// </summary>
    public ConstructionSpEvent(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); } ID = (int)_json["ID"]; }
        { if(!_json["Type"].IsNumber) { throw new Bright.Serialization.SerializationException(); } Type = (int)_json["Type"]; }
        { if(!_json["Param"].IsNumber) { throw new Bright.Serialization.SerializationException(); } Param = (float)_json["Param"]; }
        json = _json;
    }

    public ConstructionSpEvent(int ID, int Type, float Param ) 
    {
        this.ID = ID;
        this.Type = Type;
        this.Param = Param;
    }

    public static ConstructionSpEvent DeserializeConstructionSpEvent(SimpleJSON.JSONNode _json)
    {
        return new cfg.ConstructionSpEvent(_json);
    }

    public int ID { get; private set; }
    public int Type { get; private set; }
    public float Param { get; private set; }

    public const int __ID__ = -736700404;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // For ID 1, Type 2 and Param 0.5 the result is "{ ID:1,Type:2,Param:0.5,}" under a culture
        // that uses a dot as decimal separator.
        return "{ "
        + "ID:" + ID + ","
        + "Type:" + Type + ","
        + "Param:" + Param + ","
        + "}";
    }
    
    public SimpleJSON.JSONNode json;
}
}
