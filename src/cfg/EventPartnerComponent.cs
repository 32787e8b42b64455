/*
 * Reads one progress-node entry from JSON: a numeric ID, a text given as a localization key plus
 * default text, and a list of strings. The JSON constructor keeps both the key and the text.
 * TranslateText later replaces the text with whatever the translator returns for that key and the
 * current text.
 */
namespace cfg
{
/// <summary>
/// 进度节点对象
/// </summary>
public sealed class EventPartnerComponent :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    /// <summary>
    /// Text must be an object whose "key" and "text" members are both strings. For example,
    /// {"key":"k1","text":"Hi"} sets Text_l10n_key to "k1" and Text to "Hi". Any other kind in
    /// either member fails its IsString check and throws.
    /// </summary>
    public EventPartnerComponent(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];   }
        { { if(!_json["Text"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); } Text_l10n_key = (string)_json["Text"]["key"]; }{ if(!_json["Text"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); }  this.Text = (string)_json["Text"]["text"]; }   }
        { var _json1 = _json["ResourceList"]; if(!_json1.IsArray) { throw new Bright.Serialization.SerializationException(); } ResourceList = new System.Collections.Generic.List<string>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { string __v; if(!__e.IsString) { throw new Bright.Serialization.SerializationException(); } __v = (string)__e; ResourceList.Add(__v); }   }
   json = _json;

    }

    /// <summary>
    /// This constructor sets neither Text_l10n_key nor json, so both stay null, and TranslateText
    /// then passes a null key.
    /// </summary>
    public EventPartnerComponent(int ID, string Text, System.Collections.Generic.List<string> ResourceList ) 
    {
        this.ID = ID;
        this.Text = Text;
        this.ResourceList = ResourceList;
    }

    public static EventPartnerComponent DeserializeEventPartnerComponent(SimpleJSON.JSONNode _json)
    {
        return new EventPartnerComponent(_json);
    }

    /// <summary>
    /// ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 展示文本
    /// </summary>
    public string Text { get; private set; }
    /// <summary>
    /// Get-only, so it can be set only in a constructor, and only the JSON constructor assigns it.
    /// </summary>
    public  string Text_l10n_key { get; }
    /// <summary>
    /// 资源ID列表
    /// </summary>
    public System.Collections.Generic.List<string> ResourceList { get; private set; }
    

    public const int __ID__ = 2094257071;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public  void TranslateText(System.Func<string, string, string> translator)
    {
        // Called as (key, current text). Running it twice passes the already translated text as
        // the second argument.
        Text = translator(Text_l10n_key, Text);
    }

    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "Text:" + Text + ","
        + "ResourceList:" + Bright.Common.StringUtil.CollectionToString(ResourceList) + ","
        + "}";
    }
}

}
