/*
 * Loads Album rows from a JSON array into a list in file order and a dictionary keyed by ID, with
 * lookups and per-row Resolve and TranslateText.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the Album rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbAlbum
{
    private readonly Dictionary<int, Album> _dataMap;
    private readonly List<Album> _dataList;
    
    public TbAlbum(JSONNode _json)
    {
        _dataMap = new Dictionary<int, Album>();
        _dataList = new List<Album>();
        
        // The children of the JSON node are visited in order, so DataList keeps the file's row
        // order. An empty array gives an empty table.
        foreach(JSONNode _row in _json.Children)
        {
            var _v = Album.DeserializeAlbum(_row);
            _dataList.Add(_v);
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, Album> DataMap => _dataMap;
    public List<Album> DataList => _dataList;

    public Album GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public Album Get(int key) => _dataMap[key];
    public Album this[int key] => _dataMap[key];

    /// <summary>
    /// Resolve receives the shared dictionary of tables and passes it unchanged to every row.
    /// </summary>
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
