/*
 * Reads a JSON array of FishHuntInit rows, deserializing each child with
 * FishHuntInit.DeserializeFishHuntInit and recording it both in order and by ID. The dictionary
 * serves the three lookup members, while Resolve and TranslateText iterate the list so every row
 * receives the call exactly once.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the FishHuntInit rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbFishHuntInit
{
    private readonly Dictionary<int, FishHuntInit> _dataMap;
    private readonly List<FishHuntInit> _dataList;
    
    public TbFishHuntInit(JSONNode _json)
    {
        _dataMap = new Dictionary<int, FishHuntInit>();
        _dataList = new List<FishHuntInit>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = FishHuntInit.DeserializeFishHuntInit(_row);
            _dataList.Add(_v);
            // The list Add runs first, but a duplicate ID still aborts the constructor with
            // ArgumentException, so no partial table is returned.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, FishHuntInit> DataMap => _dataMap;
    public List<FishHuntInit> DataList => _dataList;

    public FishHuntInit GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public FishHuntInit Get(int key) => _dataMap[key];
    public FishHuntInit this[int key] => _dataMap[key];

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
