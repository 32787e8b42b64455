/*
 * Describes one shop pack entry: its type, the pack IDs it offers, a timing definition, a purchase
 * condition with string parameters, and a purchase cap. The JSON constructor reads and validates
 * the keys in order and throws SerializationException at the first wrong type. It delegates
 * TimeDefinition to FishingEventType.DeserializeFishingEventType. Of all fields, only
 * TimeDefinition takes part in Resolve and TranslateText. MaxPurchaseNew derives an effective cap
 * from the raw one.
 */
using System;
using System.Collections.Generic;
using Bright.Serialization;
using System.Collections.Generic;
using SimpleJSON;


namespace cfg
{
public sealed class ShopPackManager :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    public ShopPackManager(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new  Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"]; }
        { if(!_json["PackType"].IsNumber) { throw new  Bright.Serialization.SerializationException(); }  PackType = (int)_json["PackType"]; }
        { var __json0 = _json["PackID"]; if(!__json0.IsArray) { throw new SerializationException(); } PackID = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  { if(!__e0.IsNumber) { throw new  Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; }   PackID.Add(__v0); }  }
        { if(!_json["TimeDefinition"].IsObject) { throw new  Bright.Serialization.SerializationException(); }  TimeDefinition = FishingEventType.DeserializeFishingEventType(_json["TimeDefinition"]); }
        { if(!_json["Condition"].IsNumber) { throw new  Bright.Serialization.SerializationException(); }  Condition = (ConditionType)_json["Condition"].AsInt; }
        { var __json0 = _json["Param"]; if(!__json0.IsArray) { throw new SerializationException(); } Param = new System.Collections.Generic.List<string>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { string __v0;  { if(!__e0.IsString) { throw new  Bright.Serialization.SerializationException(); }  __v0 = (string)__e0; }   Param.Add(__v0); }  }
        { if(!_json["MaxPurchase"].IsNumber) { throw new  Bright.Serialization.SerializationException(); }  MaxPurchase = (int)_json["MaxPurchase"]; }
        // Kept only after every key, the nested TimeDefinition included, has been read.
        json= _json;
    }

    /// <summary>
    /// Treats a cap of 0 as 1 and passes any other value through. Example: MaxPurchase 0 gives 1, 5
    /// gives 5, and -1 stays -1.
    /// </summary>
    public int MaxPurchaseNew => MaxPurchase == 0 ? 1 : MaxPurchase;

    /// <summary>
    /// No checks here; TimeDefinition may be null, which Resolve and TranslateText tolerate through
    /// their null-conditional calls.
    /// </summary>
    public ShopPackManager(int ID, int PackType, System.Collections.Generic.List<int> PackID, cfg.FishingEventType TimeDefinition, ConditionType Condition, System.Collections.Generic.List<string> Param, int MaxPurchase ) 
    {
        this.ID = ID;
        this.PackType = PackType;
        this.PackID = PackID;
        this.TimeDefinition = TimeDefinition;
        this.Condition = Condition;
        this.Param = Param;
        this.MaxPurchase = MaxPurchase;
    }

    public static ShopPackManager DeserializeShopPackManager(SimpleJSON.JSONNode _json)
    {
        return new cfg.ShopPackManager(_json);
    }

    public int ID { get; private set; }
    public int PackType { get; private set; }
    public System.Collections.Generic.List<int> PackID { get; private set; }

    public cfg.FishingEventType TimeDefinition { get; private set; }
    /// <summary>
    /// Read with AsInt and cast to ConditionType; the cast keeps any integer, even one with no
    /// named member.
    /// </summary>
    public ConditionType Condition { get; private set; }
    /// <summary>
    /// Each element must be a JSON string; an empty array gives an empty list.
    /// </summary>
    public System.Collections.Generic.List<string> Param { get; private set; }
    public int MaxPurchase { get; private set; }

    public const int __ID__ = 447190622;
    public override int GetTypeId() => __ID__;

    public void Resolve(Dictionary<string, object> _tables)
    {
        this.TimeDefinition?.Resolve(_tables);
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        this.TimeDefinition?.TranslateText(translator);
    }

    /// <summary>
    /// Prints both lists via StringUtil.CollectionToString and TimeDefinition via string
    /// concatenation. MaxPurchaseNew is not included.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "PackType:" + PackType + ","
        + "PackID:" + Bright.Common.StringUtil.CollectionToString(PackID) + ","
        + "TimeDefinition:" + TimeDefinition + ","
        + "Condition:" + Condition + ","
        + "Param:" + Bright.Common.StringUtil.CollectionToString(Param) + ","
        + "MaxPurchase:" + MaxPurchase + ","
        + "}";
    }
}
}
