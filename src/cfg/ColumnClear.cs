/*
 * A DiggingItemProp variant holding an integer count and two asset path strings. The JSON
 * constructor runs the base on the same node, then requires Param to be a number and both paths to
 * be strings, and throws SerializationException otherwise. The overrides of Resolve and
 * TranslateText only call the base.
 */
namespace cfg
{
using System;
using Bright.Serialization;
using System.Collections.Generic;
using SimpleJSON;


public sealed partial class ColumnClear : cfg.DiggingItemProp 
{
    /// <summary>
    /// The base reads its part of the node first, so a failure there happens before any field of
    /// this class is read.
    /// </summary>
    public ColumnClear(JSONNode _json)  : base(_json)
    {
        // Cast to int, which truncates any fraction. No lower bound is enforced, so zero or a
        // negative count is stored as given.
        if(!_json["Param"].IsNumber) { throw new SerializationException(); } Param = (int)_json["Param"];
        // Only the JSON kind is checked, so any string value is accepted.
        if(!_json["AppearAnim"].IsString) { throw new SerializationException(); } AppearAnim = (string)_json["AppearAnim"];
        if(!_json["AppearFx"].IsString) { throw new SerializationException(); } AppearFx = (string)_json["AppearFx"];
          json = _json;
    }

    /// <summary>
    /// Uses the parameterless base constructor, stores the three values unchecked and leaves json
    /// null.
    /// </summary>
    public ColumnClear(int Param, string AppearAnim, string AppearFx ) : base() 
    {
        this.Param = Param;
        this.AppearAnim = AppearAnim;
        this.AppearFx = AppearFx;
    }

    public new static ColumnClear DeserializeColumnClear(JSONNode _json)
    {
        return new cfg.ColumnClear(_json);
    }

    ///<summary>
    /// 消除的格子数，
    /// </summary>
    public int Param { get; private set; }

    ///<summary>
    /// 动画地址，
    /// </summary>
    public string AppearAnim { get; private set; }

    ///<summary>
    /// 特效地址，
    /// </summary>
    public string AppearFx { get; private set; }
    
    
    public JSONNode json;

    public const int __ID__ = 807026807;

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
    /// Prints only this class's three fields, not the base's.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "Param:" + Param + ","
        + "AppearAnim:" + AppearAnim + ","
        + "AppearFx:" + AppearFx + ","
        + "}";
    }
}

}
