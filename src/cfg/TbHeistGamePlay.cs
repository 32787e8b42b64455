/*
 * Turns a JSON array into HeistGamePlay rows, storing each in a list and indexing it by ID in a
 * dictionary. The constructor fills both in one pass; afterwards Resolve and TranslateText walk
 * the list and forward to each row, and the lookup members read the dictionary.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the HeistGamePlay rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbHeistGamePlay
{
    private readonly Dictionary<int, HeistGamePlay> _dataMap;
    private readonly List<HeistGamePlay> _dataList;
    
    public TbHeistGamePlay(JSONNode _json)
    {
        _dataMap = new Dictionary<int, HeistGamePlay>();
        _dataList = new List<HeistGamePlay>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = HeistGamePlay.DeserializeHeistGamePlay(_row);
            _dataList.Add(_v);
            // For input rows with IDs 1, 2, 2 the third Add throws ArgumentException and no table
            // is built.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, HeistGamePlay> DataMap => _dataMap;
    public List<HeistGamePlay> DataList => _dataList;

    public HeistGamePlay GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public HeistGamePlay Get(int key) => _dataMap[key];
    public HeistGamePlay this[int key] => _dataMap[key];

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
