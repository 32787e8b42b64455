/*
 * Pairs a SignDay number with a DropID, both integers, read from checked JSON or set directly.
 */
namespace cfg
{
public sealed class DailySign :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Either key failing IsNumber throws SerializationException, and json is then never set.
    /// </summary>
    public DailySign(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["SignDay"].IsNumber) { throw new Bright.Serialization.SerializationException(); } SignDay = (int)_json["SignDay"]; }
        { if(!_json["DropID"].IsNumber) { throw new Bright.Serialization.SerializationException(); } DropID = (int)_json["DropID"]; }
        json = _json;
    }

    public DailySign(int SignDay, int DropID ) 
    {
        this.SignDay = SignDay;
        this.DropID = DropID;
    }

    public static DailySign DeserializeDailySign(SimpleJSON.JSONNode _json)
    {
        return new cfg.DailySign(_json);
    }

    public int SignDay { get; private set; }
    public int DropID { get; private set; }

    public const int __ID__ = 805935958;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // For SignDay 1 and DropID 50 this gives "{ SignDay:1,DropID:50,}".
        return "{ "
        + "SignDay:" + SignDay + ","
        + "DropID:" + DropID + ","
        + "}";
    }
    
    public SimpleJSON.JSONNode json;
}
}
