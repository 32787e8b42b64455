/*
 * Deserializes each child of a JSON array into a Picture and stores that one object both in a
 * list, in input order, and in a dictionary keyed by its ID. Resolve and TranslateText walk the
 * list and pass each row the shared tables or the translator.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the Picture rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbPicture
{
    private readonly Dictionary<int, Picture> _dataMap;
    private readonly List<Picture> _dataList;
    
    public TbPicture(JSONNode _json)
    {
        _dataMap = new Dictionary<int, Picture>();
        _dataList = new List<Picture>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = Picture.DeserializePicture(_row);
            _dataList.Add(_v);
            // Dictionary.Add throws on a repeated ID, so two rows with the same ID stop
            // construction.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, Picture> DataMap => _dataMap;
    public List<Picture> DataList => _dataList;

    public Picture GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public Picture Get(int key) => _dataMap[key];
    public Picture this[int key] => _dataMap[key];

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
