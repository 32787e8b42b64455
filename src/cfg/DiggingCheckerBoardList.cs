/*
 * Parses a two-field record, a numeric ID and a string GenericName, from a JSON object and throws
 * a SerializationException if either has the wrong JSON type. It can also be built directly from
 * the two values, in which case json stays null.
 */
namespace cfg
{
public sealed class DiggingCheckerBoardList :  Bright.Config.BeanBase 
{
    public DiggingCheckerBoardList(SimpleJSON.JSONNode _json)
    {
        if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)((System.Int32)_json["ID"]);
        // ID is checked before GenericName, so a record with both fields wrong reports only at the
        // first one. json is set only after both checks pass.
        if(!_json["GenericName"].IsString) { throw new Bright.Serialization.SerializationException(); }  GenericName = (string)((System.String)_json["GenericName"]);   this.json = _json;
    }

    public DiggingCheckerBoardList(int ID, string GenericName ) 
    {
        this.ID = ID;
        this.GenericName = GenericName;
    }

    public static DiggingCheckerBoardList DeserializeDiggingCheckerBoardList(SimpleJSON.JSONNode _json)
    {
        return new DiggingCheckerBoardList(_json);
    }

    /// <summary>
    /// ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 对应的棋盘GenericName
    /// </summary>
    public string GenericName { get; private set; }
   public SimpleJSON.JSONNode json;

    public const int __ID__ = 620002316;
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
        + "ID:" + ID + ","
        + "GenericName:" + GenericName + ","
        + "}";
    }
}

}
