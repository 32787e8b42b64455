/*
 * Builds an in-memory FishData table from a JSON array: the constructor deserializes each child
 * node into a row, keeps it in a list and indexes it in a dictionary by its ID. Both collections
 * share the same row objects, so Resolve and TranslateText reach every row once through the list.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the FishData rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbFishData
{
    private readonly Dictionary<int, FishData> _dataMap;
    private readonly List<FishData> _dataList;
    
    public TbFishData(JSONNode _json)
    {
        _dataMap = new Dictionary<int, FishData>();
        _dataList = new List<FishData>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = FishData.DeserializeFishData(_row);
            _dataList.Add(_v);
            // If two rows share an ID, Add throws ArgumentException and construction fails.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, FishData> DataMap => _dataMap;
    public List<FishData> DataList => _dataList;

    public FishData GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public FishData Get(int key) => _dataMap[key];
    public FishData this[int key] => _dataMap[key];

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
