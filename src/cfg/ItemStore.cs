/*
 * Builds one item-and-token entry from a SimpleJSON object: four ids, a cell, a weight, two counts
 * and two lists. The JSON constructor checks the JSON kind of every key before reading it and
 * throws a SerializationException at the first mismatch. DeserializeItemStore only forwards to
 * that constructor, and the field-wise constructor fills the same properties without a source
 * node. Resolve and TranslateText are empty here, and ToString prints every property in
 * declaration order.
 */
using SimpleJSON;
using System;
using System.Collections.Generic;

namespace cfg
{
public sealed class ItemStore :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Holds the node this entry was parsed from. Only the JSON constructor sets it, so it stays
    /// null for entries built with the field-wise constructor.
    /// </summary>
    public SimpleJSON.JSONNode json;

    public ItemStore(SimpleJSON.JSONNode _json) 
    {
        // Each scalar must be a JSON number before the cast. A string such as "5", or a missing
        // key (which SimpleJSON reports as a non-number), fails the check and throws.
        if (!_json["Id"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Id = (int)_json["Id"];
        if (!_json["CellId"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  CellId = (int)_json["CellId"];
        if (!_json["Weight"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Weight = (int)_json["Weight"];
        if (!_json["ItemType"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ItemType = (int)_json["ItemType"];
        if (!_json["ItemId"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ItemId = (int)_json["ItemId"];
        if (!_json["ItemNumber"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ItemNumber = (int)_json["ItemNumber"];
        if (!_json["TokenId"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  TokenId = (int)_json["TokenId"];
        if (!_json["TokenNumber"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  TokenNumber = (int)_json["TokenNumber"];
        { if(!_json["Discount"].IsArray) { throw new Bright.Serialization.SerializationException(); } Discount = new System.Collections.Generic.List<float>(_json["Discount"].Count); foreach(SimpleJSON.JSONNode __e in _json["Discount"].Children) { if (!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  float __v;  __v = (float)__e;  Discount.Add(__v); }   }
        { if(!_json["DiscountWeight"].IsArray) { throw new Bright.Serialization.SerializationException(); } DiscountWeight = new System.Collections.Generic.List<int>(_json["DiscountWeight"].Count); foreach(SimpleJSON.JSONNode __e in _json["DiscountWeight"].Children) { if (!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  int __v;  __v = (int)__e;  DiscountWeight.Add(__v); }   }
       // Assigned only after every field above has passed its check, so a throwing node is never
       // stored.
       json = _json;
    }

    /// <summary>
    /// Keeps the Discount and DiscountWeight references passed in rather than copying them, so
    /// later changes to the caller's lists show through the properties. The json field stays null.
    /// </summary>
    public ItemStore(int Id, int CellId, int Weight, int ItemType, int ItemId, int ItemNumber, int TokenId, int TokenNumber, List<float> Discount, List<int> DiscountWeight ) 
    {
        this.Id = Id;
        this.CellId = CellId;
        this.Weight = Weight;
        this.ItemType = ItemType;
        this.ItemId = ItemId;
        this.ItemNumber = ItemNumber;
        this.TokenId = TokenId;
        this.TokenNumber = TokenNumber;
        this.Discount = Discount;
        this.DiscountWeight = DiscountWeight;
    }

    /// <summary>
    /// Static entry point for building from a node. It adds nothing beyond calling the JSON
    /// constructor.
    /// </summary>
    public static ItemStore DeserializeItemStore(SimpleJSON.JSONNode _json)
    {
        return new cfg.ItemStore(_json);
    }

    public int Id { get; private set; }
    public int CellId { get; private set; }
    public int Weight { get; private set; }
    public int ItemType { get; private set; }
    public int ItemId { get; private set; }
    public int ItemNumber { get; private set; }
    public int TokenId { get; private set; }
    public int TokenNumber { get; private set; }
    /// <summary>
    /// Discount elements are read as floats and DiscountWeight elements as ints. The constructor
    /// checks only that each element is a number; it never compares the lengths of the two lists.
    /// </summary>
    public System.Collections.Generic.List<float> Discount { get; private set; }
    public System.Collections.Generic.List<int> DiscountWeight { get; private set; }
    public const int __ID__ = -148266642;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// No field is looked up against the tables passed in, so the call has no effect.
    /// </summary>
    public void Resolve(Dictionary<string, object> _tables)
    {
    }

    /// <summary>
    /// No field here carries a localization key, so the translator is never called.
    /// </summary>
    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Every field, including the last, is followed by a comma, so the output has the shape "{
    /// Id:3,CellId:1,...,DiscountWeight:...,}".
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "Id:" + Id + ","
        + "CellId:" + CellId + ","
        + "Weight:" + Weight + ","
        + "ItemType:" + ItemType + ","
        + "ItemId:" + ItemId + ","
        + "ItemNumber:" + ItemNumber + ","
        + "TokenId:" + TokenId + ","
        + "TokenNumber:" + TokenNumber + ","
        + "Discount:" + Bright.Common.StringUtil.CollectionToString(Discount) + ","
        + "DiscountWeight:" + Bright.Common.StringUtil.CollectionToString(DiscountWeight) + ","
        + "}";
    }
}
}
