/*
 * Maps an integer Quality to a float Scale, both required to be JSON numbers when read from a
 * SimpleJSON node; otherwise a SerializationException is thrown.
 */
namespace cfg
{
public sealed class CollectingPropScale :  Bright.Config.BeanBase 
{
    public CollectingPropScale(SimpleJSON.JSONNode _json)  
    {
        if(!_json["Quality"].IsNumber) { throw new  Bright.Serialization.SerializationException();  }  Quality = (int)_json["Quality"];
        // An integer such as 2 in the JSON also passes IsNumber and becomes 2.0f; precision beyond
        // what a float holds is lost in the conversion.
        if(!_json["Scale"].IsNumber) { throw new  Bright.Serialization.SerializationException();  }  Scale = (float)_json["Scale"];
        json = _json;
    }

    public CollectingPropScale(int Quality, float Scale ) 
    {
        this.Quality = Quality;
        this.Scale = Scale;
    }

    public static CollectingPropScale DeserializeCollectingPropScale(SimpleJSON.JSONNode _json)
    {
        return new cfg.CollectingPropScale(_json);
    }

    public int Quality { get; private set; }
    public float Scale { get; private set; }
    public SimpleJSON.JSONNode json; 
    public const int __ID__ = -691397649;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Scale is formatted by float's ToString, which follows the current culture, so the
        // decimal separator can differ between machines.
        return "{ "
        + "Quality:" + Quality + ","
        + "Scale:" + Scale + ","
        + "}";
    }
}
}
