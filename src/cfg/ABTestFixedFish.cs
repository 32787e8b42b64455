/*
 * Carries a list of integers as the A/B test variant chosen when the hub's "$type" is
 * "ABTestFixedFish". The JSON constructor requires FixedFish to be an array whose every element is
 * a number. The list is presized from the array count, an empty array yields an empty list, and
 * the first non-numeric element throws SerializationException before the node is stored.
 */
using System;
using System.Collections.Generic;
using Bright.Serialization;
using System.Collections.Generic;
using SimpleJSON;


namespace cfg
{
public sealed class ABTestFixedFish :  cfg.ABTestHub 
{
    public SimpleJSON.JSONNode json;

    public ABTestFixedFish(SimpleJSON.JSONNode _json) 
    : base(_json) 
    {
        { var __json0 = _json["FixedFish"]; if(!__json0.IsArray) { throw new SerializationException(); } FixedFish = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  { if(!__e0.IsNumber) { throw new  Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; }   FixedFish.Add(__v0); }  }
        json= _json;
    }

    /// <summary>
    /// Keeps the caller's list instance rather than copying it, so later changes to that list show
    /// through FixedFish.
    /// </summary>
    public ABTestFixedFish(System.Collections.Generic.List<int> FixedFish ) : base() 
    {
        this.FixedFish = FixedFish;
    }

    public static ABTestFixedFish DeserializeABTestFixedFish(SimpleJSON.JSONNode _json)
    {
        return new cfg.ABTestFixedFish(_json);
    }

    public System.Collections.Generic.List<int> FixedFish { get; private set; }

    public const int __ID__ = -1879737127;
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
        + "FixedFish:" + Bright.Common.StringUtil.CollectionToString(FixedFish) + ","
        + "}";
    }
}
}
