/*
 * Reads the VIP level table from a JSON array into an ordered list plus an ID-keyed dictionary
 * that share the same row objects. Lookups go through the dictionary. Resolve and TranslateText
 * visit the rows in their original array order.
 */
namespace cfg
{
using System;
public sealed class TbVipLevel
{
    private readonly System.Collections.Generic.Dictionary<int, cfg.VipLevel> _dataMap;
    private readonly System.Collections.Generic.List<cfg.VipLevel> _dataList;
    
    public TbVipLevel(SimpleJSON.JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.VipLevel>();
        _dataList = new System.Collections.Generic.List<cfg.VipLevel>();
        
        foreach(SimpleJSON.JSONNode _row in _json.Children)
        {
            var _v = cfg.VipLevel.DeserializeVipLevel(_row);
            _dataList.Add(_v);
            // A repeated ID makes Add throw; the offending row is already in the list by then.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, cfg.VipLevel> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.VipLevel> DataList => _dataList;

    /// <summary>
    /// A missing level ID gives null here, while Get and the indexer throw.
    /// </summary>
    public VipLevel GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public VipLevel Get(int key) => _dataMap[key];
    public VipLevel this[int key] => _dataMap[key];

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
