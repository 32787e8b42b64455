/*
 * Turns each child of a JSON node into an AquariumFish and stores that one object in both a list
 * and an ID-keyed dictionary, so both views share the same rows. Resolve and TranslateText then
 * walk the list in order, handing every row the shared table map or the translator.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the AquariumFish rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbAquariumFish
{
    private readonly Dictionary<int, AquariumFish> _dataMap;
    private readonly List<AquariumFish> _dataList;
    
    public TbAquariumFish(JSONNode _json)
    {
        _dataMap = new Dictionary<int, AquariumFish>();
        _dataList = new List<AquariumFish>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = AquariumFish.DeserializeAquariumFish(_row);
            _dataList.Add(_v);
            // Dictionary.Add throws on a repeated ID, so two rows with ID 7 abort construction
            // instead of one silently replacing the other.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, AquariumFish> DataMap => _dataMap;
    public List<AquariumFish> DataList => _dataList;

    public AquariumFish GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public AquariumFish Get(int key) => _dataMap[key];
    public AquariumFish this[int key] => _dataMap[key];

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
