/*
 * Holds one localized string record: a key, the origin text, and translations for zh, en, de, fr,
 * es, id and th. The JSON constructor requires each of these nine keys to be a string, throws
 * SerializationException on the first that is not, and keeps the node. GetText picks a translation
 * by language code straight from that stored node. It falls back to the origin text for Chinese
 * codes and to TextEn otherwise.
 */
using System;
using System.Collections.Generic;
using Bright.Serialization;
using System.Collections.Generic;
using SimpleJSON;


namespace cfg
{
public sealed class Text :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    public Text(SimpleJSON.JSONNode _json) 
    {
        { if(!_json["key"].IsString) { throw new  Bright.Serialization.SerializationException(); }  Key = (string)_json["key"]; }
        { if(!_json["origin_text"].IsString) { throw new  Bright.Serialization.SerializationException(); }  OriginText = (string)_json["origin_text"]; }
        { if(!_json["text_zh"].IsString) { throw new  Bright.Serialization.SerializationException(); }  TextZh = (string)_json["text_zh"]; }
        { if(!_json["text_en"].IsString) { throw new  Bright.Serialization.SerializationException(); }  TextEn = (string)_json["text_en"]; }
        { if(!_json["text_de"].IsString) { throw new  Bright.Serialization.SerializationException(); }  TextDe = (string)_json["text_de"]; }
        { if(!_json["text_fr"].IsString) { throw new  Bright.Serialization.SerializationException(); }  TextFr = (string)_json["text_fr"]; }
        { if(!_json["text_es"].IsString) { throw new  Bright.Serialization.SerializationException(); }  TextEs = (string)_json["text_es"]; }
        { if(!_json["text_id"].IsString) { throw new  Bright.Serialization.SerializationException(); }  TextId = (string)_json["text_id"]; }
        { if(!_json["text_th"].IsString) { throw new  Bright.Serialization.SerializationException(); }  TextTh = (string)_json["text_th"]; }
        // GetText reads this node, so it needs an instance from the JSON constructor; the value
        // constructor leaves json null.
        json= _json;
    }


    public Text(string key, string origin_text, string text_zh, string text_en, string text_de, string text_fr, string text_es, string text_id, string text_th ) 
    {
        this.Key = key;
        this.OriginText = origin_text;
        this.TextZh = text_zh;
        this.TextEn = text_en;
        this.TextDe = text_de;
        this.TextFr = text_fr;
        this.TextEs = text_es;
        this.TextId = text_id;
        this.TextTh = text_th;
    }

    public static Text DeserializeText(SimpleJSON.JSONNode _json)
    {
        return new Text(_json);
    }

    public string Key { get; private set; }
    public string OriginText { get; private set; }
    public string TextZh { get; private set; }
    public string TextEn { get; private set; }
    public string TextDe { get; private set; }
    public string TextFr { get; private set; }
    public string TextEs { get; private set; }
    public string TextId { get; private set; }
    public string TextTh { get; private set; }

    public const int __ID__ = 2603341;
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Builds the key text_{code} and reads it from json rather than from the properties, so a code
    /// outside the seven stored ones can still be looked up.
    /// </summary>
    public string GetText(string code)
    {
        var langKey = $"text_{code}";
        var text = (string)this.json[langKey];
        // An empty or null result for a code containing "zh" falls back to origin_text. Example:
        // code "zh_tw" reads text_zh_tw and, if that is empty, returns origin_text; code "fr" with
        // an empty text_fr skips this step and returns TextEn.
        if (string.IsNullOrEmpty(text) && code.Contains("zh"))
        {
            text = (string)this.json["origin_text"];
        }

        if (!string.IsNullOrEmpty(text))
            return text;

        // Last resort, returned as is even when it is empty.
        return TextEn;
    }


    public void Resolve(Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        return "{ "
        + "Key:" + Key + ","
        + "OriginText:" + OriginText + ","
        + "TextZh:" + TextZh + ","
        + "TextEn:" + TextEn + ","
        + "TextDe:" + TextDe + ","
        + "TextFr:" + TextFr + ","
        + "TextEs:" + TextEs + ","
        + "TextId:" + TextId + ","
        + "TextTh:" + TextTh + ","
        + "}";
    }
}
}
