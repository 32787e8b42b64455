/*
 * Holds one event-cycle record read from JSON, including a localizable name. EventName comes from
 * a nested object with string fields key and text. The key goes to EventName_l10n_key, and the
 * text becomes the initial EventName. TranslateText later replaces EventName with what the
 * supplied translator returns for that key and the current text, so it must run after
 * construction. All other fields stay as loaded.
 */
namespace cfg;

public sealed class FishingEventCycleItem :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    public FishingEventCycleItem(SimpleJSON.JSONNode _json) 
    {
        if (!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        if (!_json["Type"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Type = (int)_json["Type"];
        if (!_json["SubType"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  SubType = (int)_json["SubType"];
        { if(!_json["EventName"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); } EventName_l10n_key = (string)_json["EventName"]["key"]; }
        { if(!_json["EventName"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); } EventName = (string)_json["EventName"]["text"]; }
        // The name block above needs both EventName.key and EventName.text to be strings; if
        // either is absent or of another type, loading throws.
        if (!_json["RedirectID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  RedirectID = (int)_json["RedirectID"];
        if (!_json["ItemId"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ItemId = (int)_json["ItemId"];
        if (!_json["ExchangeRate"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ExchangeRate = (int)_json["ExchangeRate"];
        if (!_json["WelcomeGift"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  WelcomeGift = (int)_json["WelcomeGift"];
        // RedDot and the int fields before it are read as numbers. The block after this line
        // requires EventEndSettlement to be an array of numbers.
        if (!_json["RedDot"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  RedDot = (int)_json["RedDot"];
        { if(!_json["EventEndSettlement"].IsArray) { throw new Bright.Serialization.SerializationException(); } EventEndSettlement = new System.Collections.Generic.List<int>(_json["EventEndSettlement"].Count); foreach(SimpleJSON.JSONNode __e in _json["EventEndSettlement"].Children) { if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } int __v; __v = (int)__e; EventEndSettlement.Add(__v); }   }
        // Assigned only after every field, including the settlement list, has passed its checks.
        json = _json;
    }

    /// <summary>
    /// Takes EventName but has no parameter for EventName_l10n_key. That property is get-only, so
    /// it stays null for records built this way.
    /// </summary>
    public FishingEventCycleItem(int ID, int Type, int SubType, string EventName, int RedirectID, int ItemId, int ExchangeRate, int WelcomeGift, int RedDot, System.Collections.Generic.List<int> EventEndSettlement) 
    {
        this.ID = ID;
        this.Type = Type;
        this.SubType = SubType;
        this.EventName = EventName;
        this.RedirectID = RedirectID;
        this.ItemId = ItemId;
        this.ExchangeRate = ExchangeRate;
        this.WelcomeGift = WelcomeGift;
        this.RedDot = RedDot;
        this.EventEndSettlement = EventEndSettlement;
    }

    public static FishingEventCycleItem DeserializeFishingEventCycleItem(SimpleJSON.JSONNode _json)
    {
        return new cfg.FishingEventCycleItem(_json);
    }

    public int ID { get; private set; }
    /// <summary>
    /// 活动周期的活动类型
    /// </summary>
    public int Type { get; private set; }
    /// <summary>
    /// 活动周期活动子类型
    /// </summary>
    public int SubType { get; private set; }
    /// <summary>
    /// 活动周期名称
    /// </summary>
    public string EventName { get; private set; }
    /// <summary>
    /// Get-only, so only a constructor can set it, and only the JSON constructor does.
    /// </summary>
    public string EventName_l10n_key { get; }
    /// <summary>
    /// 活动子id/重定向id
    /// </summary>
    public int RedirectID { get; private set; }
    /// <summary>
    /// 活动周期对应的道具ID
    /// </summary>
    public int ItemId { get; private set; }
    public int ExchangeRate { get; private set; }
    /// <summary>
    /// 欢迎界面奖励
    /// </summary>
    public int WelcomeGift { get; private set; }
    /// <summary>
    /// 对应红点
    /// </summary>
    public int RedDot { get; private set; }
    /// <summary>
    /// 活动的结算方式（用于判断活动结束之后是在什么时候发放奖励）
    /// </summary>
    public System.Collections.Generic.List<int> EventEndSettlement { get; private set; }
    
    public const int __ID__ = 2077189289;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
        // Passes the key first and the current text second, then overwrites EventName with the
        // result. A second call would pass the already translated text as the second argument. For
        // example, with key K and text T, EventName becomes translator(K, T).
        EventName = translator(EventName_l10n_key, EventName);
    }

    public override string ToString()
    {
        // Prints EventName as it currently stands, so the output differs before and after
        // TranslateText; the localization key is not printed.
        return "{ "
        + "ID:" + ID + ","
        + "Type:" + Type + ","
        + "SubType:" + SubType + ","
        + "EventName:" + EventName + ","
        + "RedirectID:" + RedirectID + ","
        + "ItemId:" + ItemId + ","
        + "ExchangeRate:" + ExchangeRate + ","
        + "WelcomeGift:" + WelcomeGift + ","
        + "RedDot:" + RedDot + ","
        + "EventEndSettlement:" + Bright.Common.StringUtil.CollectionToString(EventEndSettlement) + ","
        + "}";
    }
}
