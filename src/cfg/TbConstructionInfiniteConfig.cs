/*
 * Wraps a table that must hold exactly one ConstructionInfiniteConfig record and exposes that
 * record's fields as read-only properties. The constructor checks the JSON shape before
 * deserializing element 0, and Resolve and TranslateText pass straight through to the same record.
 */
namespace cfg
{
using SimpleJSON;


/// <summary>
/// One-row table: its single ConstructionInfiniteConfig record, whose fields it forwards.
/// </summary>
public sealed class TbConstructionInfiniteConfig
{
    private readonly ConstructionInfiniteConfig _data;

    public TbConstructionInfiniteConfig(JSONNode _json)
    {
        if (!_json.IsArray) throw new Bright.Serialization.SerializationException();
        // An object rather than an array fails the first check, and an array of zero or two rows
        // fails this one, so _data is never left unset.
        if (_json.Count != 1) throw new Bright.Serialization.SerializationException("table mode=one, but size != 1");
        _data = ConstructionInfiniteConfig.DeserializeConstructionInfiniteConfig(_json[0]);
    }

    /// <summary>
    /// These properties read _data on every access rather than caching values.
    /// </summary>
    public int ResetCost => _data.ResetCost;
    public int BasicCost => _data.BasicCost;
    public float PerfectReturnPoint => _data.PerfectReturnPoint;
    public System.Collections.Generic.List<float> CashMagList => _data.CashMagList;
    public System.Collections.Generic.List<int> GoodRankClamp => _data.GoodRankClamp;
    public System.Collections.Generic.List<int> FantasticRankClamp => _data.FantasticRankClamp;
    public float GoodReturnPoint => _data.GoodReturnPoint;
    public float FantasticReturnPoint => _data.FantasticReturnPoint;
    public float ComboOnceReturnPoint => _data.ComboOnceReturnPoint;
    public int ComboReturnMaxCount => _data.ComboReturnMaxCount;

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
