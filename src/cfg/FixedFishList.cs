/*
 * Reads nine numeric fields from one JSON object: eight are cast to int and UIEatHpPercent to
 * float, each after an IsNumber check that throws SerializationException on failure. The
 * positional constructor takes the same nine values in the same order and leaves json null.
 * Resolve and TranslateText do nothing.
 */
using Bright.Serialization;

namespace cfg
{
public sealed class FixedFishList : Bright.Config.BeanBase
{
    public SimpleJSON.JSONNode json;

    /// <summary>
    /// Fields are checked and assigned one at a time, so a bad IfStaPowPopUp is found only after
    /// the first eight were read; json is set last, after all nine succeed.
    /// </summary>
    public FixedFishList(SimpleJSON.JSONNode _json)
    {
        { if(!_json["ID"].IsNumber) { throw new SerializationException(); } ID = (int)_json["ID"]; }
        { if(!_json["FishID"].IsNumber) { throw new SerializationException(); } FishID = (int)_json["FishID"]; }
        { if(!_json["AirDrop"].IsNumber) { throw new SerializationException(); } AirDrop = (int)_json["AirDrop"]; }
        { if(!_json["AirDropIndex"].IsNumber) { throw new SerializationException(); } AirDropIndex = (int)_json["AirDropIndex"]; }
        { if(!_json["EatFishType"].IsNumber) { throw new SerializationException(); } EatFishType = (int)_json["EatFishType"]; }
        { if(!_json["EatenFishID"].IsNumber) { throw new SerializationException(); } EatenFishID = (int)_json["EatenFishID"]; }
        { if(!_json["UIEatHpPercent"].IsNumber) { throw new SerializationException(); } UIEatHpPercent = (float)_json["UIEatHpPercent"]; }
        { if(!_json["RealFishID"].IsNumber) { throw new SerializationException(); } RealFishID = (int)_json["RealFishID"]; }
        { if(!_json["IfStaPowPopUp"].IsNumber) { throw new SerializationException(); } IfStaPowPopUp = (int)_json["IfStaPowPopUp"]; }
        json = _json;
    }

    /// <summary>
    /// Stores the nine arguments as given; neither constructor checks ranges, so for example
    /// IfStaPowPopUp 5 is kept even though only -2 to 1 have a stated meaning.
    /// </summary>
    public FixedFishList(int ID, int FishID, int AirDrop, int AirDropIndex, int EatFishType, int EatenFishID, float UIEatHpPercent, int RealFishID, int IfStaPowPopUp ) {
        this.ID = ID;
        this.FishID = FishID;
        this.AirDrop = AirDrop;
        this.AirDropIndex = AirDropIndex;
        this.EatFishType = EatFishType;
        this.EatenFishID = EatenFishID;
        this.UIEatHpPercent = UIEatHpPercent;
        this.RealFishID = RealFishID;
        this.IfStaPowPopUp = IfStaPowPopUp;
    }

    public static FixedFishList DeserializeFixedFishList(SimpleJSON.JSONNode _json)
    {
        return new cfg.FixedFishList(_json);
    }

    /// <summary>
    /// id
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 鱼id
    /// </summary>
    public int FishID { get; private set; }
    /// <summary>
    /// AirDrop and AirDropIndex are read as plain ints like the rest; nothing here validates their
    /// range or ties one to the other.
    /// </summary>
    public int AirDrop { get; private set; }
    public int AirDropIndex { get; private set; }
    /// <summary>
    /// 吃与被吃-种类
    /// </summary>
    public int EatFishType { get; private set; }
    /// <summary>
    /// 吃与被吃-鱼ID
    /// </summary>
    public int EatenFishID { get; private set; }
    /// <summary>
    /// UI显示格距鱼HP条百分比
    /// </summary>
    public float UIEatHpPercent { get; private set; }
    /// <summary>
    /// 会变成的鱼Id，如果是0表示不会变
    /// </summary>
    public int RealFishID { get; private set; }
    /// <summary>
    /// -2不弹 -1 只弹胜利 0胜负都弹 1只弹失败
    /// </summary>
    public int IfStaPowPopUp { get; private set; }
   
    public const int __ID__ = 1521809034;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Each value is converted with its default string conversion, so UIEatHpPercent's text
        // follows the current culture's number format; every field, the last one included, is
        // followed by a comma.
        return "{ "
        + "ID:" + ID + ","
        + "FishID:" + FishID + ","
        + "AirDrop:" + AirDrop + ","
        + "AirDropIndex:" + AirDropIndex + ","
        + "EatFishType:" + EatFishType + ","
        + "EatenFishID:" + EatenFishID + ","
        + "UIEatHpPercent:" + UIEatHpPercent + ","
        + "RealFishID:" + RealFishID + ","
        + "IfStaPowPopUp:" + IfStaPowPopUp + ","
        + "}";
    }
}

}
