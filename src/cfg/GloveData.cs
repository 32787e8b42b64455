/*
 * Builds one glove row from a JSON object that must hold a numeric ID and a string Fbx, and throws
 * SerializationException if either is missing or of the wrong type.
 */
namespace cfg
{
/// <summary>
/// One GloveData row (手套), read from its JSON object; every field must be present with its type.
/// </summary>
public sealed class GloveData :  Bright.Config.BeanBase 
{
    public GloveData(SimpleJSON.JSONNode _json)
    {
        if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        if(!_json["Fbx"].IsString) { throw new Bright.Serialization.SerializationException(); }  Fbx = _json["Fbx"];
    }

    public static GloveData DeserializeGloveData(SimpleJSON.JSONNode _json)
    {
        return new GloveData(_json);
    }

    public int ID { get; private set; }
    public string Fbx { get; private set; }

    public const int __ID__ = 184633633;
    /// <summary>
    /// GetTypeId always returns the fixed __ID__ constant of this row type.
    /// </summary>
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {

    }

    /// <summary>
    /// Each field is followed by a comma, the last one included, for example { ID:3,Fbx:a,}.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "Fbx:" + Fbx + ","
        + "}";
    }
}

}
