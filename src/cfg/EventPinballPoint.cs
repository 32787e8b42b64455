/*
 * Holds one row of pinball scoring data: an integer SpinPoint, float Weight, DeltaLuck and
 * LuckParameter, and four float lists ForceLv1 to ForceLv4. Unlike the other rows here it has no
 * ID field, and SpinPoint is the first value read. The JSON constructor validates and converts
 * each key in order and throws Bright.Serialization.SerializationException at the first mismatch.
 * The value constructor assigns the same fields without checks. Resolve and TranslateText are
 * empty.
 */
namespace cfg
{
public sealed class EventPinballPoint :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Source node, set only at the end of a successful JSON parse; null for value-built objects.
    /// </summary>
    public SimpleJSON.JSONNode json;

    /// <summary>
    /// Fields are read in declaration order, and an exception at any key discards whatever was
    /// parsed before it.
    /// </summary>
    public EventPinballPoint(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["SpinPoint"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  SpinPoint = (int)_json["SpinPoint"];  }
        { if(!_json["Weight"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Weight = (float)_json["Weight"];  }
        { if(!_json["DeltaLuck"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  DeltaLuck = (float)_json["DeltaLuck"];  }
        { if(!_json["LuckParameter"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  LuckParameter = (float)_json["LuckParameter"];  }
        { var __json0 = _json["ForceLv1"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } ForceLv1 = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0;  ForceLv1.Add(__v0); }   }
        { var __json0 = _json["ForceLv2"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } ForceLv2 = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0;  ForceLv2.Add(__v0); }   }
        { var __json0 = _json["ForceLv3"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } ForceLv3 = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0;  ForceLv3.Add(__v0); }   }
        { var __json0 = _json["ForceLv4"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } ForceLv4 = new System.Collections.Generic.List<float>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { float __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (float)__e0;  ForceLv4.Add(__v0); }   }
        // Reached only if all four force lists parsed without error.
        json = _json;
    }

    /// <summary>
    /// Takes values as given; the four lists are stored by reference and not checked for null or
    /// length.
    /// </summary>
    public EventPinballPoint(int SpinPoint, float Weight, float DeltaLuck, float LuckParameter, System.Collections.Generic.List<float> ForceLv1, System.Collections.Generic.List<float> ForceLv2, System.Collections.Generic.List<float> ForceLv3, System.Collections.Generic.List<float> ForceLv4 ) 
    {
        this.SpinPoint = SpinPoint;
        this.Weight = Weight;
        this.DeltaLuck = DeltaLuck;
        this.LuckParameter = LuckParameter;
        this.ForceLv1 = ForceLv1;
        this.ForceLv2 = ForceLv2;
        this.ForceLv3 = ForceLv3;
        this.ForceLv4 = ForceLv4;
    }

    /// <summary>
    /// Forwards to the JSON constructor.
    /// </summary>
    public static EventPinballPoint DeserializeEventPinballPoint(SimpleJSON.JSONNode _json)
    {
        return new EventPinballPoint(_json);
    }

    /// <summary>
    ///通过玩家的得分
    /// </summary>
    public int SpinPoint { get; private set; }
    /// <summary>
    ///权重
    /// </summary>
    public float Weight { get; private set; }
    /// <summary>
    /// Float with no summary; any JSON number is accepted and no range is enforced.
    /// </summary>
    public float DeltaLuck { get; private set; }
    public float LuckParameter { get; private set; }
    /// <summary>
    ///小
    /// </summary>
    public System.Collections.Generic.List<float> ForceLv1 { get; private set; }
    /// <summary>
    ///中
    /// </summary>
    public System.Collections.Generic.List<float> ForceLv2 { get; private set; }
    /// <summary>
    ///大
    /// </summary>
    public System.Collections.Generic.List<float> ForceLv3 { get; private set; }
    /// <summary>
    ///超大
    /// </summary>
    public System.Collections.Generic.List<float> ForceLv4 { get; private set; }
    public const int __ID__ = -391283594;
    /// <summary>
    /// Reports the fixed __ID__ constant declared above.
    /// </summary>
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// Example: SpinPoint 2, Weight 1 and DeltaLuck 0.5 begin the text as "{
    /// SpinPoint:2,Weight:1,DeltaLuck:0.5,"; the float values are formatted by the default
    /// float-to-string conversion.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "SpinPoint:" + SpinPoint + ","
        + "Weight:" + Weight + ","
        + "DeltaLuck:" + DeltaLuck + ","
        + "LuckParameter:" + LuckParameter + ","
        + "ForceLv1:" + Bright.Common.StringUtil.CollectionToString(ForceLv1) + ","
        + "ForceLv2:" + Bright.Common.StringUtil.CollectionToString(ForceLv2) + ","
        + "ForceLv3:" + Bright.Common.StringUtil.CollectionToString(ForceLv3) + ","
        + "ForceLv4:" + Bright.Common.StringUtil.CollectionToString(ForceLv4) + ","
        + "}";
    }
}
}
