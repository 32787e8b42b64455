/*
 * Defines a FishingEventType subclass that adds no fields: both constructors only run the base
 * one, Resolve and TranslateText defer to the base class, and GetTypeId returns its own constant.
 * ToString always returns "{ }" and shows no base fields.
 */
namespace cfg
{
public sealed class Forever : cfg.FishingEventType
{
    public SimpleJSON.JSONNode json;

    public Forever(SimpleJSON.JSONNode _json)  : base(_json) 
    {
        json = _json;
    }

    public Forever() : base() {
    }

    public static Forever DeserializeForever(SimpleJSON.JSONNode _json)
    {
        return new cfg.Forever(_json);
    }

   
    public const int __ID__ = 986990919;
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
        + "}";
    }
}

}
