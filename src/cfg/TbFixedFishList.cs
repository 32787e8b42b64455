/*
 * Loads FixedFishList rows from the children of a JSON node, storing them in an insertion-ordered
 * list and an ID-keyed dictionary, and forwards Resolve and TranslateText to each row.
 */
namespace cfg
{
public sealed class TbFixedFishList
{
    private readonly System.Collections.Generic.Dictionary<int, FixedFishList> _dataMap;
    private readonly System.Collections.Generic.List<FixedFishList> _dataList;
    
    public TbFixedFishList(SimpleJSON.JSONNode _json) 
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, FixedFishList>();
        _dataList = new System.Collections.Generic.List<FixedFishList>();
        
        // An empty array yields an empty table: lookups then return null from GetOrDefault and
        // throw from Get or the indexer.
        foreach(SimpleJSON.JSONNode _row in _json.Children)
        {
            FixedFishList _v = FixedFishList.DeserializeFixedFishList(_row);
            _dataList.Add(_v);
            // The list add comes first, so list order follows the JSON, whereas dictionary
            // enumeration order is not guaranteed to.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, FixedFishList> DataMap => _dataMap;
    public System.Collections.Generic.List<FixedFishList> DataList => _dataList;

    public FixedFishList GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public FixedFishList Get(int key) => _dataMap[key];
    public FixedFishList this[int key] => _dataMap[key];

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
