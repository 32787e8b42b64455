/*
 * Loads every AirDrop row from a JSON array into a list kept in file order and a dictionary keyed
 * by ID. It then offers lookups and passes Resolve and TranslateText on to each row in list order.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the AirDrop rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbAirDrop
{
    private readonly Dictionary<int, AirDrop> _dataMap;
    private readonly List<AirDrop> _dataList;
    
    public TbAirDrop(JSONNode _json)
    {
        _dataMap = new Dictionary<int, AirDrop>();
        _dataList = new List<AirDrop>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = AirDrop.DeserializeAirDrop(_row);
            _dataList.Add(_v);
            // Dictionary.Add throws on a repeated ID, so one duplicate stops the whole table from
            // loading.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, AirDrop> DataMap => _dataMap;
    public List<AirDrop> DataList => _dataList;

    /// <summary>
    /// GetOrDefault returns null for an unknown key, while Get and the indexer throw
    /// KeyNotFoundException.
    /// </summary>
    public AirDrop GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public AirDrop Get(int key) => _dataMap[key];
    public AirDrop this[int key] => _dataMap[key];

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
