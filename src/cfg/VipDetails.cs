/*
 * Defines one VIP detail config row: ID, image, localizable title and description, benefit text
 * and a list of detail strings. The JSON constructor checks each field's JSON type and keeps the
 * localization keys for Title and Desc. TranslateText later swaps the display text using those
 * keys, and the table class calls it on every row.
 */
using System;
using System.Collections.Generic;
using Bright.Serialization;
using SimpleJSON;



namespace cfg
{
public sealed class VipDetails :  Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;

    /// <summary>
    /// Each field must have the expected JSON type, or SerializationException is thrown. Title and
    /// Desc are objects holding a key string and a text string, and Details must be an array of
    /// strings.
    /// </summary>
    public VipDetails(SimpleJSON.JSONNode _json) 
    {
        {  if(_json["ID"].IsString) { ID = (string)_json["ID"]; }  else {  throw new SerializationException();  }  } 
        {  if(_json["Image"].IsString) { Image = (string)_json["Image"]; }  else {  throw new SerializationException();  }  } 
        {  if(_json["Title"]["key"].IsString) { Title_l10n_key = (string)_json["Title"]["key"]; }  else {  throw new SerializationException();  } if(_json["Title"]["text"].IsString) { Title = (string)_json["Title"]["text"]; }  else {  throw new SerializationException();  }  } 
        {  if(_json["Desc"]["key"].IsString) { Desc_l10n_key = (string)_json["Desc"]["key"]; }  else {  throw new SerializationException();  } if(_json["Desc"]["text"].IsString) { Desc = (string)_json["Desc"]["text"]; }  else {  throw new SerializationException();  }  } 
        {  if(_json["Benefit"].IsString) { Benefit = (string)_json["Benefit"]; }  else {  throw new SerializationException();  }  } 
        { var _json1 = _json["Details"]; if(!_json1.IsArray) { throw new SerializationException(); } Details = new System.Collections.Generic.List<string>(_json1.Count); foreach(SimpleJSON.JSONNode __e in _json1.Children) { if(!__e.IsString) { throw new SerializationException(); } string __v  = (string)__e; Details.Add(__v); }}
        json = _json; 
    }

    /// <summary>
    /// Builds a row from plain values; Title_l10n_key, Desc_l10n_key and json stay null here, so
    /// TranslateText would receive null keys for such a row.
    /// </summary>
    public VipDetails(string ID, string Image, string Title, string Desc, string Benefit, System.Collections.Generic.List<string> Details ) 
    {
        this.ID = ID;
        this.Image = Image;
        this.Title = Title;
        this.Desc = Desc;
        this.Benefit = Benefit;
        this.Details = Details;
    }

    public static VipDetails DeserializeVipDetails(SimpleJSON.JSONNode _json)
    {
        return new VipDetails(_json);
    }

    /// <summary>
    /// ID
    /// </summary>
    public string ID { get; private set; }
    /// <summary>
    /// 头像
    /// </summary>
    public string Image { get; private set; }
    /// <summary>
    /// Vip特权名
    /// </summary>
    public string Title { get; private set; }
    public string Title_l10n_key { get; } 
    /// <summary>
    /// Vip特权描述
    /// </summary>
    public string Desc { get; private set; }
    public string Desc_l10n_key { get; } 
    /// <summary>
    /// Vip好处
    /// </summary>
    public string Benefit { get; private set; }
    /// <summary>
    /// Vip等级列表
    /// </summary>
    public System.Collections.Generic.List<string> Details { get; private set; }
    public const int __ID__ = 324187013;
    /// <summary>
    /// Returns this config class's fixed type id.
    /// </summary>
    public override int GetTypeId() => __ID__;

    /// <summary>
    /// Nothing to resolve: the row holds no references to other tables.
    /// </summary>
    public void Resolve(Dictionary<string, object> _tables)
    {
    }

    /// <summary>
    /// Replaces Title and Desc with the translator's result, passing the localization key first and
    /// the current text second; Image, Benefit and Details are left as they are.
    /// </summary>
    public void TranslateText(System.Func<string, string, string> translator)
    {
        Title = translator(Title_l10n_key, Title);
        Desc = translator(Desc_l10n_key, Desc);
    }
    
    /// <summary>
    /// Lists every field except the two localization keys.
    /// </summary>
    public override string ToString()
    {
        return "{ "
        + "ID:" + ID + ","
        + "Image:" + Image + ","
        + "Title:" + Title + ","
        + "Desc:" + Desc + ","
        + "Benefit:" + Benefit + ","
        + "Details:" + Bright.Common.StringUtil.CollectionToString(Details) + ","
        + "}";
    }
}
}
