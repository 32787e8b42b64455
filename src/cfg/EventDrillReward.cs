/*
 * Holds one drilling reward row of four integers: TaskID, TokenRequired, DropGem and NextTarget.
 * Built from JSON, it requires each to be a JSON number and otherwise throws a
 * SerializationException. Built from values, it takes them as given and leaves json null.
 * NextTarget is only stored and never followed, because Resolve is empty.
 */
namespace cfg
{
public sealed class EventDrillReward :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Checks and reads the four numbers in declaration order.
    /// </summary>
    public EventDrillReward(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["TaskID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  TaskID = (int)_json["TaskID"]; }
        { if(!_json["TokenRequired"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  TokenRequired = (int)_json["TokenRequired"]; }
        { if(!_json["DropGem"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  DropGem = (int)_json["DropGem"]; }
        { if(!_json["NextTarget"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  NextTarget = (int)_json["NextTarget"]; }
        this.json = _json;
    }

    public EventDrillReward(int TaskID, int TokenRequired, int DropGem, int NextTarget )
    {
        this.TaskID = TaskID;
        this.TokenRequired = TokenRequired;
        this.DropGem = DropGem;
        this.NextTarget = NextTarget;
    }

    public static EventDrillReward DeserializeEventDrillReward(SimpleJSON.JSONNode _json)
    {
        return new cfg.EventDrillReward(_json);
    }

    public SimpleJSON.JSONNode json;

    /// <summary>
    /// id
    /// </summary>
    public int TaskID { get; private set; }
    /// <summary>
    /// 所需物品数量
    /// </summary>
    public int TokenRequired { get; private set; }
    /// <summary>
    /// 掉落宝石数量
    /// </summary>
    public int DropGem { get; private set; }
    /// <summary>
    /// 下一次储蓄罐
    /// </summary>
    public int NextTarget { get; private set; }

    public const int __ID__ = 672766096;
    /// <summary>
    /// Returns this class's own constant.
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
        // TaskID 1, TokenRequired 30, DropGem 5 and NextTarget 2 give "{
        // TaskID:1,TokenRequired:30,DropGem:5,NextTarget:2,}".
        return "{ "
        + "TaskID:" + TaskID + ","
        + "TokenRequired:" + TokenRequired + ","
        + "DropGem:" + DropGem + ","
        + "NextTarget:" + NextTarget + ","
        + "}";
    }
}
}
