/*
 * Loads AirDropGameplay rows from a JSON array into a list in file order and a dictionary keyed by
 * ID, and passes Resolve and TranslateText on to each row.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the AirDropGameplay rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbAirDropGameplay
{
    private readonly Dictionary<int, AirDropGameplay> _dataMap;
    private readonly List<AirDropGameplay> _dataList;
    
    public TbAirDropGameplay(JSONNode _json)
    {
        _dataMap = new Dictionary<int, AirDropGameplay>();
        _dataList = new List<AirDropGameplay>();
        
        foreach(JSONNode _row in _json.Children)
        {
            // Each row is parsed before it is stored, so a row that fails to deserialize throws
            // and no table is built.
            var _v = AirDropGameplay.DeserializeAirDropGameplay(_row);
            _dataList.Add(_v);
            // A repeated ID makes Add throw.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, AirDropGameplay> DataMap => _dataMap;
    public List<AirDropGameplay> DataList => _dataList;

    public AirDropGameplay GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public AirDropGameplay Get(int key) => _dataMap[key];
    /// <summary>
    /// The indexer behaves the same as Get and throws for a missing key.
    /// </summary>
    public AirDropGameplay this[int key] => _dataMap[key];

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
