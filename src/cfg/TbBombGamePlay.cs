/*
 * Deserializes BombGamePlay rows from the children of a JSON node into a list kept in input order
 * and a dictionary keyed by ID, both holding the same objects. Resolve then hands the shared table
 * map to every row, and TranslateText hands every row the translator function.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the BombGamePlay rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbBombGamePlay
{
    private readonly Dictionary<int, BombGamePlay> _dataMap;
    private readonly List<BombGamePlay> _dataList;
    
    public TbBombGamePlay(JSONNode _json)
    {
        _dataMap = new Dictionary<int, BombGamePlay>();
        _dataList = new List<BombGamePlay>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = BombGamePlay.DeserializeBombGamePlay(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, BombGamePlay> DataMap => _dataMap;
    public List<BombGamePlay> DataList => _dataList;

    /// <summary>
    /// TryGetValue keeps a missing ID from throwing; for example, with IDs 10 and 20 loaded,
    /// GetOrDefault(15) returns null.
    /// </summary>
    public BombGamePlay GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public BombGamePlay Get(int key) => _dataMap[key];
    public BombGamePlay this[int key] => _dataMap[key];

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
