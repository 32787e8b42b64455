/*
 * Reads ConstructionHeightEvent rows from JSON into a list in source order and a map keyed by each
 * row's Height rather than an ID. Resolving references and translating text are left to the row
 * objects, which are visited in list order.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the ConstructionHeightEvent rows, both in file order and keyed by Height.
/// </summary>
public sealed class TbConstructionHeightEvent
{
    private readonly Dictionary<int, ConstructionHeightEvent> _dataMap;
    private readonly List<ConstructionHeightEvent> _dataList;
    
    public TbConstructionHeightEvent(JSONNode _json)
    {
        _dataMap = new Dictionary<int, ConstructionHeightEvent>();
        _dataList = new List<ConstructionHeightEvent>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = ConstructionHeightEvent.DeserializeConstructionHeightEvent(_row);
            _dataList.Add(_v);
            // Height is the key, so two rows sharing a height make Dictionary.Add throw and
            // construction fails; an empty array just gives empty collections.
            _dataMap.Add(_v.Height, _v);
        }
    }

    public Dictionary<int, ConstructionHeightEvent> DataMap => _dataMap;
    public List<ConstructionHeightEvent> DataList => _dataList;

    public ConstructionHeightEvent GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public ConstructionHeightEvent Get(int key) => _dataMap[key];
    public ConstructionHeightEvent this[int key] => _dataMap[key];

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
