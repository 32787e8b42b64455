/*
 * Holds three display numbers read from a JSON object: an integer Height and two float Y
 * positions. Each field is type-checked before the cast, and a mismatch throws a
 * SerializationException. There is no ID field, and Resolve and TranslateText do nothing.
 */
namespace cfg
{
public sealed class DiggingDisplayInit :  Bright.Config.BeanBase 
{
    public DiggingDisplayInit(SimpleJSON.JSONNode _json)
    {
        // Height must be a JSON number and is cast to int. No range check is made, so zero or
        // negative heights are kept.
        if(!_json["Height"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Height = (int)((System.Int32)_json["Height"]);
        // Both Y values are stored as given, with no bounds; an integer such as 3 becomes 3f.
        if(!_json["PropContainerY"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  PropContainerY = (float)((System.Single)_json["PropContainerY"]);
        if(!_json["VirtualCameraY"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  VirtualCameraY = (float)((System.Single)_json["VirtualCameraY"]);   this.json = _json;
    }

    public DiggingDisplayInit(int Height, float PropContainerY, float VirtualCameraY ) 
    {
        this.Height = Height;
        this.PropContainerY = PropContainerY;
        this.VirtualCameraY = VirtualCameraY;
    }

    public static DiggingDisplayInit DeserializeDiggingDisplayInit(SimpleJSON.JSONNode _json)
    {
        return new DiggingDisplayInit(_json);
    }

    public int Height { get; private set; }
    public float PropContainerY { get; private set; }
    public float VirtualCameraY { get; private set; }
   public SimpleJSON.JSONNode json;

    public const int __ID__ = 934646581;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "Height:" + Height + ","
        + "PropContainerY:" + PropContainerY + ","
        + "VirtualCameraY:" + VirtualCameraY + ","
        + "}";
    }
}

}
