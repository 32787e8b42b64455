/*
 * Builds the Notification table from the children of a JSON node, deserializing each into a row
 * that is appended to a list and added to an ID-keyed dictionary. The two collections share
 * instances; lookups read the dictionary, and Resolve and TranslateText forward to every row
 * through the list.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the Notification rows, both in file order and keyed by ID.
/// </summary>
public sealed class TbNotification
{
    private readonly Dictionary<int, Notification> _dataMap;
    private readonly List<Notification> _dataList;
    
    public TbNotification(JSONNode _json)
    {
        _dataMap = new Dictionary<int, Notification>();
        _dataList = new List<Notification>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = Notification.DeserializeNotification(_row);
            _dataList.Add(_v);
            // Add throws ArgumentException on a duplicate ID, so the constructor never yields a
            // table with colliding keys.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public Dictionary<int, Notification> DataMap => _dataMap;
    public List<Notification> DataList => _dataList;

    public Notification GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public Notification Get(int key) => _dataMap[key];
    public Notification this[int key] => _dataMap[key];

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
