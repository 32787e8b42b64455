/*
 * Parses one reward row with three required integers, ID, SpinPoint and DropID, from a SimpleJSON
 * node, or builds it from direct values. Any of the three keys that is not a JSON number makes the
 * JSON constructor throw Bright.Serialization.SerializationException.
 */
namespace cfg
{
/// <summary>
///弹球活动过关奖励表
/// </summary>
public sealed class EventPinballReward :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    public EventPinballReward(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];  }
        { if(!_json["SpinPoint"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  SpinPoint = (int)_json["SpinPoint"];  }
        { if(!_json["DropID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  DropID = (int)_json["DropID"];  }
        // Set only after all three numbers were read.
        json = _json;
    }

    /// <summary>
    /// Assigns the values with no checks.
    /// </summary>
    public EventPinballReward(int ID, int SpinPoint, int DropID ) 
    {
        this.ID = ID;
        this.SpinPoint = SpinPoint;
        this.DropID = DropID;
    }

    public static EventPinballReward DeserializeEventPinballReward(SimpleJSON.JSONNode _json)
    {
        return new EventPinballReward(_json);
    }

    public int ID { get; private set; }
    /// <summary>
    ///玩家过关的得分，每过关一次+1
    /// </summary>
    public int SpinPoint { get; private set; }
    /// <summary>
    ///过关奖励的掉落表
    /// </summary>
    public int DropID { get; private set; }
    public const int __ID__ = 803538185;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Example: ID 1, SpinPoint 5 and DropID 200 give "{ ID:1,SpinPoint:5,DropID:200,}".
        return "{ "
        + "ID:" + ID + ","
        + "SpinPoint:" + SpinPoint + ","
        + "DropID:" + DropID + ","
        + "}";
    }
}
}
