/*
 * Reads one exchange record of four integers (ID, Quality, PictureRequired and ItemID) from a
 * SimpleJSON node. It throws SerializationException when any of them is not a JSON number. Resolve
 * and TranslateText have empty bodies, so the record does not change after construction.
 */
namespace cfg
{
public sealed class AlbumExchange :  Bright.Config.BeanBase 
{
    public AlbumExchange(SimpleJSON.JSONNode _json)
    {
        if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        if(!_json["Quality"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Quality = (int)_json["Quality"];
        if(!_json["PictureRequired"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  PictureRequired = (int)_json["PictureRequired"];
        if(!_json["ItemID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ItemID = (int)_json["ItemID"];
        // Checks run in field order, so a bad ID throws before Quality is read. Storing the node
        // keeps the raw JSON reachable through the public json field.
        json = _json;
    }

    /// <summary>
    /// Values are stored as given, with no range checks, and json stays null.
    /// </summary>
    public AlbumExchange(int ID, int Quality, int PictureRequired, int ItemID ) 
    {
        this.ID = ID;
        this.Quality = Quality;
        this.PictureRequired = PictureRequired;
        this.ItemID = ItemID;
    }

    public static AlbumExchange DeserializeAlbumExchange(SimpleJSON.JSONNode _json)
    {
        return new cfg.AlbumExchange(_json);
    }

    public int ID { get; private set; }
    public int Quality { get; private set; }
    public int PictureRequired { get; private set; }
    public int ItemID { get; private set; }
    public SimpleJSON.JSONNode json;


    public const int __ID__ = 250266002;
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
        + "Quality:" + Quality + ","
        + "PictureRequired:" + PictureRequired + ","
        + "ItemID:" + ItemID + ","
        + "}";
    }
}
}
