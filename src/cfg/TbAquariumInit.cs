/*
 * Builds AquariumInit rows from the children of a JSON node, keeping each deserialized row in a
 * list and in a dictionary keyed by its Count value. Lookups go through the dictionary, while
 * Resolve and TranslateText forward to every row in list order.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the AquariumInit rows, both in file order and keyed by Count.
/// </summary>
public sealed class TbAquariumInit
{
    private readonly Dictionary<int, AquariumInit> _dataMap;
    private readonly List<AquariumInit> _dataList;
    
    public TbAquariumInit(JSONNode _json)
    {
        _dataMap = new Dictionary<int, AquariumInit>();
        _dataList = new List<AquariumInit>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = AquariumInit.DeserializeAquariumInit(_row);
            _dataList.Add(_v);
            // Two rows sharing a Count make Add throw, so a finished table always has as many map
            // entries as list items.
            _dataMap.Add(_v.Count, _v);
        }
    }

    public Dictionary<int, AquariumInit> DataMap => _dataMap;
    public List<AquariumInit> DataList => _dataList;

    /// <summary>
    /// A missing Count yields null here, while Get and the indexer throw KeyNotFoundException for
    /// the same key.
    /// </summary>
    public AquariumInit GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public AquariumInit Get(int key) => _dataMap[key];
    public AquariumInit this[int key] => _dataMap[key];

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
