/*
 * Loads the daily task rows from JSON into both a list in file order and a dictionary keyed by
 * Day. Lookups go through the dictionary, while Resolve and TranslateText walk the list. The
 * constructor builds every row in turn; a row that fails to parse, or a repeated Day, throws and
 * stops the table from loading.
 */
namespace cfg
{
using Bright.Serialization;
using SimpleJSON;

public sealed partial class TbDailyTask
{
    private readonly System.Collections.Generic.Dictionary<int, DailyTask> _dataMap;
    private readonly System.Collections.Generic.List<DailyTask> _dataList;
    
    public TbDailyTask(JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, DailyTask>();
        _dataList = new System.Collections.Generic.List<DailyTask>();
        
        // Iterates the node's children without first checking that it is an array.
        foreach(JSONNode _row in _json.Children)
        {
            DailyTask _v = DailyTask.DeserializeDailyTask(_row);
            _dataList.Add(_v);
            // Dictionary.Add throws ArgumentException on a repeated Day; by then the row has
            // already been added to _dataList.
            _dataMap.Add(_v.Day, _v);
        }
    }
    
    /// <summary>
    /// Both collections are returned live, not copied, so changes made through them affect the
    /// table.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, DailyTask> DataMap => _dataMap;
    public System.Collections.Generic.List<DailyTask> DataList => _dataList;

    /// <summary>
    /// Returns null for a missing Day, while Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public DailyTask GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public DailyTask Get(int key) => _dataMap[key];
    public DailyTask this[int key]  => _dataMap[key];

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        foreach(var _v in _dataList)
        {
            _v.Resolve(_tables);
        }
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        foreach(var _v in _dataList)
        {
            _v.TranslateText(translator);
        }
    }
}
}
