/*
 * Builds PvpEventCycleItem rows from the children of a JSON array, keeping input order in a list
 * and indexing the same objects by ID in a dictionary. Resolve and TranslateText visit each row in
 * list order with the shared tables or the translator.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the PvpEventCycleItem rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbPvpEventCycleItem
{
    private readonly Dictionary<int, PvpEventCycleItem> _dataMap;
    private readonly List<PvpEventCycleItem> _dataList;
    
    public TbPvpEventCycleItem(JSONNode _json)
    {
        _dataMap = new Dictionary<int, PvpEventCycleItem>();
        _dataList = new List<PvpEventCycleItem>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = PvpEventCycleItem.DeserializePvpEventCycleItem(_row);
            _dataList.Add(_v);
            // Dictionary.Add rejects a repeated ID with ArgumentException, so the constructor
            // fails rather than dropping or overwriting a row.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, PvpEventCycleItem> DataMap => _dataMap;
    public List<PvpEventCycleItem> DataList => _dataList;

    public PvpEventCycleItem GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public PvpEventCycleItem Get(int key) => _dataMap[key];
    public PvpEventCycleItem this[int key] => _dataMap[key];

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
