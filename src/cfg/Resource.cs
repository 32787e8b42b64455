/*
 * Resource extends DiggingItemProp with a numeric ItemID and Param. The JSON constructor passes
 * the node to the base first, then requires both fields to be JSON numbers. Resolve and
 * TranslateText only pass through to the base class.
 */
namespace cfg
{
public sealed class Resource :  DiggingItemProp 
{
    public Resource(SimpleJSON.JSONNode _json) : base(_json)
    {
        if(!_json["ItemID"].IsNumber) { throw new Bright.Serialization.SerializationException(); } ItemID = (int)_json["ItemID"];
        if(!_json["Param"].IsNumber) { throw new Bright.Serialization.SerializationException(); } Param = (int)_json["Param"];
        json = _json;
    }

    public Resource(int ItemID, int Param )
    {
        this.ItemID = ItemID;
        this.Param = Param;
    }

    public static Resource DeserializeResource(SimpleJSON.JSONNode _json)
    {
        return new Resource(_json);
    }

    public int ItemID { get; private set; }
    public int Param { get; private set; }

    public SimpleJSON.JSONNode json;
    public const int __ID__ = -276420562;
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
        // Every field is followed by a comma, including the last, so ItemID 5 and Param 2 give "{
        // ItemID:5,Param:2,}".
        return "{ "
        + "ItemID:" + ItemID + ","
        + "Param:" + Param + ","
        + "}";
    }
}
}
