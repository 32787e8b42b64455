/*
 * Provides one concrete buff rule that carries a single float parameter. FishBuffType's dispatcher
 * creates it when the node's $type is ExtraGold. Its JSON constructor first runs the base
 * constructor, which stores the node, and then checks and reads Param.
 */
namespace cfg
{
using System;
using Bright.Common;
using Bright.Serialization;

public sealed class ExtraGold : FishBuffType 
{
    /// <summary>
    /// Hides the base class field of the same name; the JSON constructor sets both fields to the
    /// same node.
    /// </summary>
    public new SimpleJSON.JSONNode json;
    public new const int __ID__ = 1750278256;

    public ExtraGold(SimpleJSON.JSONNode _json) : base(_json)
    {
        { if(!_json["Param"].IsNumber) { throw new SerializationException(); }  Param = (float)_json["Param"]; }
        json = _json;
    }

    public ExtraGold(float Param )  : base()
    {
        this.Param = Param;
        
    }

    public static new ExtraGold DeserializeExtraGold(SimpleJSON.JSONNode _json)
    {
        return new cfg.ExtraGold(_json);
    }

    public float Param { get; private set; }
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Only forwards to the base class, whose Resolve is empty, so no linking takes place.
    /// </summary>
    public override void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        base.Resolve(_tables);
    }

    public override void TranslateText(System.Func<string, string, string> translator)
    {
        base.TranslateText(translator);
    }

    public override string ToString()
    {
        // Prints only Param; for example, a Param of 2 gives "{ Param:2,}".
        return "{ "
        + "Param:" + Param + ","
        + "}";
    }
}
}
