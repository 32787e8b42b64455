/*
 * Loads ConstructionArea rows from a JSON array and keeps each row in two views that share the
 * same objects: a list in source order and a map from ID. Callers look rows up by ID. Resolve and
 * TranslateText pass the shared tables dictionary and a translator down to every row.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the ConstructionArea rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbConstructionArea
{
    private readonly Dictionary<int, ConstructionArea> _dataMap;
    private readonly List<ConstructionArea> _dataList;
    
    public TbConstructionArea(JSONNode _json)
    {
        _dataMap = new Dictionary<int, ConstructionArea>();
        _dataList = new List<ConstructionArea>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = ConstructionArea.DeserializeConstructionArea(_row);
            _dataList.Add(_v);
            // Dictionary.Add throws on a repeated ID, so two rows with ID 7 abort construction.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, ConstructionArea> DataMap => _dataMap;
    public List<ConstructionArea> DataList => _dataList;

    public ConstructionArea GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public ConstructionArea Get(int key) => _dataMap[key];
    public ConstructionArea this[int key] => _dataMap[key];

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
