/*
 * Reads a fish buff type that carries a single float, Param, from JSON after the base type reads
 * its part, keeps the node, and leaves Resolve and TranslateText to the base type.
 */
using SimpleJSON;
using System;
using System.Collections.Generic;
using Bright.Serialization;




namespace cfg
{
public sealed class Event1v1RodBuff : cfg.FishBuffType 
{
    public Event1v1RodBuff(SimpleJSON.JSONNode _json) : base(_json)
    {
        // A missing or non-number Param stops construction. A whole number such as 2 is accepted
        // and stored as 2f.
        if(!_json["Param"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Param = (float)_json["Param"]; 
        json = _json;
    }

    public Event1v1RodBuff(float Param ) : base() {
        this.Param = Param;
    }

    public static Event1v1RodBuff DeserializeEvent1v1RodBuff(SimpleJSON.JSONNode _json)
    {
        return new cfg.Event1v1RodBuff(_json);
    }

    /// <summary>
    /// 增加的幸运
    /// </summary>
    public float Param { get; private set; }
   
    public SimpleJSON.JSONNode json;

    public const int __ID__ = -461146968;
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
        // With Param 0.5 the text is { Param:0.5,}, though the decimal mark follows the current
        // culture.
        return "{ "
        + "Param:" + Param + ","
        + "}";
    }
}

}
