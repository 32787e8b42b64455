/*
 * Reads PvpStore rows from a JSON array into a list that keeps input order and a dictionary keyed
 * by Id that holds the same objects. Resolve and TranslateText pass the shared tables or the
 * translator to every row in turn.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the PvpStore rows, both in file order and keyed by Id.
/// </summary>
public sealed class TbPvpStore
{
    private readonly Dictionary<int, PvpStore> _dataMap;
    private readonly List<PvpStore> _dataList;
    
    public TbPvpStore(JSONNode _json)
    {
        _dataMap = new Dictionary<int, PvpStore>();
        _dataList = new List<PvpStore>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = PvpStore.DeserializePvpStore(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.Id, _v);
        }
    }

    public Dictionary<int, PvpStore> DataMap => _dataMap;
    public List<PvpStore> DataList => _dataList;

    public PvpStore GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    /// <summary>
    /// Throws KeyNotFoundException for an Id with no row, unlike GetOrDefault, which returns null.
    /// </summary>
    public PvpStore Get(int key) => _dataMap[key];
    public PvpStore this[int key] => _dataMap[key];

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
