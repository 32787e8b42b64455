/*
 * Creates Pack rows from a JSON array node, storing each in input order and in a dictionary keyed
 * by ID. Lookups use the dictionary; Resolve and TranslateText iterate the list and pass the
 * tables dictionary or translator to each row.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the Pack rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbPack
{
    private readonly Dictionary<int, Pack> _dataMap;
    private readonly List<Pack> _dataList;
    
    public TbPack(JSONNode _json)
    {
        _dataMap = new Dictionary<int, Pack>();
        _dataList = new List<Pack>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = Pack.DeserializePack(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, Pack> DataMap => _dataMap;
    public List<Pack> DataList => _dataList;

    public Pack GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public Pack Get(int key) => _dataMap[key];
    /// <summary>
    /// Throws KeyNotFoundException for an absent ID, matching Get.
    /// </summary>
    public Pack this[int key] => _dataMap[key];

    /// <summary>
    /// Every row receives the same tables dictionary instance.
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
