/*
 * Describes one fishing event entry. It has integer fields for identity, kind, redirect, item,
 * exchange rate, welcome gift and red dot, a list of integers for end settlement, and a
 * localizable name. The name arrives as an object carrying both a localization key and default
 * text, and the JSON constructor stores both. TranslateText later replaces the name with the
 * translator's result, while Resolve has nothing to link. DeserializeFishingEventCycleItem2 only
 * wraps the JSON constructor.
 */
namespace cfg
{
public sealed class FishingEventCycleItem2 :  Bright.Config.BeanBase 
{
    public FishingEventCycleItem2(SimpleJSON.JSONNode _json) 
    {
        if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        if(!_json["Type"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Type = (int)_json["Type"];
        if(!_json["SubType"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  SubType = (int)_json["SubType"];
        // EventName must be a nested object whose key and text members are both strings, for
        // example {"key":"k1","text":"Spring"}. The key is checked and stored first, so a bad key
        // throws before text is read.
        if(!_json["EventName"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); }  EventName_l10n_key = (string)_json["EventName"]["key"];
        if(!_json["EventName"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); }  EventName = (string)_json["EventName"]["text"];
        if(!_json["RedirectID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  RedirectID = (int)_json["RedirectID"];
        if(!_json["ItemId"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ItemId = (int)_json["ItemId"];
        // ExchangeRate and the other integers are read without range checks, so zero or negative
        // values are stored as given.
        if(!_json["ExchangeRate"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ExchangeRate = (int)_json["ExchangeRate"];
        if(!_json["WelcomeGift"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  WelcomeGift = (int)_json["WelcomeGift"];
        // RedDot takes any integer here; the 0-or-1 meaning given in its comment is not enforced.
        if(!_json["RedDot"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  RedDot = (int)_json["RedDot"];
        { if(!_json["EventEndSettlement"].IsArray) { throw new Bright.Serialization.SerializationException(); } SimpleJSON.JSONArray __json0 = _json["EventEndSettlement"].AsArray; EventEndSettlement = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0; if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0;  EventEndSettlement.Add(__v0); }   }
        json = _json;
    }

    /// <summary>
    /// Unlike the JSON path, this constructor takes no localization key, so EventName_l10n_key
    /// keeps its default of null and json stays null.
    /// </summary>
    public FishingEventCycleItem2(int ID, int Type, int SubType, string EventName, int RedirectID, int ItemId, int ExchangeRate, int WelcomeGift, int RedDot, System.Collections.Generic.List<int> EventEndSettlement ) 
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

    public static FishingEventCycleItem2 DeserializeFishingEventCycleItem2(SimpleJSON.JSONNode _json)
    {
        return new cfg.FishingEventCycleItem2(_json);
    }

    /// <summary>
    /// 事件ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 事件类型
    /// </summary>
    public int Type { get; private set; }
    /// <summary>
    /// 子类type,生日福利 = 0;兑换 = 1/2/3/4兑换岛gid; 怀旧甜心 = 5 钓鱼里程碑 = 6
    /// </summary>
    public int SubType { get; private set; }
    /// <summary>
    /// 活动名称
    /// </summary>
    public string EventName { get; private set; }
    /// <summary>
    /// Get-only, so it can be set only during construction. TranslateText reads it but never
    /// changes it.
    /// </summary>
    public string EventName_l10n_key { get;}
    /// <summary>
    /// 跳转ID
    /// </summary>
    public int RedirectID { get; private set; }
    /// <summary>
    /// 实物ID,
    /// </summary>
    public int ItemId { get; private set; }
    /// <summary>
    /// 兑换比,信用点兑换道具的兑换比,该逻辑原来抽象到FishingEventType里面,配表直接配了所以直接做到这里
    /// </summary>
    public int ExchangeRate { get; private set; }
    /// <summary>
    /// 欢迎礼包, 开启活动成功后赠送的礼包dropid,
    /// </summary>
    public int WelcomeGift { get; private set; }
    /// <summary>
    /// 是否红点（0没有 1有）
    /// </summary>
    public int RedDot { get; private set; }
    /// <summary>
    /// 活动结束结算
    /// </summary>
    public System.Collections.Generic.List<int> EventEndSettlement { get; private set; }
    public const int __ID__ = -31641431;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
        // Replaces EventName with translator(key, current name). For key k1 and text Spring, a
        // translator returning Frühling leaves EventName as Frühling. A second call passes the
        // already translated name as the fallback text.
        EventName = translator(EventName_l10n_key, EventName);
    }

    public override string ToString()
    {
        // Prints the translated EventName if TranslateText has run, and otherwise the default text
        // from JSON.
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

    public SimpleJSON.JSONNode json;
}
}
