/*
 * Reads one album record from a SimpleJSON node: ID, quality, image path, a localized title stored
 * as a key plus default text, a list of integer picture entries and a reward value. Each field is
 * type-checked in order, and the first mismatch throws SerializationException. After loading,
 * TranslateText may replace Title using Title_l10n_key; no other method changes the properties.
 */
namespace cfg
{
public sealed class Album :  Bright.Config.BeanBase 
{
    public Album(SimpleJSON.JSONNode _json)
    {
        if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        if(!_json["Quality"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Quality = (int)_json["Quality"];
        if(!_json["Image"].IsString) { throw new Bright.Serialization.SerializationException(); }  Image = (string)_json["Image"];
        // Title must be an object whose "key" and "text" are both strings. The key is read first,
        // so a bad key throws before the text is looked at.
        if(!_json["Title"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); }  Title_l10n_key = (string)_json["Title"]["key"];
        if(!_json["Title"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); }  Title = (string)_json["Title"]["text"];
        { var _json1 = _json["PictureList"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } PictureList = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v; if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (int)__e;  PictureList.Add(__v); }   }
        if(!_json["CollectionReward"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  CollectionReward = (int)_json["CollectionReward"];
        // PictureList above becomes a new list in array order, and an empty array gives an empty
        // list. The node is kept so callers can still read the raw JSON.
        json = _json;
    }

    /// <summary>
    /// Title_l10n_key and json stay null here, because only the JSON constructor sets them.
    /// </summary>
    public Album(int ID, int Quality, string Image, string Title, System.Collections.Generic.List<int> PictureList, int CollectionReward ) 
    {
        this.ID = ID;
        this.Quality = Quality;
        this.Image = Image;
        this.Title = Title;
        this.PictureList = PictureList;
        this.CollectionReward = CollectionReward;
    }

    public static Album DeserializeAlbum(SimpleJSON.JSONNode _json)
    {
        return new cfg.Album(_json);
    }

    public int ID { get; private set; }
    public int Quality { get; private set; }
    public string Image { get; private set; }
    public string Title { get; private set; }
    public string Title_l10n_key {get; }
    public System.Collections.Generic.List<int> PictureList { get; private set; }
    public int CollectionReward { get; private set; }
    public SimpleJSON.JSONNode json;


    public const int __ID__ = 63344207;
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    /// <summary>
    /// The translator receives the key and then the current Title, and its result becomes the new
    /// Title.
    /// </summary>
    public void TranslateText(System.Func<string, string, string> translator)
    {
        Title = translator(Title_l10n_key, Title);
    }

    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "Quality:" + Quality + ","
        + "Image:" + Image + ","
        + "Title:" + Title + ","
        + "PictureList:" + Bright.Common.StringUtil.CollectionToString(PictureList) + ","
        + "CollectionReward:" + CollectionReward + ","
        + "}";
    }
}
}
