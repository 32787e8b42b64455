/*
 * Pairs a count threshold with a drop ID. Both are required integers when read from JSON, and
 * DeserializeFishMasteryReward is the static wrapper around the JSON constructor.
 */
namespace cfg
{
public sealed class FishMasteryReward :  Bright.Config.BeanBase 
{
    public FishMasteryReward(SimpleJSON.JSONNode _json) 
    {
        // Count is validated and read before DropID, so a bad Count throws before DropID is looked
        // at.
        if(!_json["Count"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Count = (int)_json["Count"];
        if(!_json["DropID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  DropID = (int)_json["DropID"];
        json = _json;
    }

    public FishMasteryReward(int Count, int DropID ) 
    {
        this.Count = Count;
        this.DropID = DropID;
    }

    public static FishMasteryReward DeserializeFishMasteryReward(SimpleJSON.JSONNode _json)
    {
        return new cfg.FishMasteryReward(_json);
    }

    /// <summary>
    /// 个数底限
    /// </summary>
    public int Count { get; private set; }
    /// <summary>
    /// 掉落ID
    /// </summary>
    public int DropID { get; private set; }
    public const int __ID__ = 1115261134;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // For Count 3 and DropID 10 this returns { Count:3,DropID:10,}, with a comma after the
        // last field as well.
        return "{ "
        + "Count:" + Count + ","
        + "DropID:" + DropID + ","
        + "}";
    }

    public SimpleJSON.JSONNode json;
}
}
