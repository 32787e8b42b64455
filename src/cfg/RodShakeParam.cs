/*
 * Reads a shake description from a JSON object: an animation name plus four float lists of
 * position and scale amplitudes and periods. The JSON constructor checks types and converts
 * values, and DeserializeRodShakeParam forwards to it. The second constructor takes ready-made
 * values unchecked.
 */
using Bright.Serialization;
using System.Collections.Generic;
using SimpleJSON;



namespace cfg
{
public sealed class RodShakeParam :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Set to the source node only after every field parses; stays null when the object is built
    /// through the value constructor.
    /// </summary>
    public JSONNode json;

    /// <summary>
    /// Animation must be a JSON string, and each list must be a JSON array of numbers; anything
    /// else, an absent key included, throws SerializationException. For example, "PosAmp":[0.1,
    /// 0.2] gives [0.1f, 0.2f], and the four lists may differ in length.
    /// </summary>
    public RodShakeParam(JSONNode _json) 
    {
        { if(!_json["Animation"].IsString) { throw new SerializationException(); }  Animation = _json["Animation"]; }
        { if(!_json["PosAmp"].IsArray) { throw new SerializationException(); } PosAmp = new System.Collections.Generic.List<float>(_json["PosAmp"].Count); foreach(JSONNode __e in _json["PosAmp"].Children) { if(!__e.IsNumber) { throw new SerializationException(); }  float __v;  __v = (float)(__e);  PosAmp.Add(__v); }   }
        { if(!_json["PosPeriod"].IsArray) { throw new SerializationException(); } PosPeriod = new System.Collections.Generic.List<float>(_json["PosPeriod"].Count); foreach(JSONNode __e in _json["PosPeriod"].Children) { if(!__e.IsNumber) { throw new SerializationException(); }  float __v;  __v = (float)(__e);  PosPeriod.Add(__v); }   }
        { if(!_json["ScaleAmp"].IsArray) { throw new SerializationException(); } ScaleAmp = new System.Collections.Generic.List<float>(_json["ScaleAmp"].Count); foreach(JSONNode __e in _json["ScaleAmp"].Children) { if(!__e.IsNumber) { throw new SerializationException(); }  float __v;  __v = (float)(__e);  ScaleAmp.Add(__v); }   }
        { if(!_json["ScalePeriod"].IsArray) { throw new SerializationException(); } ScalePeriod = new System.Collections.Generic.List<float>(_json["ScalePeriod"].Count); foreach(JSONNode __e in _json["ScalePeriod"].Children) { if(!__e.IsNumber) { throw new SerializationException(); }  float __v;  __v = (float)(__e);  ScalePeriod.Add(__v); }   }
        json = _json;
    }

    /// <summary>
    /// Keeps the caller's string and list references as they are, without validation, so the
    /// caller's lists stay shared with this object.
    /// </summary>
    public RodShakeParam(string Animation, System.Collections.Generic.List<float> PosAmp, System.Collections.Generic.List<float> PosPeriod, System.Collections.Generic.List<float> ScaleAmp, System.Collections.Generic.List<float> ScalePeriod ) 
    {
        this.Animation = Animation;
        this.PosAmp = PosAmp;
        this.PosPeriod = PosPeriod;
        this.ScaleAmp = ScaleAmp;
        this.ScalePeriod = ScalePeriod;
    }

    /// <summary>
    /// Forwards to the JSON constructor and lets its exceptions propagate.
    /// </summary>
    public static RodShakeParam DeserializeRodShakeParam(JSONNode _json)
    {
        return new cfg.RodShakeParam(_json);
    }

    /// <summary>
    /// 对应的动画状态
    /// </summary>
    public string Animation { get; private set; }
    /// <summary>
    /// 元素是颠簸幅度
    /// </summary>
    public System.Collections.Generic.List<float> PosAmp { get; private set; }
    /// <summary>
    /// 元素是颠簸周期
    /// </summary>
    public System.Collections.Generic.List<float> PosPeriod { get; private set; }
    /// <summary>
    /// 元素是颠簸幅度
    /// </summary>
    public System.Collections.Generic.List<float> ScaleAmp { get; private set; }
    /// <summary>
    /// 元素是颠簸周期
    /// </summary>
    public System.Collections.Generic.List<float> ScalePeriod { get; private set; }

    /// <summary>
    /// Fixed identifier for this bean type, returned by GetTypeId.
    /// </summary>
    public const int __ID__ = 2121057838;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Animation is concatenated directly, so a null name prints as empty, while each list goes
        // through CollectionToString; the result ends with ",}".
        return "{ "
        + "Animation:" + Animation + ","
        + "PosAmp:" + Bright.Common.StringUtil.CollectionToString(PosAmp) + ","
        + "PosPeriod:" + Bright.Common.StringUtil.CollectionToString(PosPeriod) + ","
        + "ScaleAmp:" + Bright.Common.StringUtil.CollectionToString(ScaleAmp) + ","
        + "ScalePeriod:" + Bright.Common.StringUtil.CollectionToString(ScalePeriod) + ","
        + "}";
    }
}

}
