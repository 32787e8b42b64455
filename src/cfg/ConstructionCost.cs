/*
 * A FishBuffType variant that carries a single float Param, read after the base has processed the
 * same JSON node. Apart from Param it adds nothing, so Resolve and TranslateText simply defer to
 * the base.
 */
namespace cfg
{
using System;
using Bright.Serialization;
using System.Collections.Generic;
using SimpleJSON;


public sealed partial class ConstructionCost : cfg.FishBuffType 
{
    /// <summary>
    /// Param must be a JSON number and is narrowed to float. Otherwise SerializationException is
    /// thrown after the base part has already been read.
    /// </summary>
    public ConstructionCost(JSONNode _json)  : base(_json)
    {
        if(!_json["Param"].IsNumber) { throw new SerializationException(); } Param = (float)_json["Param"];
          json = _json;
    }

    /// <summary>
    /// Uses the parameterless base constructor and leaves json null.
    /// </summary>
    public ConstructionCost(float Param ) : base() 
    {
        this.Param = Param;
    }

    public new static ConstructionCost DeserializeConstructionCost(JSONNode _json)
    {
        return new cfg.ConstructionCost(_json);
    }

    public float Param { get; private set; }
    
    
    public JSONNode json;

    public const int __ID__ = 2145757278;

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
    /// Prints only Param, not the base's fields.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "Param:" + Param + ","
        + "}";
    }
}

}
