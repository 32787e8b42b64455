/*
 * Loads one configuration record from a SimpleJSON object into read-only properties: a numeric ID,
 * four strings and seven lists of strings or ints. The JSON constructor checks each key's JSON
 * kind in declaration order and throws Bright.Serialization.SerializationException at the first
 * mismatch, so a record either loads whole or not at all. DeserializeEventPotionMain is the static
 * entry that wraps that constructor, and the second constructor builds a record from values
 * already in memory. GetTypeId, Resolve and TranslateText supply the BeanBase hooks, and ToString
 * renders every field for logging.
 */
using System.Collections.Generic;
using UnityEngine;
using asap.core;
using SimpleJSON;
using Cysharp.Threading.Tasks;

namespace cfg {

public sealed class EventPotionMain :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Holds the exact node passed to the JSON constructor and is assigned only after every field
    /// has parsed; it stays null for records made with the value constructor. It is public and
    /// writable, so later edits to the node or to this field are not mirrored into the parsed
    /// properties.
    /// </summary>
    public SimpleJSON.JSONNode json;
    /// <summary>
    /// Each step checks IsNumber, IsString or IsArray before casting, so a key holding the wrong
    /// JSON kind, for example "ID":"7" written as a string, throws before any later key is read.
    /// The exception carries no message naming the key.
    /// </summary>
    public EventPotionMain(SimpleJSON.JSONNode _json) 
    {
        if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        if(!_json["UIPanel"].IsString) { throw new Bright.Serialization.SerializationException(); }  UIPanel = (string)_json["UIPanel"];
        if(!_json["InfoPanel"].IsString) { throw new Bright.Serialization.SerializationException(); }  InfoPanel = (string)_json["InfoPanel"];
        if(!_json["Icon"].IsString) { throw new Bright.Serialization.SerializationException(); }  Icon = (string)_json["Icon"];
        {
            // The list is sized from the array's Count up front and filled in Children order, so
            // an empty JSON array yields an empty list rather than null. A single non-string
            // element, such as ["a", 3], throws mid-loop, and the half-filled list is discarded
            // along with the object.
            var __json0 = _json["ItemResource"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } ItemResource = new System.Collections.Generic.List<string>(__json0.Count);
            foreach (JSONNode __e0 in __json0.Children)
            {
                string __v0;  if(!__e0.IsString) { throw new Bright.Serialization.SerializationException(); }  __v0 = (string)__e0; 
                ItemResource.Add(__v0);
            }
        }
        {
            var __json0 = _json["PaintResource"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } PaintResource = new System.Collections.Generic.List<string>(__json0.Count);
            foreach (JSONNode __e0 in __json0.Children)
            {
                string __v0;  if(!__e0.IsString) { throw new Bright.Serialization.SerializationException(); }  __v0 = (string)__e0; 
                PaintResource.Add(__v0);
            }
        }
        if(!_json["Atlas"].IsString) { throw new Bright.Serialization.SerializationException(); }  Atlas = (string)_json["Atlas"];
        {
            // Ints go through IsNumber, which accepts any JSON number; the conversion to int is
            // left to SimpleJSON's cast.
            var __json0 = _json["ResourceID"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } ResourceID = new System.Collections.Generic.List<int>(__json0.Count);
            foreach (JSONNode __e0 in __json0.Children)
            {
                int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; 
                ResourceID.Add(__v0);
            }
        }
        {
            var __json0 = _json["BlockResourceID"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } BlockResourceID = new System.Collections.Generic.List<int>(__json0.Count);
            foreach (JSONNode __e0 in __json0.Children)
            {
                int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; 
                BlockResourceID.Add(__v0);
            }
        }
        {
            var __json0 = _json["StageList1"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } StageList1 = new System.Collections.Generic.List<int>(__json0.Count);
            foreach (JSONNode __e0 in __json0.Children)
            {
                int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; 
                StageList1.Add(__v0);
            }
        }
        {
            var __json0 = _json["StageList2"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } StageList2 = new System.Collections.Generic.List<int>(__json0.Count);
            foreach (JSONNode __e0 in __json0.Children)
            {
                int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; 
                StageList2.Add(__v0);
            }
        }
        {
            var __json0 = _json["GuidanceGroupList"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } GuidanceGroupList = new System.Collections.Generic.List<string>(__json0.Count);
            foreach (JSONNode __e0 in __json0.Children)
            {
                string __v0;  if(!__e0.IsString) { throw new Bright.Serialization.SerializationException(); }  __v0 = (string)__e0; 
                GuidanceGroupList.Add(__v0);
            }
        }
        // This assignment runs last, so json is never set on an object whose constructor threw.
        json = _json;
    }

    /// <summary>
    /// Stores every argument as given, without checks; the lists are shared by reference, so later
    /// changes to the caller's list appear in this record. The json field is not set here.
    /// </summary>
    public EventPotionMain(int ID, string UIPanel, string InfoPanel, string Icon, System.Collections.Generic.List<string> ItemResource, System.Collections.Generic.List<string> PaintResource, string Atlas, System.Collections.Generic.List<int> ResourceID, System.Collections.Generic.List<int> BlockResourceID, System.Collections.Generic.List<int> StageList1, System.Collections.Generic.List<int> StageList2, System.Collections.Generic.List<string> GuidanceGroupList ) {
        this.ID = ID;
        this.UIPanel = UIPanel;
        this.InfoPanel = InfoPanel;
        this.Icon = Icon;
        this.ItemResource = ItemResource;
        this.PaintResource = PaintResource;
        this.Atlas = Atlas;
        this.ResourceID = ResourceID;
        this.BlockResourceID = BlockResourceID;
        this.StageList1 = StageList1;
        this.StageList2 = StageList2;
        this.GuidanceGroupList = GuidanceGroupList;
    }

    /// <summary>
    /// Static entry that forwards to the JSON constructor; any SerializationException passes
    /// straight to the caller.
    /// </summary>
    public static EventPotionMain DeserializeEventPotionMain(SimpleJSON.JSONNode _json)
    {
        return new EventPotionMain(_json);
    }

    /// <summary>
    /// Setters are private, so properties change only in the constructors, yet the List properties
    /// hand out mutable lists that callers can still edit in place.
    /// </summary>
    public int ID { get; private set; }
    public string UIPanel { get; private set; }
    public string InfoPanel { get; private set; }
    public string Icon { get; private set; }
    public System.Collections.Generic.List<string> ItemResource { get; private set; }
    public System.Collections.Generic.List<string> PaintResource { get; private set; }
    public string Atlas { get; private set; }
    public System.Collections.Generic.List<int> ResourceID { get; private set; }
    public System.Collections.Generic.List<int> BlockResourceID { get; private set; }
    public System.Collections.Generic.List<int> StageList1 { get; private set; }
    public System.Collections.Generic.List<int> StageList2 { get; private set; }
    public System.Collections.Generic.List<string> GuidanceGroupList { get; private set; }
    /// <summary>
    /// Fixed type identifier returned by GetTypeId; every instance of this class reports the same
    /// value.
    /// </summary>
    public const int __ID__ = 1555615750;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Performs no work: no field here is resolved against the supplied tables, and calling it
    /// leaves the record as loaded.
    /// </summary>
    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    /// <summary>
    /// No field is passed to the translator, so text such as the panel names stays exactly as
    /// loaded.
    /// </summary>
    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Every entry, the last included, is followed by a comma, so the text ends in ",}"; null
    /// strings print as empty, and list contents are formatted by
    /// Bright.Common.StringUtil.CollectionToString.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "UIPanel:" + UIPanel + ","
        + "InfoPanel:" + InfoPanel + ","
        + "Icon:" + Icon + ","
        + "ItemResource:" + Bright.Common.StringUtil.CollectionToString(ItemResource) + ","
        + "PaintResource:" + Bright.Common.StringUtil.CollectionToString(PaintResource) + ","
        + "Atlas:" + Atlas + ","
        + "ResourceID:" + Bright.Common.StringUtil.CollectionToString(ResourceID) + ","
        + "BlockResourceID:" + Bright.Common.StringUtil.CollectionToString(BlockResourceID) + ","
        + "StageList1:" + Bright.Common.StringUtil.CollectionToString(StageList1) + ","
        + "StageList2:" + Bright.Common.StringUtil.CollectionToString(StageList2) + ","
        + "GuidanceGroupList:" + Bright.Common.StringUtil.CollectionToString(GuidanceGroupList) + ","
        + "}";
    }
}

}
