/*
 * A FishBuffType variant that carries one float parameter. The JSON constructor lets the base read
 * its part of the node first and then requires Param to be a number, while Resolve and
 * TranslateText only defer to the base.
 */
namespace cfg
{
using System;
using Bright.Serialization;
using System.Collections.Generic;
using SimpleJSON;


public sealed partial class CollectionTargetExtraPoint : cfg.FishBuffType 
{
    /// <summary>
    /// The base constructor runs on the same node before Param is checked, so a base-level failure
    /// throws before Param is read.
    /// </summary>
    public CollectionTargetExtraPoint(JSONNode _json)  : base(_json)
    {
        if(!_json["Param"].IsNumber) { throw new SerializationException(); } Param = (float)_json["Param"];
          json = _json;
    }

    /// <summary>
    /// Calls the parameterless base constructor and sets only Param, so json stays null.
    /// </summary>
    public CollectionTargetExtraPoint(float Param ) : base() 
    {
        this.Param = Param;
    }

    public new static CollectionTargetExtraPoint DeserializeCollectionTargetExtraPoint(JSONNode _json)
    {
        return new cfg.CollectionTargetExtraPoint(_json);
    }

    public float Param { get; private set; }
    
    
    public JSONNode json;

    public const int __ID__ = 1334360751;

    public override int GetTypeId() => __ID__;

    public override void Resolve(Dictionary<string, object> _tables)
    {
        base.Resolve(_tables);
    }

    public override void TranslateText(System.Func<string, string, string> translator)
    {
        base.TranslateText(translator);
    }

    /// <summary>
    /// Prints only Param; the base's fields are not included.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "Param:" + Param + ","
        + "}";
    }
}

}
