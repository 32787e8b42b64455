/*
 * A FishBuffType variant holding a single float CashBonus, read after the base constructor has
 * handled the same node. Resolve and TranslateText simply forward to the base.
 */
namespace cfg
{
public sealed class SuperHunt :  FishBuffType 
{
    public const int __ID__ = 1670764942;

	public SuperHunt(SimpleJSON.JSONNode _json) : base(_json)
    {
		// If "CashBonus" is absent or not a number, construction fails with
		// SerializationException.
		if(!_json["CashBonus"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  CashBonus = (float)_json["CashBonus"]; 
    
    }

    public SuperHunt(float CashBonus ) : base() 
    {
        this.CashBonus = CashBonus;
    }

    public static SuperHunt DeserializeSuperHunt(SimpleJSON.JSONNode _json)
    {
        return new SuperHunt(_json);
    }

    public float CashBonus { get; private set; }
    
    public override int GetTypeId() => __ID__;

    public override void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        base.Resolve(_tables);
    }

    public override void TranslateText(System.Func<string, string, string> translator)
    {
        base.TranslateText(translator);
    }

    /// <summary>
    /// Base fields are left out, so a bonus of 2 prints as "{ CashBonus:2,}".
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "CashBonus:" + CashBonus + ","
        + "}";
    }
}
}
