/*
 * Links a number of signed days to a drop id, both of which must be JSON numbers, or a
 * SerializationException is thrown. The rest follows the other records here: empty Resolve and
 * TranslateText, and ToString listing both fields.
 */
using SimpleJSON;
using System;
using System.Collections.Generic;

namespace cfg
{
public sealed class MonthlySign :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    public MonthlySign(SimpleJSON.JSONNode _json) 
    {
        // Read as given, with no range or sign check, so a zero or negative day count is accepted.
        if (!_json["SignDayAccount"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  SignDayAccount = (int)_json["SignDayAccount"];
        if (!_json["DropID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  DropID = (int)_json["DropID"];
       json = _json;
    }

    /// <summary>
    /// Builds the entry without a source node, so json stays null.
    /// </summary>
    public MonthlySign(int SignDayAccount, int DropID ) 
    {
        this.SignDayAccount = SignDayAccount;
        this.DropID = DropID;
    }

    public static MonthlySign DeserializeMonthlySign(SimpleJSON.JSONNode _json)
    {
        return new cfg.MonthlySign(_json);
    }

    public int SignDayAccount { get; private set; }
    public int DropID { get; private set; }
    public const int __ID__ = -1196049590;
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
        + "SignDayAccount:" + SignDayAccount + ","
        + "DropID:" + DropID + ","
        + "}";
    }
}
}
