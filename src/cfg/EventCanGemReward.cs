/*
 * Holds one gem reward row made of five plain integers: a task id, a gem requirement, an item drop
 * with its count and a next target id. A row comes from one JSON object, through the JSONNode
 * constructor or the static Deserialize method, or from values handed to the field constructor.
 * After that only the class itself can change the properties.
 */
namespace cfg
{
/// <summary>
/// 可领取奖励
/// </summary>
public sealed class EventCanGemReward :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Reads the five fields in declaration order. Each must be a JSON number, otherwise a
    /// SerializationException is thrown and no object is returned.
    /// </summary>
    public EventCanGemReward(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["TaskID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  TaskID = (int)_json["TaskID"]; }
        { if(!_json["GemRequired"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  GemRequired = (int)_json["GemRequired"]; }
        { if(!_json["ItemDrop"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ItemDrop = (int)_json["ItemDrop"]; }
        { if(!_json["ItemDropNum"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ItemDropNum = (int)_json["ItemDropNum"]; }
        { if(!_json["NextTarget"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  NextTarget = (int)_json["NextTarget"]; }
        // Runs only after every field has passed its check, so json holds the raw node only for
        // fully parsed rows.
        this.json = _json;
    }

    /// <summary>
    /// Does not assign json, so it stays null for rows built this way.
    /// </summary>
    public EventCanGemReward(int TaskID, int GemRequired, int ItemDrop, int ItemDropNum, int NextTarget )
    {
        this.TaskID = TaskID;
        this.GemRequired = GemRequired;
        this.ItemDrop = ItemDrop;
        this.ItemDropNum = ItemDropNum;
        this.NextTarget = NextTarget;
    }

    public static EventCanGemReward DeserializeEventCanGemReward(SimpleJSON.JSONNode _json)
    {
        return new cfg.EventCanGemReward(_json);
    }

    public SimpleJSON.JSONNode json;

    /// <summary>
    /// id
    /// </summary>
    public int TaskID { get; private set; }
    /// <summary>
    /// 所需宝石
    /// </summary>
    public int GemRequired { get; private set; }
    /// <summary>
    /// 物品
    /// </summary>
    public int ItemDrop { get; private set; }
    /// <summary>
    /// 数量
    /// </summary>
    public int ItemDropNum { get; private set; }
    /// <summary>
    /// 下一次储蓄罐
    /// </summary>
    public int NextTarget { get; private set; }

    public const int __ID__ = -477942520;
    /// <summary>
    /// Returns the class's fixed constant, which differs from the constants of the other beans in
    /// this namespace.
    /// </summary>
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Has nothing to resolve: NextTarget and the other ids stay raw integers, and _tables is not
    /// read.
    /// </summary>
    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Every field is followed by a comma, the last one too. For example the values 1, 50, 7,
        // 3, 2 give "{ TaskID:1,GemRequired:50,ItemDrop:7,ItemDropNum:3,NextTarget:2,}".
        return "{ "
        + "TaskID:" + TaskID + ","
        + "GemRequired:" + GemRequired + ","
        + "ItemDrop:" + ItemDrop + ","
        + "ItemDropNum:" + ItemDropNum + ","
        + "NextTarget:" + NextTarget + ","
        + "}";
    }
}
}
