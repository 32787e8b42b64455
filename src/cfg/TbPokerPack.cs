/*
 * Builds PokerPack rows from each child of a JSON array and keeps them twice, in a list that
 * follows input order and in a dictionary keyed by ID that points to the same objects. Resolve and
 * TranslateText pass the tables or translator to every row.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the PokerPack rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbPokerPack
{
    private readonly Dictionary<int, PokerPack> _dataMap;
    private readonly List<PokerPack> _dataList;
    
    public TbPokerPack(JSONNode _json)
    {
        _dataMap = new Dictionary<int, PokerPack>();
        _dataList = new List<PokerPack>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = PokerPack.DeserializePokerPack(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, PokerPack> DataMap => _dataMap;
    public List<PokerPack> DataList => _dataList;

    public PokerPack GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public PokerPack Get(int key) => _dataMap[key];
    /// <summary>
    /// The indexer behaves like Get and throws for an unknown ID; use GetOrDefault to get null
    /// instead.
    /// </summary>
    public PokerPack this[int key] => _dataMap[key];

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
