/*
 * Describes one coupon: an id, icon and background names, two shop labels, two font color strings,
 * a countdown time, a multiplier and a localized title. The JSONNode constructor checks and reads
 * eleven entries, the title as an object with a key and a text. It throws a SerializationException
 * at the first mismatch. After construction, TranslateText is the only method that changes a
 * property: it replaces Title with the translator's result.
 */
namespace cfg
{
/// <summary>
/// 优惠券
/// </summary>
public sealed class EventCoupon :  Bright.Config.BeanBase 
{
    /// <summary>
    /// Title needs both Title.key and Title.text to be JSON strings, so a plain string given for
    /// Title fails the key check and throws. The color fields are stored as raw strings and are not
    /// parsed here.
    /// </summary>
    public EventCoupon(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"]; }
        { if(!_json["Icon"].IsString) { throw new Bright.Serialization.SerializationException(); }  Icon = (string)_json["Icon"]; }
        { if(!_json["Title"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); }  Title_l10n_key = (string)_json["Title"]["key"]; }
        { if(!_json["Title"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); }  Title = (string)_json["Title"]["text"]; }
        { if(!_json["BgBanner"].IsString) { throw new Bright.Serialization.SerializationException(); }  BgBanner = (string)_json["BgBanner"]; }
        { if(!_json["LabelShop1"].IsString) { throw new Bright.Serialization.SerializationException(); }  LabelShop1 = (string)_json["LabelShop1"]; }
        { if(!_json["LabelShop2"].IsString) { throw new Bright.Serialization.SerializationException(); }  LabelShop2 = (string)_json["LabelShop2"]; }
        { if(!_json["FontColorPercent"].IsString) { throw new Bright.Serialization.SerializationException(); }  FontColorPercent = (string)_json["FontColorPercent"]; }
        { if(!_json["FontColorTime"].IsString) { throw new Bright.Serialization.SerializationException(); }  FontColorTime = (string)_json["FontColorTime"]; }
        { if(!_json["Time"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Time = (int)_json["Time"]; }
        { if(!_json["Multiple"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  Multiple = (int)_json["Multiple"]; }
        // Reached only after all eleven checks pass.
        this.json = _json;
    }

    /// <summary>
    /// Title is taken as ready text. Title_l10n_key gets no value and stays null, and so does json.
    /// </summary>
    public EventCoupon(int ID, string Icon, string Title, string BgBanner, string LabelShop1, string LabelShop2, string FontColorPercent, string FontColorTime, int Time, int Multiple )
    {
        this.ID = ID;
        this.Icon = Icon;
        this.Title = Title;
        this.BgBanner = BgBanner;
        this.LabelShop1 = LabelShop1;
        this.LabelShop2 = LabelShop2;
        this.FontColorPercent = FontColorPercent;
        this.FontColorTime = FontColorTime;
        this.Time = Time;
        this.Multiple = Multiple;
    }

    public static EventCoupon DeserializeEventCoupon(SimpleJSON.JSONNode _json)
    {
        return new cfg.EventCoupon(_json);
    }

    public SimpleJSON.JSONNode json;

    public int ID { get; private set; }
    /// <summary>
    /// 图标名称
    /// </summary>
    public string Icon { get; private set; }
    /// <summary>
    /// 标题文本
    /// </summary>
    public string Title { get; private set; }
    /// <summary>
    /// Only the JSON constructor can assign this get-only property.
    /// </summary>
    public string Title_l10n_key { get;}
    /// <summary>
    /// 背景图名称
    /// </summary>
    public string BgBanner { get; private set; }
    /// <summary>
    /// 商店页面UI标签1
    /// </summary>
    public string LabelShop1 { get; private set; }
    /// <summary>
    /// 商店页面UI标签2
    /// </summary>
    public string LabelShop2 { get; private set; }
    /// <summary>
    /// 折扣标签-文字颜色
    /// </summary>
    public string FontColorPercent { get; private set; }
    /// <summary>
    /// 倒计时-文字颜色
    /// </summary>
    public string FontColorTime { get; private set; }
    /// <summary>
    /// 倒计时时间秒
    /// </summary>
    public int Time { get; private set; }
    /// <summary>
    /// 优惠倍率
    /// </summary>
    public int Multiple { get; private set; }

    public const int __ID__ = 1312424768;
    /// <summary>
    /// Returns this class's constant, which differs from the other beans' constants.
    /// </summary>
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Has no cross-table references to fill in.
    /// </summary>
    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        // Called with the stored key and the current title. Because the key is kept, translating
        // again looks up the same entry.
        Title = translator(Title_l10n_key, Title);
    }

    public override string ToString()
    {
        // Time and Multiple print as plain integers and null strings print as empty. The output
        // ends with ",}".
        return "{ "
        + "ID:" + ID + ","
        + "Icon:" + Icon + ","
        + "Title:" + Title + ","
        + "BgBanner:" + BgBanner + ","
        + "LabelShop1:" + LabelShop1 + ","
        + "LabelShop2:" + LabelShop2 + ","
        + "FontColorPercent:" + FontColorPercent + ","
        + "FontColorTime:" + FontColorTime + ","
        + "Time:" + Time + ","
        + "Multiple:" + Multiple + ","
        + "}";
    }
}
}
