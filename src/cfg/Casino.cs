/*
 * Holds one row of four integers, ID, Type, TokenID and Reward, each required to be a JSON number
 * when read from a SimpleJSON node. A wrong-typed field throws SerializationException at once, so
 * fields after it are never read. The value constructor copies the four arguments without any
 * check.
 */
namespace cfg
{
public sealed class Casino :  Bright.Config.BeanBase 
{
    public Casino(SimpleJSON.JSONNode _json)  
    {
        if(!_json["ID"].IsNumber) { throw new  Bright.Serialization.SerializationException();  }  ID = (int)_json["ID"];
        if(!_json["Type"].IsNumber) { throw new  Bright.Serialization.SerializationException();  }  Type = (int)_json["Type"];
        if(!_json["TokenID"].IsNumber) { throw new  Bright.Serialization.SerializationException();  }  TokenID = (int)_json["TokenID"];
        if(!_json["Reward"].IsNumber) { throw new  Bright.Serialization.SerializationException();  }  Reward = (int)_json["Reward"];
        // Keeping the node gives callers the raw JSON, including any keys this class does not
        // read; the value constructor leaves it null.
        json = _json;
    }

    public Casino(int ID, int Type, int TokenID, int Reward ) 
    {
        this.ID = ID;
        this.Type = Type;
        this.TokenID = TokenID;
        this.Reward = Reward;
    }

    public static Casino DeserializeCasino(SimpleJSON.JSONNode _json)
    {
        return new cfg.Casino(_json);
    }

    public int ID { get; private set; }
    /// <summary>
    /// 下注次数
    /// </summary>
    public int Type { get; private set; }
    public int TokenID { get; private set; }
    /// <summary>
    /// 最大投注收益
    /// </summary>
    public int Reward { get; private set; }
    public SimpleJSON.JSONNode json; 
    public const int __ID__ = 2011265045;
    /// <summary>
    /// Returns the same class constant for every instance, whatever the field values.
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
        return "{ "
        + "ID:" + ID + ","
        + "Type:" + Type + ","
        + "TokenID:" + TokenID + ","
        + "Reward:" + Reward + ","
        + "}";
    }
}
}
