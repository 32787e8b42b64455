/*
 * Reads a quality and a drop identifier from a JSON node, throwing SerializationException if
 * either is not a number. Resolve and TranslateText are empty, so the pair never changes after
 * construction.
 */
using System.Collections.Generic;
using Bright.Serialization;
using SimpleJSON;





namespace cfg
{
public sealed class RodFragmentExchange :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    /// <summary>
    /// A non-numeric Quality throws before DropID is examined.
    /// </summary>
    public RodFragmentExchange(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["Quality"].IsNumber) { throw new SerializationException(); }  Quality = (int)_json["Quality"]; }
        { if(!_json["DropID"].IsNumber) { throw new SerializationException(); }  DropID = (int)_json["DropID"]; }
    json = _json;
    }

    /// <summary>
    /// Sets no json node, so json stays null for records made this way.
    /// </summary>
    public RodFragmentExchange(int Quality, int DropID ) 
    {
        this.Quality = Quality;
        this.DropID = DropID;
    }

    public static RodFragmentExchange DeserializeRodFragmentExchange(JSONNode _json)
    {
        return new cfg.RodFragmentExchange(_json);
    }

    public int Quality { get; private set; }
    public int DropID { get; private set; }
    

    public const int __ID__ = -2123703206;
    public override int GetTypeId() => __ID__;

    public void Resolve(Dictionary<string, object> _tables)
    {
    }
    
    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "Quality:" + Quality + ","
        + "DropID:" + DropID + ","
        + "}";
    }
}
}
