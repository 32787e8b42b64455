/*
 * Holds one solo-mode event setting read from JSON: a list of integer qualities and three float
 * parameters. The JSON constructor checks each field's JSON type before converting it and keeps
 * the node. The value constructor stores the values it is given. Resolve and TranslateText only
 * pass through to the base type, and ToString prints the four fields.
 */
using SimpleJSON;
using System;
using System.Collections.Generic;
using Bright.Serialization;




namespace cfg
{
public sealed class ES_MoreFish : cfg.EventSoloModeType 
{
    /// <summary>
    /// The base type reads its own part of the same node first. Quality must be a JSON array of
    /// numbers: [1,3] gives a two-item list, and [] gives an empty list. A value that is not an
    /// array, or an item that is not a number, throws SerializationException before the float
    /// fields are read.
    /// </summary>
    public ES_MoreFish(SimpleJSON.JSONNode _json) : base(_json)
    {
        {var _json1 = _json["Quality"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } Quality = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v;  if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v = (int)__e;  Quality.Add(__v); }   }
        if(!_json["FishLuckParam"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  FishLuckParam = (float)_json["FishLuckParam"]; 
        if(!_json["Damage"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Damage = (float)_json["Damage"]; 
        if(!_json["Extra"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Extra = (float)_json["Extra"]; 
        json = _json;
    }

    /// <summary>
    /// Builds the object without JSON, so json stays null. The list is stored by reference, so
    /// later changes the caller makes to it show here.
    /// </summary>
    public ES_MoreFish(System.Collections.Generic.List<int> Quality, float FishLuckParam, float Damage, float Extra ) : base() {
        this.Quality = Quality;
        this.FishLuckParam = FishLuckParam;
        this.Damage = Damage;
        this.Extra = Extra;
    }

    public static ES_MoreFish DeserializeES_MoreFish(SimpleJSON.JSONNode _json)
    {
        return new cfg.ES_MoreFish(_json);
    }

    /// <summary>
    /// Quality
    /// </summary>
    public System.Collections.Generic.List<int> Quality { get; private set; }
    /// <summary>
    /// FishLuckParam
    /// </summary>
    public float FishLuckParam { get; private set; }
    /// <summary>
    /// Damage
    /// </summary>
    public float Damage { get; private set; }
    /// <summary>
    /// Extra
    /// </summary>
    public float Extra { get; private set; }
   
    public SimpleJSON.JSONNode json;

    public const int __ID__ = 1369465822;
    public override int GetTypeId() => __ID__;

    public override void Resolve(Dictionary<string, object> _tables)
    {
        base.Resolve(_tables);
    }

    public override void TranslateText(System.Func<string, string, string> translator)
    {
        base.TranslateText(translator);
    }

    public override string ToString()
    {
        return "{ "
        + "Quality:" + Bright.Common.StringUtil.CollectionToString(Quality) + ","
        + "FishLuckParam:" + FishLuckParam + ","
        + "Damage:" + Damage + ","
        + "Extra:" + Extra + ","
        + "}";
    }
}

}
