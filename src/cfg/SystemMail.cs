/*
 * Parses one system mail template: an ID, three localized strings (Title, Content and Inscribe)
 * and a single DropID. Each localized field is an object with string "key" and "text" entries. The
 * key is stored read-only, and TranslateText replaces the visible text through it. Any field that
 * is absent or of the wrong JSON type throws SerializationException at that point.
 */
namespace cfg
{
public sealed class SystemMail : Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;
    public const int __ID__ = -1658840922;

	public SystemMail(SimpleJSON.JSONNode _json) 
    {
		// Title, Content and Inscribe must each be an object holding string "key" and "text"
		// entries.
		if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"]; 
        {if(!_json["Title"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); }  Title_l10n_key = (string)_json["Title"]["key"];}
        {if(!_json["Title"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); }  Title = (string)_json["Title"]["text"];}
        {if(!_json["Content"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); }  Content_l10n_key = (string)_json["Content"]["key"];}
        {if(!_json["Content"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); }  Content = (string)_json["Content"]["text"];}
        {if(!_json["Inscribe"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); }  Inscribe_l10n_key = (string)_json["Inscribe"]["key"];}
        {if(!_json["Inscribe"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); }  Inscribe = (string)_json["Inscribe"]["text"];}
		// Here DropID is a single number, not a list as in SpecialPack.
		if(!_json["DropID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  DropID = (int)_json["DropID"]; 
    
        json = _json;
    }

    /// <summary>
    /// The three l10n keys cannot be set here and stay null.
    /// </summary>
    public SystemMail(int ID, string Title, string Content, string Inscribe, int DropID ) 
    {
        this.ID = ID;
        this.Title = Title;
        this.Content = Content;
        this.Inscribe = Inscribe;
        this.DropID = DropID;
    }

    public static SystemMail DeserializeSystemMail(SimpleJSON.JSONNode _json)
    {
        return new SystemMail(_json);
    }

    public int ID { get; private set; }
    public string Title { get; private set; }
    public string Title_l10n_key {get;}
    public string Content { get; private set; }
    public string Content_l10n_key {get;}
    public string Inscribe { get; private set; }
    public string Inscribe_l10n_key {get;}
    public int DropID { get; private set; }
    
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    /// <summary>
    /// Each text becomes translator(key, current text), in the order Title, Content, Inscribe.
    /// </summary>
    public  void TranslateText(System.Func<string, string, string> translator)
    {
        Title = translator(Title_l10n_key, Title);
        Content = translator(Content_l10n_key, Content);
        Inscribe = translator(Inscribe_l10n_key, Inscribe);
    }

    /// <summary>
    /// Output looks like "{ ID:1,Title:...,Content:...,Inscribe:...,DropID:5,}".
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "Title:" + Title + ","
        + "Content:" + Content + ","
        + "Inscribe:" + Inscribe + ","
        + "DropID:" + DropID + ","
        + "}";
    }
}
}
