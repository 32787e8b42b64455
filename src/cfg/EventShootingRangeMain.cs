/*
 * Loads one record from a SimpleJSON object: an ID, nine string fields naming panels, a scene and
 * icons, two pack ids and an int StageList. The JSON constructor checks each key's kind in
 * declaration order and throws SerializationException on the first mismatch, so no half-built
 * record escapes. DeserializeEventShootingRangeMain forwards to that constructor, the value
 * constructor builds a record from values, and ToString prints every field.
 */
using System.Collections.Generic;
using UnityEngine;
using asap.core;
using SimpleJSON;
using Cysharp.Threading.Tasks;

namespace cfg {

public sealed class EventShootingRangeMain :  Bright.Config.BeanBase 
{
    /// <summary>
    /// The node that was parsed, kept as it is after all fields succeed; it is null when the record
    /// is built from values.
    /// </summary>
    public SimpleJSON.JSONNode json;
    public EventShootingRangeMain(SimpleJSON.JSONNode _json) 
    {
        // The checks run top to bottom, so if both ID and Scene are wrong the exception comes from
        // ID and Scene is never examined; the thrown exception names neither key.
        if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        if(!_json["ChainPackPanel"].IsString) { throw new Bright.Serialization.SerializationException(); }  ChainPackPanel = (string)_json["ChainPackPanel"];
        if(!_json["PackPanel"].IsString) { throw new Bright.Serialization.SerializationException(); }  PackPanel = (string)_json["PackPanel"];
        if(!_json["InfoPanel"].IsString) { throw new Bright.Serialization.SerializationException(); }  InfoPanel = (string)_json["InfoPanel"];
        if(!_json["EventPanel"].IsString) { throw new Bright.Serialization.SerializationException(); }  EventPanel = (string)_json["EventPanel"];
        if(!_json["EventRewardPanel"].IsString) { throw new Bright.Serialization.SerializationException(); }  EventRewardPanel = (string)_json["EventRewardPanel"];
        // Scene is taken as any JSON string, an empty one included; nothing here checks that it
        // exists.
        if(!_json["Scene"].IsString) { throw new Bright.Serialization.SerializationException(); }  Scene = (string)_json["Scene"];
        if(!_json["TransPanel"].IsString) { throw new Bright.Serialization.SerializationException(); }  TransPanel = (string)_json["TransPanel"];
        if(!_json["IconEvent"].IsString) { throw new Bright.Serialization.SerializationException(); }  IconEvent = (string)_json["IconEvent"];
        if(!_json["IconPackage"].IsString) { throw new Bright.Serialization.SerializationException(); }  IconPackage = (string)_json["IconPackage"];
        if(!_json["PackId"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  PackId = (int)_json["PackId"];
        if(!_json["PackId2"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  PackId2 = (int)_json["PackId2"];
        {
            // StageList holds ints in JSON order, with capacity taken from Count; an element such
            // as "3" written as a string fails IsNumber and aborts the whole record.
            var __json0 = _json["StageList"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } StageList = new System.Collections.Generic.List<int>(__json0.Count);
            foreach (JSONNode __e0 in __json0.Children)
            {
                int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; 
                StageList.Add(__v0);
            }
        }
        json = _json;
    }

    /// <summary>
    /// All thirteen arguments are stored unchecked; StageList is shared with the caller by
    /// reference, and json is left null.
    /// </summary>
    public EventShootingRangeMain(int ID, string ChainPackPanel, string PackPanel, string InfoPanel, string EventPanel, string EventRewardPanel, string Scene, string TransPanel, string IconEvent, string IconPackage, int PackId, int PackId2, System.Collections.Generic.List<int> StageList ) {
        this.ID = ID;
        this.ChainPackPanel = ChainPackPanel;
        this.PackPanel = PackPanel;
        this.InfoPanel = InfoPanel;
        this.EventPanel = EventPanel;
        this.EventRewardPanel = EventRewardPanel;
        this.Scene = Scene;
        this.TransPanel = TransPanel;
        this.IconEvent = IconEvent;
        this.IconPackage = IconPackage;
        this.PackId = PackId;
        this.PackId2 = PackId2;
        this.StageList = StageList;
    }

    public static EventShootingRangeMain DeserializeEventShootingRangeMain(SimpleJSON.JSONNode _json)
    {
        return new EventShootingRangeMain(_json);
    }

    public int ID { get; private set; }
    public string ChainPackPanel { get; private set; }
    public string PackPanel { get; private set; }
    public string InfoPanel { get; private set; }
    public string EventPanel { get; private set; }
    public string EventRewardPanel { get; private set; }
    public string Scene { get; private set; }
    public string TransPanel { get; private set; }
    public string IconEvent { get; private set; }
    public string IconPackage { get; private set; }
    public int PackId { get; private set; }
    public int PackId2 { get; private set; }
    public System.Collections.Generic.List<int> StageList { get; private set; }
    public const int __ID__ = 1577591065;
    /// <summary>
    /// Returns __ID__, the same fixed value for every instance.
    /// </summary>
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Both this method and TranslateText are empty, so StageList entries are not resolved and the
    /// string fields are not translated.
    /// </summary>
    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// The text lists all thirteen fields in declaration order, each followed by a comma, so it
    /// ends in ",}".
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "ChainPackPanel:" + ChainPackPanel + ","
        + "PackPanel:" + PackPanel + ","
        + "InfoPanel:" + InfoPanel + ","
        + "EventPanel:" + EventPanel + ","
        + "EventRewardPanel:" + EventRewardPanel + ","
        + "Scene:" + Scene + ","
        + "TransPanel:" + TransPanel + ","
        + "IconEvent:" + IconEvent + ","
        + "IconPackage:" + IconPackage + ","
        + "PackId:" + PackId + ","
        + "PackId2:" + PackId2 + ","
        + "StageList:" + Bright.Common.StringUtil.CollectionToString(StageList) + ","
        + "}";
    }
}

}
