/*
 * Keeps all Account rows as a list in JSON order and as a dictionary keyed by ID over the same
 * objects. Resolve and TranslateText pass through to every row in list order.
 */
using System.Collections.Generic;


namespace cfg
{
public sealed class TbAccount
{
    private readonly Dictionary<int, Account> _dataMap;
    private readonly List<Account> _dataList;
    
    public TbAccount(SimpleJSON.JSONNode _json)
    {
        _dataMap = new Dictionary<int, Account>();
        _dataList = new List<Account>();
        
        foreach(SimpleJSON.JSONNode _row in _json.Children)
        {
            Account _v = Account.DeserializeAccount(_row);
            _dataList.Add(_v);
            // Add throws ArgumentException on a duplicate ID, ending the load after that row was
            // already added to _dataList.
            _dataMap.Add(_v.ID, _v);
        }
    }

    /// <summary>
    /// Exposes the live collections directly.
    /// </summary>
    public Dictionary<int, Account> DataMap => _dataMap;
    public List<Account> DataList => _dataList;

    /// <summary>
    /// Returns null for an ID that is not present; Get and the indexer throw KeyNotFoundException
    /// instead.
    /// </summary>
    public Account GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public Account Get(int key) => _dataMap[key];
    public Account this[int key] => _dataMap[key];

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
