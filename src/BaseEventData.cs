/*
 * Keeps one event's raw state as a JSON object of type T, filled from a string by LoadData and
 * sent to PlayFabMgr under the key given to the constructor; subclasses supply UpdateData to react
 * to fishing events.
 */
using Newtonsoft.Json;

using cfg;
using GameCore;

public abstract class BaseEventData<T> where T : BaseEventRawData
{


    private T _rawData;
    private string _key;

    protected BaseEventData(string key)
    {
        _key = key;
    }

    public abstract void UpdateData(FishingEvent e);

    /// <summary>
    /// Reads straight from _rawData, so LoadData must run before these are used or they throw a
    /// NullReferenceException.
    /// </summary>
    public int EventId => _rawData.EventId;
    public int RedirectId => _rawData.RedirectId;

    public virtual void UploadData()
    {
        PlayFabMgr.Instance.UpdateUserDataValue(_key, JsonConvert.SerializeObject(_rawData), true);
    }

    public virtual void LoadData(string s)
    {
        _rawData = JsonConvert.DeserializeObject<T>(s);
    }

}
public abstract class BaseEventRawData
{
    public readonly int EventId;
    public readonly int RedirectId;


    protected BaseEventRawData(int eventId, int redirectId)
    {
        EventId = eventId;
        RedirectId = redirectId;
    }

}
