/*
 * Reads a JSON array into PokerNumberProb rows, holding each row in a list in input order and, as
 * the same object, in a dictionary keyed by ID. Resolve and TranslateText loop over the list so
 * every row receives the shared tables or the translator.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the PokerNumberProb rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbPokerNumberProb
{
    private readonly Dictionary<int, PokerNumberProb> _dataMap;
    private readonly List<PokerNumberProb> _dataList;
    
    public TbPokerNumberProb(JSONNode _json)
    {
        _dataMap = new Dictionary<int, PokerNumberProb>();
        _dataList = new List<PokerNumberProb>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = PokerNumberProb.DeserializePokerNumberProb(_row);
            _dataList.Add(_v);
            // Add rather than the indexer: a second row with an existing ID throws
            // ArgumentException instead of replacing the first.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, PokerNumberProb> DataMap => _dataMap;
    public List<PokerNumberProb> DataList => _dataList;

    public PokerNumberProb GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public PokerNumberProb Get(int key) => _dataMap[key];
    public PokerNumberProb this[int key] => _dataMap[key];

    public void Resolve(Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        foreach(var v in _dataList)
        {
            v.TranslateText(translator);
        }
    }
}

}
