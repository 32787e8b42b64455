/*
 * Wraps a table that must contain exactly one ConstuctionInfiniteConfig row, and exposes that
 * row's fields directly. The constructor requires a JSON array with a count of exactly one and
 * throws SerializationException otherwise. Resolve and TranslateText are passed on to the single
 * row.
 */
namespace cfg
{
using Bright.Serialization;
using SimpleJSON;

public sealed partial class TbConstuctionInfiniteConfig
{
    private readonly ConstuctionInfiniteConfig _data;
    public TbConstuctionInfiniteConfig(JSONNode _json)
    {
        if (!_json.IsArray) throw new SerializationException();
        // An empty array and an array of two or more rows both fail here, so _data is never null
        // once construction succeeds.
        if(_json.Count != 1) throw new SerializationException("table mode=one, but size != 1");
        _data = ConstuctionInfiniteConfig.DeserializeConstuctionInfiniteConfig(_json[0]);
    }
    /// <summary>
    /// Read-only pass-throughs, so callers use the table without reaching the row object.
    /// </summary>
    public int ResetCost => _data.ResetCost;
    public int BasicCost => _data.BasicCost;
    public float PerfectReturnPoint => _data.PerfectReturnPoint;
    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        _data.Resolve(_tables);
    }
    public void TranslateText(System.Func<string, string, string> translator)
    {
        _data.TranslateText(translator);
    }
    
}
}
