/*
 * Extends DiggingItemProp with an integer parameter and two string fields. The base constructor
 * reads its own fields from the same JSON node first, and only then are these three checked and
 * read.
 */
namespace cfg
{
public sealed class BombClear : DiggingItemProp
 {
    public BombClear(SimpleJSON.JSONNode _json) : base(_json) 
    {
        { if(!_json["Param"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Param = (int)_json["Param"]; }
        { if(!_json["AppearAnim"].IsString) { throw new Bright.Serialization.SerializationException(); }  AppearAnim = (string)_json["AppearAnim"]; }
        { if(!_json["AppearFx"].IsString) { throw new Bright.Serialization.SerializationException(); }  AppearFx = (string)_json["AppearFx"]; }
        this.json = _json;
    }

    /// <summary>
    /// Calls the parameterless base constructor, so the base fields get whatever that constructor
    /// sets.
    /// </summary>
    public BombClear(int Param, string AppearAnim, string AppearFx ) : base() 
    {
        this.Param = Param;
        this.AppearAnim = AppearAnim;
        this.AppearFx = AppearFx;
    }

    public static BombClear DeserializeBombClear(SimpleJSON.JSONNode _json)
    {
        return new BombClear(_json);
    }

    public int Param { get; private set; }
    public string AppearAnim { get; private set; }
    public string AppearFx { get; private set; }
    public SimpleJSON.JSONNode json;

    public const int __ID__ = 1970012331;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Adds nothing of its own; both overrides only forward to the base class.
    /// </summary>
    public override void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
        base.Resolve(_tables);
    }

    public override void TranslateText(System.Func<string, string, string> translator)
    {
        base.TranslateText(translator);
    }

    public override string ToString()
    {
        // Shows only the three fields declared here, not those inherited from DiggingItemProp.
        return "{ "
        + "Param:" + Param + ","
        + "AppearAnim:" + AppearAnim + ","
        + "AppearFx:" + AppearFx + ","
        + "}";
    }
}

}
