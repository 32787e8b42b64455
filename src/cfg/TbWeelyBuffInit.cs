/*
 * Builds the weekly buff table from a JSON array. Unlike tables keyed by ID, rows here are indexed
 * by their Day value. The list keeps array order, and the Resolve and TranslateText passes run
 * over that list.
 */
namespace cfg
{
using System;
public sealed class TbWeelyBuffInit
{
    private readonly System.Collections.Generic.Dictionary<int, cfg.WeelyBuffInit> _dataMap;
    private readonly System.Collections.Generic.List<cfg.WeelyBuffInit> _dataList;
    
    public TbWeelyBuffInit(SimpleJSON.JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.WeelyBuffInit>();
        _dataList = new System.Collections.Generic.List<cfg.WeelyBuffInit>();
        
        foreach(SimpleJSON.JSONNode _row in _json.Children)
        {
            var _v = cfg.WeelyBuffInit.DeserializeWeelyBuffInit(_row);
            _dataList.Add(_v);
            // The key is Day, so every int passed to GetOrDefault, Get or the indexer is a Day
            // value. Two rows with the same Day make Dictionary.Add throw.
            _dataMap.Add(_v.Day, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, cfg.WeelyBuffInit> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.WeelyBuffInit> DataList => _dataList;

    /// <summary>
    /// An absent Day yields null rather than the exception Get raises.
    /// </summary>
    public WeelyBuffInit GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public WeelyBuffInit Get(int key) => _dataMap[key];
    public WeelyBuffInit this[int key] => _dataMap[key];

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
