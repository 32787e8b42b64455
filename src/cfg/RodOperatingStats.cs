/*
 * Builds a settings record of nineteen float lists, each read from a JSON array, covering drawing
 * HP values, bar increase and decrease speeds, hard and soft damping bounds, combo modifiers and
 * bar shake parameters. The JSON constructor checks and converts every array, and
 * DeserializeRodOperatingStats is only a named entry point to it. The second constructor builds
 * the same record from ready-made lists without any checks. Properties have private setters, so
 * only the constructors assign them, and ToString prints every list for inspection.
 */
using Bright.Serialization;
using System.Collections.Generic;
using SimpleJSON;



namespace cfg
{
/// <summary>
/// Sealed, so subclasses cannot change its fields or its GetTypeId result.
/// </summary>
public sealed class RodOperatingStats :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Raw JSON node the object was parsed from. The JSON constructor sets it only after every list
    /// has parsed; the list constructor never touches it, leaving it null. It is a public writable
    /// field, so callers can replace it without affecting the parsed lists.
    /// </summary>
    public JSONNode json;

    /// <summary>
    /// Each block below follows one pattern: require the key to hold an array, create a list sized
    /// to the array's Count, require each element to be a number, then cast it to float and append
    /// it in array order. A non-array value, including an absent key, fails IsArray, and a
    /// non-number element fails IsNumber; both throw SerializationException. For example, [1, 2.5]
    /// yields [1f, 2.5f], while [1, "a"] throws. Empty arrays give empty lists, and nothing
    /// compares lengths across lists. Keys such as BarIncrease_Fast lose their underscore in the
    /// property name.
    /// </summary>
    public RodOperatingStats(JSONNode _json) 
    {
        { if(!_json["MaxDrawingHP"].IsArray) { throw new SerializationException(); } MaxDrawingHP = new System.Collections.Generic.List<float>(_json["MaxDrawingHP"].Count); foreach(JSONNode __e in _json["MaxDrawingHP"].Children) { if(!__e.IsNumber) { throw new SerializationException(); }  float __v;  __v = (float)(__e);  MaxDrawingHP.Add(__v); }   }
        { if(!_json["ExtraDrawingHP"].IsArray) { throw new SerializationException(); } ExtraDrawingHP = new System.Collections.Generic.List<float>(_json["ExtraDrawingHP"].Count); foreach(JSONNode __e in _json["ExtraDrawingHP"].Children) { if(!__e.IsNumber) { throw new SerializationException(); }  float __v;  __v = (float)(__e);  ExtraDrawingHP.Add(__v); }   }
        { if(!_json["ComboDrawingHP"].IsArray) { throw new SerializationException(); } ComboDrawingHP = new System.Collections.Generic.List<float>(_json["ComboDrawingHP"].Count); foreach(JSONNode __e in _json["ComboDrawingHP"].Children) { if(!__e.IsNumber) { throw new SerializationException(); }  float __v;  __v = (float)(__e);  ComboDrawingHP.Add(__v); }   }
        { if(!_json["MinDrawingHP"].IsArray) { throw new SerializationException(); } MinDrawingHP = new System.Collections.Generic.List<float>(_json["MinDrawingHP"].Count); foreach(JSONNode __e in _json["MinDrawingHP"].Children) { if(!__e.IsNumber) { throw new SerializationException(); }  float __v;  __v = (float)(__e);  MinDrawingHP.Add(__v); }   }
        { if(!_json["BarIncrease_Fast"].IsArray) { throw new SerializationException(); } BarIncreaseFast = new System.Collections.Generic.List<float>(_json["BarIncrease_Fast"].Count); foreach(JSONNode __e in _json["BarIncrease_Fast"].Children) { if(!__e.IsNumber) { throw new SerializationException(); }  float __v;  __v = (float)(__e);  BarIncreaseFast.Add(__v); }   }
        { if(!_json["BarDecrease_Fast"].IsArray) { throw new SerializationException(); } BarDecreaseFast = new System.Collections.Generic.List<float>(_json["BarDecrease_Fast"].Count); foreach(JSONNode __e in _json["BarDecrease_Fast"].Children) { if(!__e.IsNumber) { throw new SerializationException(); }  float __v;  __v = (float)(__e);  BarDecreaseFast.Add(__v); }   }
        { if(!_json["BarIncrease_Slow"].IsArray) { throw new SerializationException(); } BarIncreaseSlow = new System.Collections.Generic.List<float>(_json["BarIncrease_Slow"].Count); foreach(JSONNode __e in _json["BarIncrease_Slow"].Children) { if(!__e.IsNumber) { throw new SerializationException(); }  float __v;  __v = (float)(__e);  BarIncreaseSlow.Add(__v); }   }
        { if(!_json["BarDecrease_Slow"].IsArray) { throw new SerializationException(); } BarDecreaseSlow = new System.Collections.Generic.List<float>(_json["BarDecrease_Slow"].Count); foreach(JSONNode __e in _json["BarDecrease_Slow"].Children) { if(!__e.IsNumber) { throw new SerializationException(); }  float __v;  __v = (float)(__e);  BarDecreaseSlow.Add(__v); }   }
        { if(!_json["MinDamp_Hard"].IsArray) { throw new SerializationException(); } MinDampHard = new System.Collections.Generic.List<float>(_json["MinDamp_Hard"].Count); foreach(JSONNode __e in _json["MinDamp_Hard"].Children) { if(!__e.IsNumber) { throw new SerializationException(); }  float __v;  __v = (float)(__e);  MinDampHard.Add(__v); }   }
        { if(!_json["MaxDamp_Hard"].IsArray) { throw new SerializationException(); } MaxDampHard = new System.Collections.Generic.List<float>(_json["MaxDamp_Hard"].Count); foreach(JSONNode __e in _json["MaxDamp_Hard"].Children) { if(!__e.IsNumber) { throw new SerializationException(); }  float __v;  __v = (float)(__e);  MaxDampHard.Add(__v); }   }
        { if(!_json["MinDamp_Soft"].IsArray) { throw new SerializationException(); } MinDampSoft = new System.Collections.Generic.List<float>(_json["MinDamp_Soft"].Count); foreach(JSONNode __e in _json["MinDamp_Soft"].Children) { if(!__e.IsNumber) { throw new SerializationException(); }  float __v;  __v = (float)(__e);  MinDampSoft.Add(__v); }   }
        { if(!_json["MaxDamp_Soft"].IsArray) { throw new SerializationException(); } MaxDampSoft = new System.Collections.Generic.List<float>(_json["MaxDamp_Soft"].Count); foreach(JSONNode __e in _json["MaxDamp_Soft"].Children) { if(!__e.IsNumber) { throw new SerializationException(); }  float __v;  __v = (float)(__e);  MaxDampSoft.Add(__v); }   }
        { if(!_json["ComboInc"].IsArray) { throw new SerializationException(); } ComboInc = new System.Collections.Generic.List<float>(_json["ComboInc"].Count); foreach(JSONNode __e in _json["ComboInc"].Children) { if(!__e.IsNumber) { throw new SerializationException(); }  float __v;  __v = (float)(__e);  ComboInc.Add(__v); }   }
        { if(!_json["ComboZoneScale"].IsArray) { throw new SerializationException(); } ComboZoneScale = new System.Collections.Generic.List<float>(_json["ComboZoneScale"].Count); foreach(JSONNode __e in _json["ComboZoneScale"].Children) { if(!__e.IsNumber) { throw new SerializationException(); }  float __v;  __v = (float)(__e);  ComboZoneScale.Add(__v); }   }
        { if(!_json["ComboBarIncAmp"].IsArray) { throw new SerializationException(); } ComboBarIncAmp = new System.Collections.Generic.List<float>(_json["ComboBarIncAmp"].Count); foreach(JSONNode __e in _json["ComboBarIncAmp"].Children) { if(!__e.IsNumber) { throw new SerializationException(); }  float __v;  __v = (float)(__e);  ComboBarIncAmp.Add(__v); }   }
        { if(!_json["ComboBarDecAmp"].IsArray) { throw new SerializationException(); } ComboBarDecAmp = new System.Collections.Generic.List<float>(_json["ComboBarDecAmp"].Count); foreach(JSONNode __e in _json["ComboBarDecAmp"].Children) { if(!__e.IsNumber) { throw new SerializationException(); }  float __v;  __v = (float)(__e);  ComboBarDecAmp.Add(__v); }   }
        { if(!_json["BarShakeBounceRand"].IsArray) { throw new SerializationException(); } BarShakeBounceRand = new System.Collections.Generic.List<float>(_json["BarShakeBounceRand"].Count); foreach(JSONNode __e in _json["BarShakeBounceRand"].Children) { if(!__e.IsNumber) { throw new SerializationException(); }  float __v;  __v = (float)(__e);  BarShakeBounceRand.Add(__v); }   }
        { if(!_json["BarShakeMinAmp"].IsArray) { throw new SerializationException(); } BarShakeMinAmp = new System.Collections.Generic.List<float>(_json["BarShakeMinAmp"].Count); foreach(JSONNode __e in _json["BarShakeMinAmp"].Children) { if(!__e.IsNumber) { throw new SerializationException(); }  float __v;  __v = (float)(__e);  BarShakeMinAmp.Add(__v); }   }
        { if(!_json["BarShakeMaxAmp"].IsArray) { throw new SerializationException(); } BarShakeMaxAmp = new System.Collections.Generic.List<float>(_json["BarShakeMaxAmp"].Count); foreach(JSONNode __e in _json["BarShakeMaxAmp"].Children) { if(!__e.IsNumber) { throw new SerializationException(); }  float __v;  __v = (float)(__e);  BarShakeMaxAmp.Add(__v); }   }
        // Reached only once all nineteen lists have parsed; an exception above ends construction,
        // so no caller receives a half-filled object.
        json = _json;
    }

    /// <summary>
    /// Stores each argument reference directly, so the new object shares the caller's lists, and
    /// later edits to them show through. Nulls and lists of any length are accepted unchecked, and
    /// json is left null. Parameter names keep the JSON key spelling, underscores included.
    /// </summary>
    public RodOperatingStats(System.Collections.Generic.List<float> MaxDrawingHP, System.Collections.Generic.List<float> ExtraDrawingHP, System.Collections.Generic.List<float> ComboDrawingHP, System.Collections.Generic.List<float> MinDrawingHP, System.Collections.Generic.List<float> BarIncrease_Fast, System.Collections.Generic.List<float> BarDecrease_Fast, System.Collections.Generic.List<float> BarIncrease_Slow, System.Collections.Generic.List<float> BarDecrease_Slow, System.Collections.Generic.List<float> MinDamp_Hard, System.Collections.Generic.List<float> MaxDamp_Hard, System.Collections.Generic.List<float> MinDamp_Soft, System.Collections.Generic.List<float> MaxDamp_Soft, System.Collections.Generic.List<float> ComboInc, System.Collections.Generic.List<float> ComboZoneScale, System.Collections.Generic.List<float> ComboBarIncAmp, System.Collections.Generic.List<float> ComboBarDecAmp, System.Collections.Generic.List<float> BarShakeBounceRand, System.Collections.Generic.List<float> BarShakeMinAmp, System.Collections.Generic.List<float> BarShakeMaxAmp ) 
    {
        this.MaxDrawingHP = MaxDrawingHP;
        this.ExtraDrawingHP = ExtraDrawingHP;
        this.ComboDrawingHP = ComboDrawingHP;
        this.MinDrawingHP = MinDrawingHP;
        // The underscore-named parameters from here to MaxDamp_Soft map onto properties without
        // the underscore, matching how the JSON constructor maps keys of the same names.
        this.BarIncreaseFast = BarIncrease_Fast;
        this.BarDecreaseFast = BarDecrease_Fast;
        this.BarIncreaseSlow = BarIncrease_Slow;
        this.BarDecreaseSlow = BarDecrease_Slow;
        this.MinDampHard = MinDamp_Hard;
        this.MaxDampHard = MaxDamp_Hard;
        this.MinDampSoft = MinDamp_Soft;
        this.MaxDampSoft = MaxDamp_Soft;
        // From ComboInc through BarShakeMaxAmp, parameter and property names are identical.
        this.ComboInc = ComboInc;
        this.ComboZoneScale = ComboZoneScale;
        this.ComboBarIncAmp = ComboBarIncAmp;
        this.ComboBarDecAmp = ComboBarDecAmp;
        this.BarShakeBounceRand = BarShakeBounceRand;
        this.BarShakeMinAmp = BarShakeMinAmp;
        this.BarShakeMaxAmp = BarShakeMaxAmp;
    }

    /// <summary>
    /// Only forwards to the JSON constructor, so it throws the same SerializationException on
    /// malformed input and never returns null.
    /// </summary>
    public static RodOperatingStats DeserializeRodOperatingStats(JSONNode _json)
    {
        return new cfg.RodOperatingStats(_json);
    }

    /// <summary>
    /// 自动拉起力量，值越低越快
    /// </summary>
    public System.Collections.Generic.List<float> MaxDrawingHP { get; private set; }
    /// <summary>
    /// Like every list here, it can be reassigned only inside the constructors, yet its contents
    /// stay open to Add or index writes by anyone holding the list.
    /// </summary>
    public System.Collections.Generic.List<float> ExtraDrawingHP { get; private set; }
    public System.Collections.Generic.List<float> ComboDrawingHP { get; private set; }
    public System.Collections.Generic.List<float> MinDrawingHP { get; private set; }
    /// <summary>
    /// 纵轴条左右移动速度(HP差过大时)
    /// </summary>
    public System.Collections.Generic.List<float> BarIncreaseFast { get; private set; }
    /// <summary>
    /// Filled from the BarDecrease_Fast key.
    /// </summary>
    public System.Collections.Generic.List<float> BarDecreaseFast { get; private set; }
    /// <summary>
    /// 纵轴条左右移动速度 缓慢
    /// </summary>
    public System.Collections.Generic.List<float> BarIncreaseSlow { get; private set; }
    /// <summary>
    /// Filled from the BarDecrease_Slow key, the slow counterpart of BarDecreaseFast.
    /// </summary>
    public System.Collections.Generic.List<float> BarDecreaseSlow { get; private set; }
    /// <summary>
    /// The four damping lists are filled from MinDamp_Hard, MaxDamp_Hard, MinDamp_Soft and
    /// MaxDamp_Soft. Nothing here checks that a Min entry stays at or below the matching Max entry.
    /// </summary>
    public System.Collections.Generic.List<float> MinDampHard { get; private set; }
    public System.Collections.Generic.List<float> MaxDampHard { get; private set; }
    public System.Collections.Generic.List<float> MinDampSoft { get; private set; }
    public System.Collections.Generic.List<float> MaxDampSoft { get; private set; }
    /// <summary>
    /// 连击力量增益
    /// </summary>
    public System.Collections.Generic.List<float> ComboInc { get; private set; }
    /// <summary>
    /// 连击放大倍数
    /// </summary>
    public System.Collections.Generic.List<float> ComboZoneScale { get; private set; }
    /// <summary>
    /// 连击时速度提高的倍数(收竿方)
    /// </summary>
    public System.Collections.Generic.List<float> ComboBarIncAmp { get; private set; }
    /// <summary>
    /// Read from the ComboBarDecAmp key; its length is not tied to that of ComboBarIncAmp.
    /// </summary>
    public System.Collections.Generic.List<float> ComboBarDecAmp { get; private set; }
    /// <summary>
    /// 纵轴条震动反弹 随机力
    /// </summary>
    public System.Collections.Generic.List<float> BarShakeBounceRand { get; private set; }
    /// <summary>
    /// 纵轴条震动幅度
    /// </summary>
    public System.Collections.Generic.List<float> BarShakeMinAmp { get; private set; }
    /// <summary>
    /// Like the damping pairs, nothing keeps it at or above BarShakeMinAmp element by element.
    /// </summary>
    public System.Collections.Generic.List<float> BarShakeMaxAmp { get; private set; }

    /// <summary>
    /// Fixed identifier for this bean type, returned unchanged by GetTypeId below.
    /// </summary>
    public const int __ID__ = -340148891;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Has an empty body, so calling it with any table dictionary, even null, leaves the object
    /// unchanged.
    /// </summary>
    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    /// <summary>
    /// Also empty: the translator is never invoked and no value is altered.
    /// </summary>
    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Joins each property name with its list, as formatted by
        // Bright.Common.StringUtil.CollectionToString, in declaration order. The result starts
        // with "{ " and ends with ",}" because a comma follows every entry, the last included. A
        // null list, possible through the list constructor, is passed straight to
        // CollectionToString.
        return "{ "
        + "MaxDrawingHP:" + Bright.Common.StringUtil.CollectionToString(MaxDrawingHP) + ","
        + "ExtraDrawingHP:" + Bright.Common.StringUtil.CollectionToString(ExtraDrawingHP) + ","
        + "ComboDrawingHP:" + Bright.Common.StringUtil.CollectionToString(ComboDrawingHP) + ","
        + "MinDrawingHP:" + Bright.Common.StringUtil.CollectionToString(MinDrawingHP) + ","
        + "BarIncreaseFast:" + Bright.Common.StringUtil.CollectionToString(BarIncreaseFast) + ","
        + "BarDecreaseFast:" + Bright.Common.StringUtil.CollectionToString(BarDecreaseFast) + ","
        + "BarIncreaseSlow:" + Bright.Common.StringUtil.CollectionToString(BarIncreaseSlow) + ","
        + "BarDecreaseSlow:" + Bright.Common.StringUtil.CollectionToString(BarDecreaseSlow) + ","
        + "MinDampHard:" + Bright.Common.StringUtil.CollectionToString(MinDampHard) + ","
        + "MaxDampHard:" + Bright.Common.StringUtil.CollectionToString(MaxDampHard) + ","
        + "MinDampSoft:" + Bright.Common.StringUtil.CollectionToString(MinDampSoft) + ","
        + "MaxDampSoft:" + Bright.Common.StringUtil.CollectionToString(MaxDampSoft) + ","
        + "ComboInc:" + Bright.Common.StringUtil.CollectionToString(ComboInc) + ","
        + "ComboZoneScale:" + Bright.Common.StringUtil.CollectionToString(ComboZoneScale) + ","
        + "ComboBarIncAmp:" + Bright.Common.StringUtil.CollectionToString(ComboBarIncAmp) + ","
        + "ComboBarDecAmp:" + Bright.Common.StringUtil.CollectionToString(ComboBarDecAmp) + ","
        + "BarShakeBounceRand:" + Bright.Common.StringUtil.CollectionToString(BarShakeBounceRand) + ","
        + "BarShakeMinAmp:" + Bright.Common.StringUtil.CollectionToString(BarShakeMinAmp) + ","
        + "BarShakeMaxAmp:" + Bright.Common.StringUtil.CollectionToString(BarShakeMaxAmp) + ","
        + "}";
    }
}

}
