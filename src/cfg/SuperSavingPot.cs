/*
 * A FishBuffType variant with one float Param, read after the base constructor has used the same
 * node. The node is kept in json only when built from JSON, and ToString shows Param alone.
 */
namespace cfg
{
public sealed class SuperSavingPot :  FishBuffType 
{
    public SimpleJSON.JSONNode json;
    public const int __ID__ = -1417813024;

	public SuperSavingPot(SimpleJSON.JSONNode _json) : base(_json)
    {
		// If "Param" is absent or not numeric, the constructor throws before json is assigned.
		if(!_json["Param"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Param = (float)_json["Param"]; 
    
        json = _json;
    }

    /// <summary>
    /// Never sets json, so it remains null for objects made this way.
    /// </summary>
    public SuperSavingPot(float Param ) : base() 
    {
        this.Param = Param;
    }

    public static SuperSavingPot DeserializeSuperSavingPot(SimpleJSON.JSONNode _json)
    {
        return new SuperSavingPot(_json);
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
