/*
 * Deserializes each child of a JSON array into a RodEnhancement, storing it in a list that keeps
 * input order and in a dictionary under its ID. Resolve and TranslateText run across the list so
 * every row receives the shared tables or the translator.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the RodEnhancement rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbRodEnhancement
{
    private readonly Dictionary<int, RodEnhancement> _dataMap;
    private readonly List<RodEnhancement> _dataList;
    
    public TbRodEnhancement(JSONNode _json)
    {
        _dataMap = new Dictionary<int, RodEnhancement>();
        _dataList = new List<RodEnhancement>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = RodEnhancement.DeserializeRodEnhancement(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, RodEnhancement> DataMap => _dataMap;
    /// <summary>
    /// These return the same collection instances the class fills, not copies; changes made through
    /// them affect later lookups and loops.
    /// </summary>
    public List<RodEnhancement> DataList => _dataList;

    public RodEnhancement GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public RodEnhancement Get(int key) => _dataMap[key];
    public RodEnhancement this[int key] => _dataMap[key];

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
