/*
 * Loads AlbumExchange rows from a JSON array into a list in file order and a dictionary keyed by
 * ID, and passes Resolve and TranslateText on to every row.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the AlbumExchange rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbAlbumExchange
{
    private readonly Dictionary<int, AlbumExchange> _dataMap;
    private readonly List<AlbumExchange> _dataList;
    
    public TbAlbumExchange(JSONNode _json)
    {
        _dataMap = new Dictionary<int, AlbumExchange>();
        _dataList = new List<AlbumExchange>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = AlbumExchange.DeserializeAlbumExchange(_row);
            _dataList.Add(_v);
            // Add throws ArgumentException on a repeated ID, which ends the load.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, AlbumExchange> DataMap => _dataMap;
    public List<AlbumExchange> DataList => _dataList;

    /// <summary>
    /// GetOrDefault is the lookup that does not throw: it returns null when the ID is absent.
    /// </summary>
    public AlbumExchange GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public AlbumExchange Get(int key) => _dataMap[key];
    public AlbumExchange this[int key] => _dataMap[key];

    public void Resolve(Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
    }

    /// <summary>
    /// The same translator goes to every row in list order. DataMap holds the same row objects, so
    /// lookups through it see the translated text too.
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
