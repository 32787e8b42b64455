/*
 * Pairs an integer Type with an integer Points read from a JSON node. Both must be JSON numbers,
 * or SerializationException is thrown. Resolve and TranslateText are empty.
 */
namespace cfg
{
public sealed class RodEarnPoints :  Bright.Config.BeanBase 
{
    public RodEarnPoints(SimpleJSON.JSONNode _json) 
    {
        if(!_json["Type"].IsNumber) { throw new Bright.Serialization.SerializationException(); } Type = (int)_json["Type"];
        if(!_json["Points"].IsNumber) { throw new Bright.Serialization.SerializationException(); } Points = (int)_json["Points"];
        json = _json;
    }

    /// <summary>
    /// Builds the pair without a node, so json stays null.
    /// </summary>
    public RodEarnPoints(int Type, int Points ) 
    {
        this.Type = Type;
        this.Points = Points;
    }

    public static RodEarnPoints DeserializeRodEarnPoints(SimpleJSON.JSONNode _json)
    {
        return new RodEarnPoints(_json);
    }

    public int Type { get; private set; }
    public int Points { get; private set; }

    public SimpleJSON.JSONNode json;
    public const int __ID__ = 1997726690;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }
    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // With Type 1 and Points 50, this returns "{ Type:1,Points:50,}", trailing comma included.
        return "{ "
        + "Type:" + Type + ","
        + "Points:" + Points + ","
        + "}";
    }
}
}
