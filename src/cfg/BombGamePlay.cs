/*
 * Holds one bomb gameplay row of four integers: id, type, weight and reward. They come from
 * same-named JSON keys or from the value constructor. No linking or translation is done for this
 * type.
 */
namespace cfg
{
public sealed class BombGamePlay :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Any of the four keys that is not a JSON number throws a SerializationException. No range
    /// checks are made, so zero or negative weights load as given.
    /// </summary>
    public BombGamePlay(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"]; }
        { if(!_json["Type"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Type = (int)_json["Type"]; }
        { if(!_json["Weight"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Weight = (int)_json["Weight"]; }
        { if(!_json["Reward"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Reward = (int)_json["Reward"]; }
        this.json = _json;
    }

    public BombGamePlay(int ID, int Type, int Weight, int Reward ) 
    {
        this.ID = ID;
        this.Type = Type;
        this.Weight = Weight;
        this.Reward = Reward;
    }

    public static BombGamePlay DeserializeBombGamePlay(SimpleJSON.JSONNode _json)
    {
        return new BombGamePlay(_json);
    }

    public int ID { get; private set; }
    public int Type { get; private set; }
    public int Weight { get; private set; }
    public int Reward { get; private set; }
    public SimpleJSON.JSONNode json;

    public const int __ID__ = -355257560;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // For ID 1, Type 2, Weight 50 and Reward 7 it yields "{ ID:1,Type:2,Weight:50,Reward:7,}".
        return "{ "
        + "ID:" + ID + ","
        + "Type:" + Type + ","
        + "Weight:" + Weight + ","
        + "Reward:" + Reward + ","
        + "}";
    }
}

}
