/*
 * A FishBuffType variant with no fields of its own. The JSON constructor only passes the node to
 * the base and keeps it in json, and every override defers to the base.
 */
namespace cfg
{
public sealed class SuperEnergyMag :  FishBuffType 
{
    public SimpleJSON.JSONNode json;
    public const int __ID__ = 1642480784;

	public SuperEnergyMag(SimpleJSON.JSONNode _json) : base(_json)
    {
    
        json = _json;
    }

    /// <summary>
    /// json stays null when the object is built here.
    /// </summary>
    public SuperEnergyMag() : base() 
    {
    }

    public static SuperEnergyMag DeserializeSuperEnergyMag(SimpleJSON.JSONNode _json)
    {
        return new SuperEnergyMag(_json);
    }

    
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
    /// The result is always "{ }", since there are no own fields to print.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "}";
    }
}
}
