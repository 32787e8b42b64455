/*
 * Holds one configuration row read from JSON: an integer ID, two integer lists, a token integer
 * and four strings. The JSON constructor checks each field's JSON kind in turn and throws
 * SerializationException on the first mismatch, so no half-filled object is ever returned. The
 * value constructor assigns the given values directly and skips every check.
 * DeserializeEventWashing is the static entry point and wraps the JSON constructor. Resolve and
 * TranslateText do nothing here because no field refers to another table or carries a localization
 * key.
 */
namespace cfg
{
using System;
using Bright.Common;
using Bright.Serialization;

public sealed class EventWashing : Bright.Config.BeanBase 
{
    /// <summary>
    /// Raw node, kept after a successful JSON parse; it stays null for objects built with the value
    /// constructor.
    /// </summary>
    public SimpleJSON.JSONNode json;
    public const int __ID__ = -2097199863;

    /// <summary>
    /// Fields are read in declaration order. A list is rejected as a whole if its node is not an
    /// array or any element is not a number: StageList [101, 102] gives a list of two ints, while
    /// [101, "x"] throws.
    /// </summary>
    public EventWashing(SimpleJSON.JSONNode _json)
    {
        { if(!_json["ID"].IsNumber) { throw new SerializationException(); }  ID = (int)_json["ID"]; }
        { var _json0 = _json["StageList"]; if(!_json0.IsArray) { throw new SerializationException(); } StageList = new System.Collections.Generic.List<int>(_json0.Count); foreach(SimpleJSON.JSONNode __e0 in _json0.Children) { int __v0; if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (int)__e0;  StageList.Add(__v0); }   }
        { if(!_json["TokenID"].IsNumber) { throw new SerializationException(); }  TokenID = (int)_json["TokenID"]; }
        { var _json0 = _json["EventEndSettlement"]; if(!_json0.IsArray) { throw new SerializationException(); } EventEndSettlement = new System.Collections.Generic.List<int>(_json0.Count); foreach(SimpleJSON.JSONNode __e0 in _json0.Children) { int __v0; if(!__e0.IsNumber) { throw new SerializationException(); }  __v0 = (int)__e0;  EventEndSettlement.Add(__v0); }   }
        { if(!_json["Bgm"].IsString) { throw new SerializationException(); }  Bgm = _json["Bgm"]; }
        { if(!_json["GarageID"].IsString) { throw new SerializationException(); }  GarageID = _json["GarageID"]; }
        { if(!_json["IconID"].IsString) { throw new SerializationException(); }  IconID = _json["IconID"]; }
        { if(!_json["PanelID"].IsString) { throw new SerializationException(); }  PanelID = _json["PanelID"]; }
        // Assigned last, so the raw node is stored only once every field has passed its check.
        json = _json;
    }

    /// <summary>
    /// The lists are stored by reference, not copied, so later changes the caller makes to them
    /// show through this object.
    /// </summary>
    public EventWashing(int ID, System.Collections.Generic.List<int> StageList, int TokenID, System.Collections.Generic.List<int> EventEndSettlement, string Bgm, string GarageID, string IconID, string PanelID ) 
    {
        this.ID = ID;
        this.StageList = StageList;
        this.TokenID = TokenID;
        this.EventEndSettlement = EventEndSettlement;
        this.Bgm = Bgm;
        this.GarageID = GarageID;
        this.IconID = IconID;
        this.PanelID = PanelID;
        
    }

    public static EventWashing DeserializeEventWashing(SimpleJSON.JSONNode _json)
    {
        return new cfg.EventWashing(_json);
    }

    /// <summary>
    /// 配置文件ID
    /// </summary>
    public int ID { get; private set; }
    public System.Collections.Generic.List<int> StageList { get; private set; }
    public int TokenID { get; private set; }
    /// <summary>
    /// 活动结束结算的道具
    /// </summary>
    public System.Collections.Generic.List<int> EventEndSettlement { get; private set; }
    public string Bgm { get; private set; }
    public string GarageID { get; private set; }
    public string IconID { get; private set; }
    public string PanelID { get; private set; }
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Lists are rendered by StringUtil.CollectionToString. Every field, the last one included,
        // is followed by a comma, so the text always ends with ",}".
        return "{ "
        + "ID:" + ID + ","
        + "StageList:" + StringUtil.CollectionToString(StageList) + ","
        + "TokenID:" + TokenID + ","
        + "EventEndSettlement:" + StringUtil.CollectionToString(EventEndSettlement) + ","
        + "Bgm:" + Bgm + ","
        + "GarageID:" + GarageID + ","
        + "IconID:" + IconID + ","
        + "PanelID:" + PanelID + ","
        + "}";
    }
}
}
