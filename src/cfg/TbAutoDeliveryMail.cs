/*
 * Deserializes every child of the given JSON node into an AutoDeliveryMail and registers the same
 * instance in an ordered list and a MailID-keyed dictionary. After construction, Resolve hands
 * each row the shared table map, and TranslateText hands each row the supplied function so it can
 * rewrite its text.
 */
namespace cfg
{
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// Holds the AutoDeliveryMail rows, both in file order and keyed by MailID.
/// </summary>
public sealed class TbAutoDeliveryMail
{
    private readonly Dictionary<int, AutoDeliveryMail> _dataMap;
    private readonly List<AutoDeliveryMail> _dataList;
    
    public TbAutoDeliveryMail(JSONNode _json)
    {
        _dataMap = new Dictionary<int, AutoDeliveryMail>();
        _dataList = new List<AutoDeliveryMail>();
        
        foreach(JSONNode _row in _json.Children)
        {
            var _v = AutoDeliveryMail.DeserializeAutoDeliveryMail(_row);
            _dataList.Add(_v);
            // A repeated MailID makes Add throw, so construction stops at the first duplicate.
            _dataMap.Add(_v.MailID, _v);
        }
    }

    public Dictionary<int, AutoDeliveryMail> DataMap => _dataMap;
    public List<AutoDeliveryMail> DataList => _dataList;

    /// <summary>
    /// With rows for MailID 1 and 2, GetOrDefault(3) returns null rather than throwing.
    /// </summary>
    public AutoDeliveryMail GetOrDefault(int key) => _dataMap.TryGetValue(key, out var v) ? v : null;
    public AutoDeliveryMail Get(int key) => _dataMap[key];
    public AutoDeliveryMail this[int key] => _dataMap[key];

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
