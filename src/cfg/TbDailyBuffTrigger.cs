/*
 * Builds an in-memory table of DailyBuffTrigger rows from JSON, indexed by the integer Day field,
 * and exposes both insertion-ordered and keyed access.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


public sealed class TbDailyBuffTrigger
{
    private readonly Dictionary<int, DailyBuffTrigger> _dataMap;
    private readonly List<DailyBuffTrigger> _dataList;
    
    public TbDailyBuffTrigger(JSONNode _json)
    {
        _dataMap = new Dictionary<int, DailyBuffTrigger>();
        _dataList = new List<DailyBuffTrigger>();
        
        foreach(JSONNode _row in _json.Children)
        {
            DailyBuffTrigger _v = DailyBuffTrigger.DeserializeDailyBuffTrigger(_row);
            _dataList.Add(_v);
            // Rows are listed before they are mapped; a duplicate Day throws here, aborting
            // construction.
            _dataMap.Add(_v.Day, _v);
        }
    }

    public Dictionary<int, DailyBuffTrigger> DataMap => _dataMap;
    public List<DailyBuffTrigger> DataList => _dataList;

    /// <summary>
    /// Returns null for a missing day, whereas Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public DailyBuffTrigger GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public DailyBuffTrigger Get(int key) => _dataMap[key];
    public DailyBuffTrigger this[int key] => _dataMap[key];

    /// <summary>
    /// Forwards the same tables dictionary to each row in list order.
    /// </summary>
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
