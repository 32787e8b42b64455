/*
 * Loads ABTestRodPack rows into a list in JSON order and into a dictionary keyed by OldPackID, not
 * by an ID field. Resolve and TranslateText forward to each row in list order.
 */
using System.Collections.Generic;


namespace cfg
{
public sealed class TbABTestRodPack
{
    private readonly Dictionary<int, ABTestRodPack> _dataMap;
    private readonly List<ABTestRodPack> _dataList;
    
    public TbABTestRodPack(SimpleJSON.JSONNode _json)
    {
        _dataMap = new Dictionary<int, ABTestRodPack>();
        _dataList = new List<ABTestRodPack>();
        
        foreach(SimpleJSON.JSONNode _row in _json.Children)
        {
            ABTestRodPack _v = ABTestRodPack.DeserializeABTestRodPack(_row);
            _dataList.Add(_v);
            // Two rows sharing an OldPackID make Add throw ArgumentException. The second row has
            // already been appended to _dataList.
            _dataMap.Add(_v.OldPackID, _v);
        }
    }

    /// <summary>
    /// Callers get the live collections, not copies.
    /// </summary>
    public Dictionary<int, ABTestRodPack> DataMap => _dataMap;
    public List<ABTestRodPack> DataList => _dataList;

    /// <summary>
    /// The key is an OldPackID. Lookup returns null when it is absent, while Get and the indexer
    /// throw KeyNotFoundException.
    /// </summary>
    public ABTestRodPack GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public ABTestRodPack Get(int key) => _dataMap[key];
    public ABTestRodPack this[int key] => _dataMap[key];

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
