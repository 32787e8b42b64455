/*
 * Fills a list and an ID-keyed dictionary with BombInit rows deserialized from a JSON node's
 * children. The dictionary serves Get, GetOrDefault and the indexer, and the list drives Resolve
 * and TranslateText so those passes follow input order.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the BombInit rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbBombInit
{
    private readonly Dictionary<int, BombInit> _dataMap;
    private readonly List<BombInit> _dataList;
    
    public TbBombInit(JSONNode _json)
    {
        _dataMap = new Dictionary<int, BombInit>();
        _dataList = new List<BombInit>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = BombInit.DeserializeBombInit(_row);
            _dataList.Add(_v);
            // The list entry is added before the dictionary entry, so if Add throws on a duplicate
            // ID the constructor fails and the partly filled table is never returned.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, BombInit> DataMap => _dataMap;
    public List<BombInit> DataList => _dataList;

    public BombInit GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public BombInit Get(int key) => _dataMap[key];
    public BombInit this[int key] => _dataMap[key];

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
