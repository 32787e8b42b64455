/*
 * Maps an integer ID to a Step number and a DropID, filled from a SimpleJSON object or from typed
 * arguments.
 */
namespace cfg
{
public sealed class ConstructionInfiniteReward :  Bright.Config.BeanBase 
{
    /// <summary>
    /// ID, Step and DropID are checked in that order. A non-numeric value stops construction with
    /// SerializationException before json is stored.
    /// </summary>
    public ConstructionInfiniteReward(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); } ID = (int)_json["ID"]; }
        { if(!_json["Step"].IsNumber) { throw new Bright.Serialization.SerializationException(); } Step = (int)_json["Step"]; }
        { if(!_json["DropID"].IsNumber) { throw new Bright.Serialization.SerializationException(); } DropID = (int)_json["DropID"]; }
        json = _json;
    }

    /// <summary>
    /// Leaves json null, since this path has no source node.
    /// </summary>
    public ConstructionInfiniteReward(int ID, int Step, int DropID ) 
    {
        this.ID = ID;
        this.Step = Step;
        this.DropID = DropID;
    }

    public static ConstructionInfiniteReward DeserializeConstructionInfiniteReward(SimpleJSON.JSONNode _json)
    {
        return new cfg.ConstructionInfiniteReward(_json);
    }

    public int ID { get; private set; }
    public int Step { get; private set; }
    public int DropID { get; private set; }

    public const int __ID__ = 1140194740;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Resolve and TranslateText have empty bodies, because the three integers need no lookup or
    /// translation.
    /// </summary>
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
        + "Step:" + Step + ","
        + "DropID:" + DropID + ","
        + "}";
    }
    
    public SimpleJSON.JSONNode json;
}
}
