/*
 * Holds one theme row: an ID, an image string, a localized title, two lists of integers and a
 * collection reward. The JSON constructor type-checks each field before converting it.
 * TranslateText later replaces the title text with the translator's result, looked up by the
 * stored localization key.
 */
namespace cfg {
public sealed class Theme :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    /// <summary>
    /// A missing key or a node of the wrong kind throws SerializationException, for example a
    /// string where ID expects a number, or any non-number inside AlbumList or ExchangeList. Title
    /// comes from a nested object whose key and text entries must both be strings. The key goes to
    /// Title_l10n_key and the text to Title.
    /// </summary>
    public Theme(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"]; }
        { if(!_json["Image"].IsString) { throw new Bright.Serialization.SerializationException(); }  Image = (string)_json["Image"]; }
        { if(!_json["Title"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); } Title_l10n_key = (string)_json["Title"]["key"]; }{ if(!_json["Title"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); } Title = _json["Title"]["text"]; }
        { var _json1 = _json["AlbumList"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } AlbumList = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v; if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (int)__e; AlbumList.Add(__v); }   }
        { if(!_json["CollectionReward"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  CollectionReward = (int)_json["CollectionReward"]; }
        { var _json1 = _json["ExchangeList"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } ExchangeList = new System.Collections.Generic.List<int>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { int __v; if(!__e.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v = (int)__e; ExchangeList.Add(__v); }   }
        
        // Keeps the source node; the parameter constructor never assigns it, so it stays null
        // there.
        json = _json;
    }

    /// <summary>
    /// Stores the values as given, without the JSON path's type checks; the two lists are kept by
    /// reference.
    /// </summary>
    public Theme(int ID, string Image, string Title, System.Collections.Generic.List<int> AlbumList, int CollectionReward, System.Collections.Generic.List<int> ExchangeList ) 
    {
        this.ID = ID;
        this.Image = Image;
        this.Title = Title;
        this.AlbumList = AlbumList;
        this.CollectionReward = CollectionReward;
        this.ExchangeList = ExchangeList;
    }

    public static Theme DeserializeTheme(SimpleJSON.JSONNode _json)
    {
        return new cfg.Theme(_json);
    }

    /// <summary>
    /// ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 图片
    /// </summary>
    public string Image { get; private set; }
    /// <summary>
    /// 主题名称
    /// </summary>
    public string Title { get; private set; }
    /// <summary>
    /// Assigned only by the JSON constructor. It is the first argument TranslateText passes to the
    /// translator.
    /// </summary>
    public string Title_l10n_key { get; }
    public System.Collections.Generic.List<int> AlbumList { get; private set; }
    /// <summary>
    /// 收集奖励
    /// </summary>
    public int CollectionReward { get; private set; }
    /// <summary>
    /// 可兑换对象
    /// </summary>
    public System.Collections.Generic.List<int> ExchangeList { get; private set; }
    public const int __ID__ = 80774569;
    /// <summary>
    /// Returns the class constant above as this type's identifier.
    /// </summary>
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
        // The translator receives the key and the current Title, and its return value replaces
        // Title. The key stays the same, so a second call passes the already translated text as
        // the fallback.
        Title = translator(Title_l10n_key, Title);
    }

    /// <summary>
    /// Lists go through StringUtil.CollectionToString. Every field, including the last, is followed
    /// by a comma.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "Image:" + Image + ","
        + "Title:" + Title + ","
        + "AlbumList:" + Bright.Common.StringUtil.CollectionToString(AlbumList) + ","
        + "CollectionReward:" + CollectionReward + ","
        + "ExchangeList:" + Bright.Common.StringUtil.CollectionToString(ExchangeList) + ","
        + "}";
    }
}
}
