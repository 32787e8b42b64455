/*
 * Reads the wheel drop table from a JSON array into an ordered list and an ID-keyed dictionary
 * holding the same objects. The Resolve and TranslateText passes delegate to each row in array
 * order.
 */
namespace cfg
{
using System;
public sealed class TbWheelDrop
{
    private readonly System.Collections.Generic.Dictionary<int, cfg.WheelDrop> _dataMap;
    private readonly System.Collections.Generic.List<cfg.WheelDrop> _dataList;
    
    public TbWheelDrop(SimpleJSON.JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.WheelDrop>();
        _dataList = new System.Collections.Generic.List<cfg.WheelDrop>();
        
        foreach(SimpleJSON.JSONNode _row in _json.Children)
        {
            var _v = cfg.WheelDrop.DeserializeWheelDrop(_row);
            _dataList.Add(_v);
            // IDs must be unique, because Add throws on a second row with an existing ID.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, cfg.WheelDrop> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.WheelDrop> DataList => _dataList;

    /// <summary>
    /// Gives null for an unknown ID, whereas Get and the indexer throw.
    /// </summary>
    public WheelDrop GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public WheelDrop Get(int key) => _dataMap[key];
    public WheelDrop this[int key] => _dataMap[key];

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
