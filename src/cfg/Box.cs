/*
 * Builds a record of two integers, either from a SimpleJSON node with each field type-checked or
 * directly from values. Reading stops at the first field of the wrong JSON type with a
 * SerializationException. The properties are read-only from outside, and the source node is kept
 * only when every field passed.
 */
namespace cfg
{
public sealed class Box :  Bright.Config.BeanBase 
{
    public Box(SimpleJSON.JSONNode _json)  
    {
        if(!_json["ID"].IsNumber) { throw new  Bright.Serialization.SerializationException();  }  ID = (int)_json["ID"];
        if(!_json["PointsGain"].IsNumber) { throw new  Bright.Serialization.SerializationException();  }  PointsGain = (int)_json["PointsGain"];
        json = _json;
    }

    public Box(int ID, int PointsGain ) 
    {
        this.ID = ID;
        this.PointsGain = PointsGain;
    }

    public static Box DeserializeBox(SimpleJSON.JSONNode _json)
    {
        return new cfg.Box(_json);
    }

    /// <summary>
    /// 宝箱ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 闯关收益
    /// </summary>
    public int PointsGain { get; private set; }
    public SimpleJSON.JSONNode json; 
    public const int __ID__ = 66987;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Every field is followed by a comma, the last one included, so ID 3 and PointsGain 50 give "{
    /// ID:3,PointsGain:50,}".
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "PointsGain:" + PointsGain + ","
        + "}";
    }
}
}
