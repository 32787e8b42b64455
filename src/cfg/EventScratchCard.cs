/*
 * Loads one card record from a SimpleJSON object, mixing int fields with three float fields and
 * two strings. The JSON constructor checks each key's kind in order and throws
 * SerializationException at the first mismatch, so a record is returned only when all nine fields
 * have parsed. DeserializeEventScratchCard wraps that constructor, and ToString prints the fields
 * for logging.
 */
using System.Collections.Generic;
using UnityEngine;
using asap.core;
using SimpleJSON;
using Cysharp.Threading.Tasks;

namespace cfg {

public sealed class EventScratchCard :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;
    public EventScratchCard(SimpleJSON.JSONNode _json) 
    {
        if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        // Float fields pass the same IsNumber check, so both 2 and 2.5 are accepted; values are
        // narrowed to float, so digits beyond about seven significant ones are dropped.
        if(!_json["Weight"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Weight = (float)_json["Weight"];
        if(!_json["DeltaLuck"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  DeltaLuck = (float)_json["DeltaLuck"];
        if(!_json["LuckParameter"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  LuckParameter = (float)_json["LuckParameter"];
        if(!_json["Type"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Type = (int)_json["Type"];
        if(!_json["Icon"].IsString) { throw new Bright.Serialization.SerializationException(); }  Icon = (string)_json["Icon"];
        if(!_json["Card"].IsString) { throw new Bright.Serialization.SerializationException(); }  Card = (string)_json["Card"];
        if(!_json["Count"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Count = (int)_json["Count"];
        if(!_json["DropReward"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  DropReward = (int)_json["DropReward"];
        // Stored only after every check passes, so it is never set on a failed parse and is null
        // on records from the value constructor.
        json = _json;
    }

    /// <summary>
    /// Takes values as given, with no range check on Weight or the luck fields; json is not set.
    /// </summary>
    public EventScratchCard(int ID, float Weight, float DeltaLuck, float LuckParameter, int Type, string Icon, string Card, int Count, int DropReward ) {
        this.ID = ID;
        this.Weight = Weight;
        this.DeltaLuck = DeltaLuck;
        this.LuckParameter = LuckParameter;
        this.Type = Type;
        this.Icon = Icon;
        this.Card = Card;
        this.Count = Count;
        this.DropReward = DropReward;
    }

    public static EventScratchCard DeserializeEventScratchCard(SimpleJSON.JSONNode _json)
    {
        return new EventScratchCard(_json);
    }

    public int ID { get; private set; }
    public float Weight { get; private set; }
    public float DeltaLuck { get; private set; }
    public float LuckParameter { get; private set; }
    public int Type { get; private set; }
    public string Icon { get; private set; }
    public string Card { get; private set; }
    public int Count { get; private set; }
    public int DropReward { get; private set; }
    public const int __ID__ = 355748432;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Float fields go through the default conversion, which follows the current culture, so 0.5
    /// may print as "0,5" where the comma is the decimal mark; the text ends in ",}".
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "Weight:" + Weight + ","
        + "DeltaLuck:" + DeltaLuck + ","
        + "LuckParameter:" + LuckParameter + ","
        + "Type:" + Type + ","
        + "Icon:" + Icon + ","
        + "Card:" + Card + ","
        + "Count:" + Count + ","
        + "DropReward:" + DropReward + ","
        + "}";
    }
}

}
