/*
 * Binds an integer ID to one polymorphic ABTestHub payload read from the EventDataHub key. The
 * JSON constructor requires ID to be a number and EventDataHub to be an object. It then hands that
 * object to ABTestHub.DeserializeABTestHub, which picks the concrete subclass from its "$type"
 * string, so any mismatch surfaces as SerializationException. Resolve and TranslateText forward to
 * the payload.
 */
using System;
using System.Collections.Generic;
using Bright.Serialization;
using System.Collections.Generic;
using SimpleJSON;


namespace cfg
{
public sealed class ABTestEvent :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    public ABTestEvent(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new  Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"]; }
        { if(!_json["EventDataHub"].IsObject) { throw new  Bright.Serialization.SerializationException(); }  EventDataHub = cfg.ABTestHub.DeserializeABTestHub(_json["EventDataHub"]); }
        json= _json;
    }


    public ABTestEvent(int ID, cfg.ABTestHub EventDataHub ) 
    {
        this.ID = ID;
        this.EventDataHub = EventDataHub;
    }

    public static ABTestEvent DeserializeABTestEvent(SimpleJSON.JSONNode _json)
    {
        return new cfg.ABTestEvent(_json);
    }

    public int ID { get; private set; }
    public cfg.ABTestHub EventDataHub { get; private set; }

    public const int __ID__ = -122817017;
    public override int GetTypeId() => __ID__;

    public void Resolve(Dictionary<string, object> _tables)
    {
        // The null-conditional call only matters for instances from the value constructor, since
        // the JSON path either sets a hub or throws.
        this.EventDataHub?.Resolve(_tables);
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        this.EventDataHub?.TranslateText(translator);
    }

    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "EventDataHub:" + EventDataHub + ","
        + "}";
    }
}
}
