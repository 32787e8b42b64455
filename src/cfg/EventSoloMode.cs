/*
 * Parses one solo mode row: an ID, icon and background asset names, a localized title and
 * description, and a polymorphic ModeParam bean. Title and Desc each arrive as a JSON object with
 * string "key" and "text" members; the key is kept so TranslateText can later replace the text.
 * ModeParam is handed to EventSoloModeType's deserializer, and Resolve and TranslateText both
 * forward to it after handling this row's own fields.
 */
namespace cfg
{
    /// <summary>
    /// 模式聚合表 solo
    /// </summary>
    public sealed class EventSoloMode : Bright.Config.BeanBase 
    {
        public SimpleJSON.JSONNode json;

        public EventSoloMode(SimpleJSON.JSONNode _json) 
        {
            if (!_json["ID"].IsNumber) { throw new Bright.Serialization.SerializationException(); }  ID = (int)_json["ID"];
            if (!_json["Icon"].IsString) { throw new Bright.Serialization.SerializationException(); }  Icon = (string)_json["Icon"];
            if (!_json["Bg"].IsString) { throw new Bright.Serialization.SerializationException(); }  Bg = (string)_json["Bg"];
            // Both members must be strings: a Title without a string "key" throws before "text" is
            // read.
            if(!_json["Title"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); } Title_l10n_key = (string)_json["Title"]["key"]; if(!_json["Title"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); } Title = (string)_json["Title"]["text"];
            if(!_json["Desc"]["key"].IsString) { throw new Bright.Serialization.SerializationException(); } Desc_l10n_key = (string)_json["Desc"]["key"]; if(!_json["Desc"]["text"].IsString) { throw new Bright.Serialization.SerializationException(); } Desc = (string)_json["Desc"]["text"];
            // The object check comes before dispatch; the concrete subtype then depends on the
            // "$type" member and an unknown one throws, so ModeParam is never null after this
            // constructor.
            if (!_json["ModeParam"].IsObject) { throw new Bright.Serialization.SerializationException(); }  ModeParam = cfg.EventSoloModeType.DeserializeEventSoloModeType(_json["ModeParam"]);
            json = _json; 
        }

        /// <summary>
        /// Title_l10n_key and Desc_l10n_key are get-only and not set here, so they stay null for
        /// instances built this way and TranslateText then passes null keys.
        /// </summary>
        public EventSoloMode(int ID, string Icon, string Bg, string Title, string Desc, cfg.EventSoloModeType ModeParam ) 
        {
            this.ID = ID;
            this.Icon = Icon;
            this.Bg = Bg;
            this.Title = Title;
            this.Desc = Desc;
            this.ModeParam = ModeParam;
        }

        public static EventSoloMode DeserializeEventSoloMode(SimpleJSON.JSONNode _json)
        {
            return new cfg.EventSoloMode(_json);
        }

        /// <summary>
        /// 模式id
        /// </summary>
        public int ID { get; private set; }
        /// <summary>
        /// 活动主页按钮图标
        /// </summary>
        public string Icon { get; private set; }
        /// <summary>
        /// 活动主页背景图
        /// </summary>
        public string Bg { get; private set; }
        /// <summary>
        /// 活动主页按钮文本
        /// </summary>
        public string Title { get; private set; }
        public string Title_l10n_key { get; }
        /// <summary>
        /// 活动主页简介
        /// </summary>
        public string Desc { get; private set; }
        public string Desc_l10n_key { get; }
        /// <summary>
        /// 模式隔离参数
        /// </summary>
        public cfg.EventSoloModeType ModeParam { get; private set; }
        public const int __ID__ = 375383996;
        public override int GetTypeId() => __ID__;

        public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
        {
            this.ModeParam?.Resolve(_tables);
        }

        public void TranslateText(System.Func<string, string, string> translator)
        {
            // translator gets the key and the current text, and its result replaces the text; a
            // second call would pass the already translated text as the second argument.
            Title = translator(Title_l10n_key, Title);
            Desc = translator(Desc_l10n_key, Desc);
            // The null check covers instances from the value constructor, which may receive a null
            // ModeParam.
            this.ModeParam?.TranslateText(translator);
        }

        public override string ToString()
        {
            return "{ "
            + "ID:" + ID + ","
            + "Icon:" + Icon + ","
            + "Bg:" + Bg + ","
            + "Title:" + Title + ","
            + "Desc:" + Desc + ","
            + "ModeParam:" + ModeParam + ","
            + "}";
        }
    }
}
