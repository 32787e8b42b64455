/*
 * Abstract base for the A/B test payload variants, which are chosen by the "$type" string of a
 * JSON object. DeserializeABTestHub maps each of five type names to its subclass constructor, and
 * that constructor in turn runs the base one to store the node. Any other name, including an
 * absent one, throws SerializationException.
 */
using System;
using System.Collections.Generic;
using Bright.Serialization;
using System.Collections.Generic;
using SimpleJSON;


namespace cfg
{
public abstract class ABTestHub : Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;
    public ABTestHub(SimpleJSON.JSONNode _json) 
    {
        json= _json;
    }

    public ABTestHub() 
    {
    }

    public static ABTestHub DeserializeABTestHub(SimpleJSON.JSONNode _json)
    {
        switch((string)_json["$type"])
        {
            case "ABTestFixedFish": return new cfg.ABTestFixedFish(_json);
            case "ABTestNoFail": return new cfg.ABTestNoFail(_json);
            case "ABTestMapID": return new cfg.ABTestMapID(_json);
            case "ABTestConstructionID": return new cfg.ABTestConstructionID(_json);
            case "ABTestEventID": return new cfg.ABTestEventID(_json);
            default: throw new SerializationException();
        }
    }


    /// <summary>
    /// Empty hooks that subclasses override and call through base; ABTestEvent and ABTestMapData
    /// reach them via their hub properties.
    /// </summary>
    public virtual void Resolve(Dictionary<string, object> _tables)
    {
    }

    public virtual void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "}";
    }
}
}
