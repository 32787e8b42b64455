/*
 * Pairs an integer Step with an integer UnitID, either read from JSON or given directly.
 */
namespace cfg
{
public sealed class ConstructionInfiniteInit :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Both keys must hold numbers. Otherwise SerializationException is thrown and json is never
    /// assigned.
    /// </summary>
    public ConstructionInfiniteInit(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["Step"].IsNumber) { throw new Bright.Serialization.SerializationException(); } Step = (int)_json["Step"]; }
        { if(!_json["UnitID"].IsNumber) { throw new Bright.Serialization.SerializationException(); } UnitID = (int)_json["UnitID"]; }
        json = _json;
    }

    public ConstructionInfiniteInit(int Step, int UnitID ) 
    {
        this.Step = Step;
        this.UnitID = UnitID;
    }

    public static ConstructionInfiniteInit DeserializeConstructionInfiniteInit(SimpleJSON.JSONNode _json)
    {
        return new cfg.ConstructionInfiniteInit(_json);
    }

    public int Step { get; private set; }
    public int UnitID { get; private set; }

    public const int __ID__ = 407630037;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // For Step 3 and UnitID 7 this yields "{ Step:3,UnitID:7,}", with a comma after the last
        // pair as well.
        return "{ "
        + "Step:" + Step + ","
        + "UnitID:" + UnitID + ","
        + "}";
    }
    
    public SimpleJSON.JSONNode json;
}
}
