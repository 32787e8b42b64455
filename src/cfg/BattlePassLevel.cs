/*
 * Pairs a level id with an experience value, read from the JSON fields "Id" and "Exp" or passed in
 * directly; nothing needs resolving or translating.
 */
namespace cfg
{
public sealed class BattlePassLevel :  Bright.Config.BeanBase 
{
    /// <summary>
    /// If either field is non-numeric, a SerializationException is thrown before json is stored.
    /// </summary>
    public BattlePassLevel(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["Id"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Id = (int)_json["Id"]; }
        { if(!_json["Exp"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Exp = (int)_json["Exp"]; }
        this.json = _json;
    }

    public BattlePassLevel(int Id, int Exp ) 
    {
        this.Id = Id;
        this.Exp = Exp;
    }

    public static BattlePassLevel DeserializeBattlePassLevel(SimpleJSON.JSONNode _json)
    {
        return new BattlePassLevel(_json);
    }

    public int Id { get; private set; }
    public int Exp { get; private set; }
    public SimpleJSON.JSONNode json;

    public const int __ID__ = -1096089605;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // For Id 3 and Exp 120 this gives "{ Id:3,Exp:120,}", with a trailing comma before the
        // closing brace.
        return "{ "
        + "Id:" + Id + ","
        + "Exp:" + Exp + ","
        + "}";
    }
}

}
