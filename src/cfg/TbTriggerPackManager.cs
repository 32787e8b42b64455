/*
 * Loads the rows of a trigger-pack table from a JSON array and indexes them by ID. The constructor
 * converts each child node in turn and stores it twice: in a list that keeps source order, and in
 * a dictionary for lookup. Resolve and TranslateText walk the list and hand the tables dictionary
 * or the translator to every row.
 */
namespace cfg
{
using System;
public sealed class TbTriggerPackManager
{
    private readonly System.Collections.Generic.Dictionary<int, cfg.TriggerPackManager> _dataMap;
    private readonly System.Collections.Generic.List<cfg.TriggerPackManager> _dataList;
    
    public TbTriggerPackManager(SimpleJSON.JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.TriggerPackManager>();
        _dataList = new System.Collections.Generic.List<cfg.TriggerPackManager>();
        
        foreach(SimpleJSON.JSONNode _row in _json.Children)
        {
            var _v = cfg.TriggerPackManager.DeserializeTriggerPackManager(_row);
            _dataList.Add(_v);
            // The row is appended to the list before Dictionary.Add runs, and Add throws on a
            // repeated ID. A table with two rows sharing one ID therefore aborts the constructor.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, cfg.TriggerPackManager> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.TriggerPackManager> DataList => _dataList;

    /// <summary>
    /// A missing key yields null here, while Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public TriggerPackManager GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public TriggerPackManager Get(int key) => _dataMap[key];
    public TriggerPackManager this[int key] => _dataMap[key];

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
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
