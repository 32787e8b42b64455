/*
 * Holds one wheel setup row read from a SimpleJSON node: an ID, two localizable titles, two
 * background strings and a float discount list. Each title is read as an object with string key
 * and text; the key is kept privately and the text becomes the initial displayed value.
 * TranslateText later replaces each title with the translator's output for that key. A type
 * mismatch anywhere throws SerializationException.
 */
namespace cfg
{
/// <summary>
/// 转盘初始化
/// </summary>
public sealed class WheelInit :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    public WheelInit(SimpleJSON.JSONNode _json)
    {
        if (!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
        // The key is kept only in __Title_key, so translation can look it up after Title has been
        // overwritten.
        if (!_json["Title"]["key"].IsString) { throw new Bright.Serialization.SerializationException();}  __Title_key = _json["Title"]["key"];
        if (!_json["Title"]["text"].IsString) { throw new Bright.Serialization.SerializationException();}  Title = _json["Title"]["text"];
        if (!_json["SpecialTitle"]["key"].IsString) { throw new Bright.Serialization.SerializationException();}  __SpecialTitle_key = _json["SpecialTitle"]["key"];
        if (!_json["SpecialTitle"]["text"].IsString) { throw new Bright.Serialization.SerializationException();}  SpecialTitle = _json["SpecialTitle"]["text"];
        // Both backgrounds are stored as raw strings, with no lookup or translation.
        if (!_json["Bg"].IsString) { throw new Bright.Serialization.SerializationException(); }  Bg = _json["Bg"];
        if (!_json["SpBg"].IsString) { throw new Bright.Serialization.SerializationException(); }  SpBg = _json["SpBg"];
        {
            var __json0 = _json["Discount"];
            if(!__json0.IsArray) { throw new Bright.Serialization.SerializationException(); }
            // Discounts keep the JSON order as floats, e.g. [0.8, 0.5] gives Discount[0] = 0.8.
            Discount = new System.Collections.Generic.List<float>(__json0.Count);
            foreach(SimpleJSON.JSONNode __e0 in __json0.Children)
            {
                float __v0;                 if(!__e0.IsNumber) { throw new Bright.Serialization.SerializationException(); } __v0 = __e0;
                Discount.Add(__v0);
            }
        }
        this.json = _json;
    }

    /// <summary>
    /// No keys are passed here, so both l10n key fields stay null, and TranslateText will hand null
    /// keys to the translator.
    /// </summary>
    public WheelInit(int ID, string Title, string SpecialTitle, string Bg, string SpBg, System.Collections.Generic.List<float> Discount ) 
    {
        this.ID = ID;
        this.Title = Title;
        this.SpecialTitle = SpecialTitle;
        this.Bg = Bg;
        this.SpBg = SpBg;
        this.Discount = Discount;
    }

    public static WheelInit DeserializeWheelInit(SimpleJSON.JSONNode _json)
    {
        return new WheelInit(_json);
    }

    /// <summary>
    /// 转盘ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 标题
    /// </summary>
    public string Title { get; private set; }
    /// <summary>
    /// Returns the key read from JSON, which stays unchanged when Title is replaced by translation.
    /// </summary>
    public string Title_l10n_key => __Title_key;
    string __Title_key;
    /// <summary>
    /// 特殊礼包的title
    /// </summary>
    public string SpecialTitle { get; private set; }
    public string SpecialTitle_l10n_key => __SpecialTitle_key;
    string __SpecialTitle_key;
    /// <summary>
    /// 背景图
    /// </summary>
    public string Bg { get; private set; }
    /// <summary>
    /// 特殊礼包的背景
    /// </summary>
    public string SpBg { get; private set; }
    /// <summary>
    /// 折扣
    /// </summary>
    public System.Collections.Generic.List<float> Discount { get; private set; }

    public const int __ID__ = 671059691;
    public override int GetTypeId() => __ID__;

    public  void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    /// <summary>
    /// Calls translator(key, currentText) and stores the result. For example, a translator mapping
    /// key k to "Tourner" turns Title "Spin" into "Tourner". A second call passes the already
    /// translated text as the fallback argument.
    /// </summary>
    public  void TranslateText(System.Func<string, string, string> translator)
    {
        Title = translator(__Title_key, Title);
        SpecialTitle = translator(__SpecialTitle_key, SpecialTitle);
    }

    public override string ToString()
    {
        // Prints the current Title and SpecialTitle, which are the translated ones if
        // TranslateText has run.
        return "{ "
        + "ID:" + ID + ","
        + "Title:" + Title + ","
        + "SpecialTitle:" + SpecialTitle + ","
        + "Bg:" + Bg + ","
        + "SpBg:" + SpBg + ","
        + "Discount:" + Bright.Common.StringUtil.CollectionToString(Discount) + ","
        + "}";
    }
}
}
