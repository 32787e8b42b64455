/*
 * Loads one record from a SimpleJSON object: ID, ItemId, two pack ids, several panel and icon
 * strings, an int list CardList and a string list GuidanceGroupList. The JSON constructor reads
 * the keys in declaration order, checking each kind first, and throws SerializationException at
 * the first mismatch, so callers get either a complete record or an exception.
 * DeserializeEventScratchMain forwards to that constructor, the value constructor builds records
 * directly, and ToString formats every field.
 */
using System.Collections.Generic;
using UnityEngine;
using asap.core;
using SimpleJSON;
using Cysharp.Threading.Tasks;

namespace cfg {

public sealed class EventScratchMain :  Bright.Config.BeanBase 
{
    /// <summary>
    /// The parsed node itself, assigned at the end of the JSON constructor; it is null for records
    /// built from values.
    /// </summary>
    public SimpleJSON.JSONNode json;
    public EventScratchMain(SimpleJSON.JSONNode _json) 
    {
        if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        if(!_json["Icon"].IsString) { throw new Bright.Serialization.SerializationException(); }  Icon = (string)_json["Icon"];
        if(!_json["ItemId"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ItemId = (int)_json["ItemId"];
        {
            // CardList keeps the JSON order and may be empty; its ints are not checked against any
            // other table here, since Resolve below does nothing.
            var __json0 = _json["CardList"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } CardList = new System.Collections.Generic.List<int>(__json0.Count);
            foreach (JSONNode __e0 in __json0.Children)
            {
                int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; 
                CardList.Add(__v0);
            }
        }
        // Strings must be JSON strings: a number such as "UIPanel":5 fails IsString and throws,
        // even though it could be turned into text.
        if(!_json["UIPanel"].IsString) { throw new Bright.Serialization.SerializationException(); }  UIPanel = (string)_json["UIPanel"];
        if(!_json["InfoPanel"].IsString) { throw new Bright.Serialization.SerializationException(); }  InfoPanel = (string)_json["InfoPanel"];
        if(!_json["ChainPackPanel"].IsString) { throw new Bright.Serialization.SerializationException(); }  ChainPackPanel = (string)_json["ChainPackPanel"];
        if(!_json["PackPanel"].IsString) { throw new Bright.Serialization.SerializationException(); }  PackPanel = (string)_json["PackPanel"];
        if(!_json["PackId"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  PackId = (int)_json["PackId"];
        // PackId and PackId2 are read independently; nothing requires them to differ or to be
        // nonzero.
        if(!_json["PackId2"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  PackId2 = (int)_json["PackId2"];
        {
            var __json0 = _json["GuidanceGroupList"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } GuidanceGroupList = new System.Collections.Generic.List<string>(__json0.Count);
            foreach (JSONNode __e0 in __json0.Children)
            {
                string __v0;  if(!__e0.IsString) { throw new Bright.Serialization.SerializationException(); }  __v0 = (string)__e0; 
                GuidanceGroupList.Add(__v0);
            }
        }
        json = _json;
    }

    /// <summary>
    /// Copies nothing: both lists are kept by reference, so the caller's edits to them show in this
    /// record; json stays null.
    /// </summary>
    public EventScratchMain(int ID, string Icon, int ItemId, System.Collections.Generic.List<int> CardList, string UIPanel, string InfoPanel, string ChainPackPanel, string PackPanel, int PackId, int PackId2, System.Collections.Generic.List<string> GuidanceGroupList ) {
        this.ID = ID;
        this.Icon = Icon;
        this.ItemId = ItemId;
        this.CardList = CardList;
        this.UIPanel = UIPanel;
        this.InfoPanel = InfoPanel;
        this.ChainPackPanel = ChainPackPanel;
        this.PackPanel = PackPanel;
        this.PackId = PackId;
        this.PackId2 = PackId2;
        this.GuidanceGroupList = GuidanceGroupList;
    }

    public static EventScratchMain DeserializeEventScratchMain(SimpleJSON.JSONNode _json)
    {
        return new EventScratchMain(_json);
    }

    public int ID { get; private set; }
    public string Icon { get; private set; }
    public int ItemId { get; private set; }
    public System.Collections.Generic.List<int> CardList { get; private set; }
    public string UIPanel { get; private set; }
    public string InfoPanel { get; private set; }
    public string ChainPackPanel { get; private set; }
    public string PackPanel { get; private set; }
    public int PackId { get; private set; }
    public int PackId2 { get; private set; }
    public System.Collections.Generic.List<string> GuidanceGroupList { get; private set; }
    public const int __ID__ = 356046073;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// No field is resolved against _tables, so calling this has no effect; TranslateText is empty
    /// too and leaves the string fields untranslated.
    /// </summary>
    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// The text ends with ",}" because a comma follows every field; a null string field prints as
    /// nothing.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "Icon:" + Icon + ","
        + "ItemId:" + ItemId + ","
        + "CardList:" + Bright.Common.StringUtil.CollectionToString(CardList) + ","
        + "UIPanel:" + UIPanel + ","
        + "InfoPanel:" + InfoPanel + ","
        + "ChainPackPanel:" + ChainPackPanel + ","
        + "PackPanel:" + PackPanel + ","
        + "PackId:" + PackId + ","
        + "PackId2:" + PackId2 + ","
        + "GuidanceGroupList:" + Bright.Common.StringUtil.CollectionToString(GuidanceGroupList) + ","
        + "}";
    }
}

}
