/*
 * Loads AquariumEgg rows from a JSON array into a list in file order and a dictionary keyed by ID,
 * with lookups and per-row Resolve and TranslateText.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the AquariumEgg rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbAquariumEgg
{
    private readonly Dictionary<int, AquariumEgg> _dataMap;
    private readonly List<AquariumEgg> _dataList;
    
    public TbAquariumEgg(JSONNode _json)
    {
        _dataMap = new Dictionary<int, AquariumEgg>();
        _dataList = new List<AquariumEgg>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = AquariumEgg.DeserializeAquariumEgg(_row);
            _dataList.Add(_v);
            // Every row is added to both collections, and a repeated ID makes Add throw during
            // construction.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, AquariumEgg> DataMap => _dataMap;
    public List<AquariumEgg> DataList => _dataList;

    /// <summary>
    /// Returns null for an unknown ID, while Get and the indexer throw KeyNotFoundException.
    /// </summary>
    public AquariumEgg GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public AquariumEgg Get(int key) => _dataMap[key];
    public AquariumEgg this[int key] => _dataMap[key];

    public void Resolve(Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
    }

    /// <summary>
    /// Rows are translated in list order, and each row replaces its own text in place.
    /// </summary>
    public void TranslateText(System.Func<string, string, string> translator)
    {
        foreach(var v in _dataList)
        {
            v.TranslateText(translator);
        }
    }
}

}
