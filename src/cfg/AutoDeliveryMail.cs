/*
 * Holds one automatic mail definition read from JSON: numeric ids and a day count, level and login
 * ranges stored as lists, a creation timestamp kept as a raw string, and three localized texts.
 * Each localized text arrives as an object with a "key" member and a "text" member. The
 * constructor keeps both, and TranslateText later swaps the text for whatever the supplied
 * translator returns for that key. The value constructor and the Deserialize helper are two other
 * ways to build the same record, but only the JSON route fills the localization keys.
 */
namespace cfg
{
public sealed class AutoDeliveryMail :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Fails with a SerializationException at the first field of the wrong JSON kind. For Title,
    /// Content and Inscribe the key is checked and read before the text, so a bad key fails even
    /// when the text is valid. The timestamps are only checked to be strings and are never parsed.
    /// </summary>
    public AutoDeliveryMail(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["MailID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  MailID = (int)_json["MailID"]; }
        { var __json0 = _json["AccountLevelRange"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } AccountLevelRange = new System.Collections.Generic.List<int>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { int __v0;  if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); }  __v0 = (int)__e0; AccountLevelRange.Add(__v0); }   }
        { if(!_json["AccountCreateTimestamp"].IsString) { throw new Bright.Serialization.SerializationException(); }  AccountCreateTimestamp = (string)_json["AccountCreateTimestamp"]; }
        { var __json0 = _json["LoginTimestampRange"]; if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); } LoginTimestampRange = new System.Collections.Generic.List<string>(__json0.Count); foreach(SimpleJSON.JSONNode __e0 in __json0.Children) { string __v0;  if(!__e0.IsString) { throw new Bright.Serialization.SerializationException(); }  __v0 = (string)__e0; LoginTimestampRange.Add(__v0); }   }
        { if(!_json["ExpireDay"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ExpireDay = (int)_json["ExpireDay"]; }
        { if(!_json["Title"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); } this.Title_l10n_key = (string)_json["Title"]["key"];}
        {if(!_json["Title"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); }  Title = (string)_json["Title"]["text"]; }
        { if(!_json["Content"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); } this.Content_l10n_key = (string)_json["Content"]["key"];}
        {if(!_json["Content"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); }  Content = (string)_json["Content"]["text"]; }
        { if(!_json["Inscribe"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); } this.Inscribe_l10n_key = (string)_json["Inscribe"]["key"];}
        {if(!_json["Inscribe"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); }  Inscribe = (string)_json["Inscribe"]["text"]; }
        { if(!_json["DropID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  DropID = (int)_json["DropID"]; }
        this.json = _json;
    }

    /// <summary>
    /// Takes plain strings for the three texts and has no parameters for their keys, so the three
    /// l10n key properties stay null for records built here. Lists are stored by reference.
    /// </summary>
    public AutoDeliveryMail(int MailID, System.Collections.Generic.List<int> AccountLevelRange, string AccountCreateTimestamp, System.Collections.Generic.List<string> LoginTimestampRange, int ExpireDay, string Title, string Content, string Inscribe, int DropID ) 
    {
        this.MailID = MailID;
        this.AccountLevelRange = AccountLevelRange;
        this.AccountCreateTimestamp = AccountCreateTimestamp;
        this.LoginTimestampRange = LoginTimestampRange;
        this.ExpireDay = ExpireDay;
        this.Title = Title;
        this.Content = Content;
        this.Inscribe = Inscribe;
        this.DropID = DropID;
    }

    public static AutoDeliveryMail DeserializeAutoDeliveryMail(SimpleJSON.JSONNode _json)
    {
        return new AutoDeliveryMail(_json);
    }

    public int MailID { get; private set; }
    public System.Collections.Generic.List<int> AccountLevelRange { get; private set; }
    public string AccountCreateTimestamp { get; private set; }
    public System.Collections.Generic.List<string> LoginTimestampRange { get; private set; }
    public int ExpireDay { get; private set; }
    public string Title { get; private set; }
    /// <summary>
    /// This property is get-only, so it can be assigned only inside a constructor; the same holds
    /// for the other two key properties.
    /// </summary>
    public string Title_l10n_key { get; }
    public string Content { get; private set; }
    public string Content_l10n_key { get; }
    public string Inscribe { get; private set; }
    public string Inscribe_l10n_key { get; }
    public int DropID { get; private set; }
    public SimpleJSON.JSONNode json;

    public const int __ID__ = 1292755770;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    /// <summary>
    /// Each translator call receives the key and the current text, and its result replaces the
    /// text. For example, Title "Hello" with key "mail.title" becomes translator("mail.title",
    /// "Hello"). The keys never change, so a second call uses the same keys but passes the already
    /// translated text.
    /// </summary>
    public  void TranslateText(System.Func<string, string, string> translator)
    {
        Title = translator(Title_l10n_key, Title);
        Content = translator(Content_l10n_key, Content);
        Inscribe = translator(Inscribe_l10n_key, Inscribe);
    }

    public override string ToString()
    {
        return "{ "
        + "MailID:" + MailID + ","
        + "AccountLevelRange:" + Bright.Common.StringUtil.CollectionToString(AccountLevelRange) + ","
        + "AccountCreateTimestamp:" + AccountCreateTimestamp + ","
        + "LoginTimestampRange:" + Bright.Common.StringUtil.CollectionToString(LoginTimestampRange) + ","
        + "ExpireDay:" + ExpireDay + ","
        + "Title:" + Title + ","
        + "Content:" + Content + ","
        + "Inscribe:" + Inscribe + ","
        + "DropID:" + DropID + ","
        + "}";
    }
}

}
