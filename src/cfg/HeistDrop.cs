/*
 * Holds one row of the drop-group table, pairing an ID with a reward drop ID. Both fields must be
 * JSON numbers, or the constructor throws SerializationException. The raw node is kept in json
 * after parsing. Resolve and TranslateText are empty, since the row has no references and no text.
 */
using SimpleJSON;
using Bright.Serialization;
using System.Collections.Generic;

namespace cfg
{
/// <summary>
/// 强盗（钻头）掉落组
/// </summary>
public sealed partial class HeistDrop : Bright.Config.BeanBase 
{
    public HeistDrop(JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new SerializationException(); }  ID = (int)_json["ID"]; }
        { if(!_json["DropID"].IsNumber) { throw new SerializationException(); }  DropID = (int)_json["DropID"]; }
        json = _json;
    }

    /// <summary>
    /// Builds a row from values without a source node; json stays null.
    /// </summary>
    public HeistDrop(int ID, int DropID ) 
    {
        this.ID = ID;
        this.DropID = DropID;
    }

    public static HeistDrop DeserializeHeistDrop(JSONNode _json)
    {
        return new HeistDrop(_json);
    }

    /// <summary>
    /// 强盗锤子升到几级无穷钻头开启
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 奖励dropid
    /// </summary>
    public int DropID { get; private set; }

    public SimpleJSON.JSONNode json;

    public const int __ID__ = 742707932;
    public override int GetTypeId() => __ID__;

    public void Resolve(Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Text is listed in field order, with a comma after the last field.
        return "{ "
        + "ID:" + ID + ","
        + "DropID:" + DropID + ","
        + "}";
    }
}
}
