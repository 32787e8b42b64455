/*
 * Holds one FishBuffType variant whose only own value is a float Param. The base constructor reads
 * the same node first, then Param is checked and read. ToString prints only Param.
 */
namespace cfg
{
public sealed class SpMapExtraPoint :  FishBuffType 
{
    public SimpleJSON.JSONNode json;
    public const int __ID__ = 1635922527;

	public SpMapExtraPoint(SimpleJSON.JSONNode _json) : base(_json)
    {
		// If "Param" is absent or not a number, the IsNumber check fails and
		// SerializationException is thrown before json is stored.
		if(!_json["Param"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Param = (float)_json["Param"]; 
    
        json = _json;
    }

    /// <summary>
    /// Objects built through this constructor never set json, so it stays null.
    /// </summary>
    public SpMapExtraPoint(float Param ) : base() 
    {
        this.Param = Param;
    }

    public static SpMapExtraPoint DeserializeSpMapExtraPoint(SimpleJSON.JSONNode _json)
    {
        return new SpMapExtraPoint(_json);
    }

    public float Param { get; private set; }
    
    public override int GetTypeId() => __ID__;

    public override void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        base.Resolve(_tables);
    }

    public override void TranslateText(System.Func<string, string, string> translator)
    {
        base.TranslateText(translator);
    }

    public override string ToString()
    {
        return "{ "
        + "Param:" + Param + ","
        + "}";
    }
}
}
