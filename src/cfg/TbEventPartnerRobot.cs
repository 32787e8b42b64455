/*
 * Holds EventPartnerRobot rows deserialized from each child of a JSON array, indexed both by
 * position and by ID. The two collections share the same row objects, so Resolve and
 * TranslateText, which walk the list, also change what map lookups return.
 */
namespace cfg
{

/// <summary>
/// 舰队事件机器人列表
/// </summary>
public sealed partial class TbEventPartnerRobot
{
    private readonly System.Collections.Generic.Dictionary<int, EventPartnerRobot> _dataMap;
    private readonly System.Collections.Generic.List<EventPartnerRobot> _dataList;
    
    public TbEventPartnerRobot(SimpleJSON.JSONNode _json)
    {
        _dataMap = new System.Collections.Generic.Dictionary<int, EventPartnerRobot>();
        _dataList = new System.Collections.Generic.List<EventPartnerRobot>();
        
        foreach(SimpleJSON.JSONNode _ele in _json.Children)
        {
            EventPartnerRobot _v;
            _v = EventPartnerRobot.DeserializeEventPartnerRobot(_ele);
            _dataList.Add(_v);
            // The row is already in the list when a duplicate ID makes this Add throw, but the
            // exception ends the constructor, so the table is never returned.
            _dataMap.Add(_v.ID, _v);
        }
    }

    public System.Collections.Generic.Dictionary<int, EventPartnerRobot> DataMap => _dataMap;
    public System.Collections.Generic.List<EventPartnerRobot> DataList => _dataList;

    /// <summary>
    /// A missing ID gives null here, so check the result before dereferencing it.
    /// </summary>
    public EventPartnerRobot GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public EventPartnerRobot Get(int key) => _dataMap[key];
    public EventPartnerRobot this[int key] => _dataMap[key];

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        foreach(var v in _dataList)
        {
            v.Resolve(_tables);
        }
        PostResolve();
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        foreach(var v in _dataList)
        {
            v.TranslateText(translator);
        }
    }
    
    
    partial void PostResolve();
}
}
