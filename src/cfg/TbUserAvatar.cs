/*
 * Builds the avatar table from a JSON array. Each child node becomes one UserAvatar that is kept
 * in source order in DataList and keyed by its ID in DataMap. Resolve and TranslateText forward to
 * every row in list order.
 */
namespace cfg
{
using System;
public sealed class TbUserAvatar
{
    private readonly System.Collections.Generic.Dictionary<int, cfg.UserAvatar> _dataMap;
    private readonly System.Collections.Generic.List<cfg.UserAvatar> _dataList;
    
    public TbUserAvatar(SimpleJSON.JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, cfg.UserAvatar>();
        _dataList = new System.Collections.Generic.List<cfg.UserAvatar>();
        
        foreach(SimpleJSON.JSONNode _row in _json.Children)
        {
            var _v = cfg.UserAvatar.DeserializeUserAvatar(_row);
            _dataList.Add(_v);
            // Two rows with the same ID make Dictionary.Add throw, so loading stops at the second
            // one.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, cfg.UserAvatar> DataMap => _dataMap;
    public System.Collections.Generic.List<cfg.UserAvatar> DataList => _dataList;

    /// <summary>
    /// Returns null for an absent ID; Get and the indexer throw instead.
    /// </summary>
    public UserAvatar GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public UserAvatar Get(int key) => _dataMap[key];
    public UserAvatar this[int key] => _dataMap[key];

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
