/*
 * Loads AirDropFbx rows from a JSON array, storing each one in a list in file order and in a
 * dictionary keyed by the row's ItemID rather than an ID.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the AirDropFbx rows, both in file order and keyed by ItemID.
/// </summary>
public sealed class TbAirDropFbx
{
    private readonly Dictionary<int, AirDropFbx> _dataMap;
    private readonly List<AirDropFbx> _dataList;
    
    public TbAirDropFbx(JSONNode _json)
    {
        _dataMap = new Dictionary<int, AirDropFbx>();
        _dataList = new List<AirDropFbx>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = AirDropFbx.DeserializeAirDropFbx(_row);
            _dataList.Add(_v);
            // Two rows with the same ItemID make Add throw ArgumentException, which stops
            // construction.
            _dataMap.Add(_v.ItemID, _v);
        }
    }

    /// <summary>
    /// DataMap and DataList return the table's own collections, not copies, so any change made
    /// through them affects every later lookup.
    /// </summary>
    public Dictionary<int, AirDropFbx> DataMap => _dataMap;
    public List<AirDropFbx> DataList => _dataList;

    public AirDropFbx GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public AirDropFbx Get(int key) => _dataMap[key];
    public AirDropFbx this[int key] => _dataMap[key];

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
