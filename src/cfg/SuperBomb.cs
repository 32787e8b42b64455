/*
 * A FishBuffType variant carrying one float CashBonus. The base constructor reads the shared node
 * first, then CashBonus is checked and read. Unlike some sibling variants, it keeps no copy of the
 * node.
 */
namespace cfg
{
public sealed class SuperBomb :  FishBuffType 
{
    public const int __ID__ = 1670580381;

	public SuperBomb(SimpleJSON.JSONNode _json) : base(_json)
    {
		// If "CashBonus" is absent or not a number, SerializationException is thrown.
		if(!_json["CashBonus"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  CashBonus = (float)_json["CashBonus"]; 
    
    }

    public SuperBomb(float CashBonus ) : base() 
    {
        this.CashBonus = CashBonus;
    }

    public static SuperBomb DeserializeSuperBomb(SimpleJSON.JSONNode _json)
    {
        return new SuperBomb(_json);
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
    /// Prints only CashBonus and no base fields, for example "{ CashBonus:1.5,}".
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "CashBonus:" + CashBonus + ","
        + "}";
    }
}
}
