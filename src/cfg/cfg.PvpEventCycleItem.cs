/*
 * Holds one row of the PVP points event cycle table, parsed from a SimpleJSON node or built from
 * values. The JSON constructor validates fields one at a time and throws SerializationException at
 * the first field of the wrong JSON type. EventName is read from a nested object whose "key" and
 * "text" members must both be strings. TranslateText later replaces the default text with a
 * localized one looked up by the stored key, and ToString dumps all fields.
 */
using Bright.Serialization;

namespace cfg
{

/// <summary>
/// PVP积分活动循环活动数据表
/// </summary>
public sealed class PvpEventCycleItem : Bright.Config.BeanBase
{
    /// <summary>
    /// The node this row was parsed from; it stays null for objects made with the value
    /// constructor.
    /// </summary>
    public SimpleJSON.JSONNode json;
    public PvpEventCycleItem(SimpleJSON.JSONNode _json)
    {
        if (!_json["ID"].IsNumber) { throw new SerializationException(); }  ID = ((int)_json["ID"]);
        if (!_json["Type"].IsNumber) { throw new SerializationException(); }  Type = ((int)_json["Type"]);
        if (!_json["SubType"].IsNumber) { throw new SerializationException(); }  SubType = ((int)_json["SubType"]);
        // EventName must be an object with string members key and text. The key is kept for
        // TranslateText, and the text becomes the untranslated default name.
        if(!_json["EventName"]["key"].IsString) { throw new SerializationException(); }
        EventName_l10n_key = _json["EventName"]["key"];
        if(!_json["EventName"]["text"].IsString) { throw new SerializationException(); }
        EventName = _json["EventName"]["text"];
        // ItemId, ExchangeRate, WelcomeGift and RedDot are each plain numbers checked with
        // IsNumber before conversion to int.
        if (!_json["ItemId"].IsNumber) { throw new SerializationException(); }  ItemId = ((int)_json["ItemId"]);
        if (!_json["ExchangeRate"].IsNumber) { throw new SerializationException(); }  ExchangeRate = ((int)_json["ExchangeRate"]);
        if (!_json["WelcomeGift"].IsNumber) { throw new SerializationException(); }  WelcomeGift = ((int)_json["WelcomeGift"]);
        if (!_json["RedDot"].IsNumber) { throw new SerializationException(); }  RedDot = ((int)_json["RedDot"]);
        { var __json0 = _json["EventEndSettlement"]; if (!__json0.IsArray) { throw new SerializationException(); } EventEndSettlement = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if (!__e0.IsNumber) { throw new SerializationException(); }  __v0 = ((int)__e0);   EventEndSettlement.Add(__v0); }   }
        // Reached only after every field, including each EventEndSettlement element, has passed
        // its check. An empty EventEndSettlement array is accepted and gives an empty list.
        this.json = _json;
    }

    /// <summary>
    /// Sets neither a localization key nor a json node, so both stay null, and TranslateText then
    /// passes a null key to the translator. The list is stored by reference, not copied.
    /// </summary>
    public PvpEventCycleItem(int ID, int Type, int SubType, string EventName, int ItemId, int ExchangeRate, int WelcomeGift, int RedDot, System.Collections.Generic.List<int> EventEndSettlement )
    {
        this.ID = ID;
        this.Type = Type;
        this.SubType = SubType;
        this.EventName = EventName;
        this.ItemId = ItemId;
        this.ExchangeRate = ExchangeRate;
        this.WelcomeGift = WelcomeGift;
        this.RedDot = RedDot;
        this.EventEndSettlement = EventEndSettlement;
    }

    public static PvpEventCycleItem DeserializePvpEventCycleItem(SimpleJSON.JSONNode _json)
    {
        return new cfg.PvpEventCycleItem(_json);
    }

    /// <summary>
    /// ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 活动类型 0：商城货币，1：PVP积分，2：不走通用表
    /// </summary>
    public int Type { get; private set; }
    public int SubType { get; private set; }
    /// <summary>
    /// 活动名称
    /// </summary>
    public string EventName { get; private set; }
    /// <summary>
    /// Get-only, so only a constructor can set it, and it keeps its value across TranslateText
    /// calls.
    /// </summary>
    public string EventName_l10n_key { get; }
    public int ItemId { get; private set; }
    public int ExchangeRate { get; private set; }
    public int WelcomeGift { get; private set; }
    public int RedDot { get; private set; }
    public System.Collections.Generic.List<int> EventEndSettlement { get; private set; }
    

    public const int __ID__ = 511479113;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
        // The translator receives the key and the current text, and its result replaces EventName.
        // Because EventName changes but the key does not, a second call passes already translated
        // text as the fallback.
        this.EventName = translator(EventName_l10n_key, EventName);
    }

    public override string ToString()
    {
        // EventName shows its current value, translated if TranslateText has run; the key is not
        // printed.
        return "{ "
        + "ID:" + ID + ","
        + "Type:" + Type + ","
        + "SubType:" + SubType + ","
        + "EventName:" + EventName + ","
        + "ItemId:" + ItemId + ","
        + "ExchangeRate:" + ExchangeRate + ","
        + "WelcomeGift:" + WelcomeGift + ","
        + "RedDot:" + RedDot + ","
        + "EventEndSettlement:" + Bright.Common.StringUtil.CollectionToString(EventEndSettlement) + ","
        + "}";
    }
}

}
