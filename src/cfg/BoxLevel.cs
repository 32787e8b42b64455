/*
 * Holds one level row of three integers, Level, PointsRequired and BoxID, read from a SimpleJSON
 * node in that order. Each value must be a JSON number; a string such as "5" fails IsNumber and
 * throws SerializationException before later fields are read.
 */
namespace cfg
{
public sealed class BoxLevel :  Bright.Config.BeanBase 
{
    public BoxLevel(SimpleJSON.JSONNode _json)  
    {
        if(!_json["Level"].IsNumber) { throw new  Bright.Serialization.SerializationException();  }  Level = (int)_json["Level"];
        if(!_json["PointsRequired"].IsNumber) { throw new  Bright.Serialization.SerializationException();  }  PointsRequired = (int)_json["PointsRequired"];
        if(!_json["BoxID"].IsNumber) { throw new  Bright.Serialization.SerializationException();  }  BoxID = (int)_json["BoxID"];
        // The source node is stored last, so it is set only on a fully successful read; the
        // value-based constructor leaves it null.
        json = _json;
    }

    public BoxLevel(int Level, int PointsRequired, int BoxID ) 
    {
        this.Level = Level;
        this.PointsRequired = PointsRequired;
        this.BoxID = BoxID;
    }

    public static BoxLevel DeserializeBoxLevel(SimpleJSON.JSONNode _json)
    {
        return new cfg.BoxLevel(_json);
    }

    /// <summary>
    /// 等级
    /// </summary>
    public int Level { get; private set; }
    /// <summary>
    /// 升级所需积分
    /// </summary>
    public int PointsRequired { get; private set; }
    /// <summary>
    /// 等级礼包
    /// </summary>
    public int BoxID { get; private set; }
    public SimpleJSON.JSONNode json; 
    public const int __ID__ = -1996130151;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// For Level 2, PointsRequired 100 and BoxID 7 this gives "{
    /// Level:2,PointsRequired:100,BoxID:7,}", trailing comma included.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "Level:" + Level + ","
        + "PointsRequired:" + PointsRequired + ","
        + "BoxID:" + BoxID + ","
        + "}";
    }
}
}
