/*
 * Reads a record of four fields from a SimpleJSON node: an integer ItemID and three strings. It
 * throws SerializationException as soon as a field has the wrong JSON type. Resolve and
 * TranslateText have empty bodies, so the values are final once constructed.
 */
namespace cfg
{
public sealed class AirDropFbx :  Bright.Config.BeanBase 
{
    public AirDropFbx(SimpleJSON.JSONNode _json)
    {
        if(!_json["ItemID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ItemID = (int)_json["ItemID"];
        if(!_json["Fbx"].IsString) { throw new Bright.Serialization.SerializationException(); }  Fbx = (string)_json["Fbx"];
        if(!_json["FxShow"].IsString) { throw new Bright.Serialization.SerializationException(); }  FxShow = (string)_json["FxShow"];
        if(!_json["AudioShow"].IsString) { throw new Bright.Serialization.SerializationException(); }  AudioShow = (string)_json["AudioShow"];
        // Only this constructor keeps the raw node; the value constructor leaves json null.
        json = _json;
    }

    /// <summary>
    /// Values are stored exactly as given, with no type or null checks.
    /// </summary>
    public AirDropFbx(int ItemID, string Fbx, string FxShow, string AudioShow ) 
    {
        this.ItemID = ItemID;
        this.Fbx = Fbx;
        this.FxShow = FxShow;
        this.AudioShow = AudioShow;
    }

    public static AirDropFbx DeserializeAirDropFbx(SimpleJSON.JSONNode _json)
    {
        return new cfg.AirDropFbx(_json);
    }

    public int ItemID { get; private set; }
    public string Fbx { get; private set; }
    public string FxShow { get; private set; }
    public string AudioShow { get; private set; }
    public SimpleJSON.JSONNode json;


    public const int __ID__ = -285369021;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    /// <summary>
    /// With ItemID 3 and the strings a, b and c, this returns "{
    /// ItemID:3,Fbx:a,FxShow:b,AudioShow:c,}", keeping the trailing comma.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ItemID:" + ItemID + ","
        + "Fbx:" + Fbx + ","
        + "FxShow:" + FxShow + ","
        + "AudioShow:" + AudioShow + ","
        + "}";
    }
}
}
