/*
 * A FishBuffType variant whose one own value, the float CashBonus, is read after the base
 * constructor runs on the same node. Every override defers to the base.
 */
namespace cfg
{
public sealed class SuperRob :  FishBuffType 
{
    public const int __ID__ = -1608662934;

	public SuperRob(SimpleJSON.JSONNode _json) : base(_json)
    {
		// If "CashBonus" is absent or not numeric, SerializationException is thrown.
		if(!_json["CashBonus"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  CashBonus = (float)_json["CashBonus"]; 
    
    }

    public SuperRob(float CashBonus ) : base() 
    {
        this.CashBonus = CashBonus;
    }

    public static SuperRob DeserializeSuperRob(SimpleJSON.JSONNode _json)
    {
        return new SuperRob(_json);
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
    /// Shows only CashBonus, for example "{ CashBonus:0.5,}".
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "CashBonus:" + CashBonus + ","
        + "}";
    }
}
}
