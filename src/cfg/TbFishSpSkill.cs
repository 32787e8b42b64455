/*
 * Deserializes each child of the JSON root into a FishSpSkill, keeping rows in an ordered list for
 * iteration and in a dictionary keyed by ID for lookup; Resolve and TranslateText apply to every
 * row in list order.
 */
namespace cfg
{
public sealed class TbFishSpSkill
{
    private readonly System.Collections.Generic.Dictionary<int, FishSpSkill> _dataMap;
    private readonly System.Collections.Generic.List<FishSpSkill> _dataList;
    
    public TbFishSpSkill(SimpleJSON.JSONNode _json) 
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, FishSpSkill>();
        _dataList = new System.Collections.Generic.List<FishSpSkill>();
        
        foreach(SimpleJSON.JSONNode _row in _json.Children)
        {
            FishSpSkill _v = FishSpSkill.DeserializeFishSpSkill(_row);
            _dataList.Add(_v);
            // A duplicate ID makes Dictionary.Add throw, which ends construction.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, FishSpSkill> DataMap => _dataMap;
    public System.Collections.Generic.List<FishSpSkill> DataList => _dataList;

    /// <summary>
    /// Use GetOrDefault when a missing ID is expected; it yields null, while Get and the indexer
    /// throw KeyNotFoundException.
    /// </summary>
    public FishSpSkill GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public FishSpSkill Get(int key) => _dataMap[key];
    public FishSpSkill this[int key] => _dataMap[key];

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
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
