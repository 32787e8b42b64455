/*
 * Holds one configuration row describing a single step: numeric IDs, two enum-typed fields, an
 * energy cost, two icon strings and a localized name. The JSON constructor checks each field's
 * JSON kind before converting it and throws SerializationException on the first mismatch. The
 * value constructor skips all checks. TranslateText rewrites Name through a translator using the
 * key read alongside it, while Resolve has nothing to link.
 */
namespace cfg
{
using System;
using Bright.Common;
using Bright.Serialization;

public sealed class EventWashingStep : Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;
    public const int __ID__ = -1199893643;

    /// <summary>
    /// GameType and ToolType are read with AsInt and then cast to their enums. A C# enum cast does
    /// not validate the value, so a number with no matching member is still stored: 9 becomes
    /// (EventWashingOperation)9 without error.
    /// </summary>
    public EventWashingStep(SimpleJSON.JSONNode _json)
    {
        { if(!_json["ID"].IsNumber) { throw new SerializationException(); }  ID = (int)_json["ID"]; }
        { if(!_json["Name"]["key"].IsString) { throw new SerializationException(); } Name_l10n_key = _json["Name"]["key"]; if(!_json["Name"]["text"].IsString) { throw new SerializationException(); }  Name = _json["Name"]["text"]; }
        { if(!_json["GameType"].IsNumber) { throw new SerializationException(); }  GameType = (cfg.EventWashingOperation)_json["GameType"].AsInt; }
        { if(!_json["GameID"].IsNumber) { throw new SerializationException(); }  GameID = (int)_json["GameID"]; }
        { if(!_json["ToolType"].IsNumber) { throw new SerializationException(); }  ToolType = (cfg.EventWashingTool)_json["ToolType"].AsInt; }
        { if(!_json["EnergyConsume"].IsNumber) { throw new SerializationException(); }  EnergyConsume = (int)_json["EnergyConsume"]; }
        { if(!_json["DropID"].IsNumber) { throw new SerializationException(); }  DropID = (int)_json["DropID"]; }
        { if(!_json["ToolID"].IsNumber) { throw new SerializationException(); }  ToolID = (int)_json["ToolID"]; }
        { if(!_json["Icon"].IsString) { throw new SerializationException(); }  Icon = _json["Icon"]; }
        { if(!_json["GiftIcon"].IsString) { throw new SerializationException(); }  GiftIcon = _json["GiftIcon"]; }
        { if(!_json["ShowID"].IsNumber) { throw new SerializationException(); }  ShowID = (int)_json["ShowID"]; }
        json = _json;
    }

    /// <summary>
    /// Name_l10n_key is get-only and is not a parameter here, so objects built this way carry no
    /// localization key.
    /// </summary>
    public EventWashingStep(int ID, string Name, cfg.EventWashingOperation GameType, int GameID, cfg.EventWashingTool ToolType, int EnergyConsume, int DropID, int ToolID, string Icon, string GiftIcon, int ShowID ) 
    {
        this.ID = ID;
        this.Name = Name;
        this.GameType = GameType;
        this.GameID = GameID;
        this.ToolType = ToolType;
        this.EnergyConsume = EnergyConsume;
        this.DropID = DropID;
        this.ToolID = ToolID;
        this.Icon = Icon;
        this.GiftIcon = GiftIcon;
        this.ShowID = ShowID;
        
    }

    public static EventWashingStep DeserializeEventWashingStep(SimpleJSON.JSONNode _json)
    {
        return new cfg.EventWashingStep(_json);
    }

    /// <summary>
    /// 配置文件ID
    /// </summary>
    public int ID { get; private set; }
    public string Name { get; private set; }
    public string Name_l10n_key { get; }
    /// <summary>
    /// 1:刮 2:刷 3:投掷
    /// </summary>
    public cfg.EventWashingOperation GameType { get; private set; }
    /// <summary>
    /// 游戏玩法ID（1:刮 2:刷 3:投掷）
    /// </summary>
    public int GameID { get; private set; }
    /// <summary>
    /// 1: 工具替换 2： 工具升级
    /// </summary>
    public cfg.EventWashingTool ToolType { get; private set; }
    /// <summary>
    /// 使用服务能量值
    /// </summary>
    public int EnergyConsume { get; private set; }
    /// <summary>
    /// 投掷游戏对应洗手盆ID
    /// </summary>
    public int DropID { get; private set; }
    /// <summary>
    /// 投掷游戏对应工具ID
    /// </summary>
    public int ToolID { get; private set; }
    /// <summary>
    /// 步骤图标
    /// </summary>
    public string Icon { get; private set; }
    /// <summary>
    /// 步骤礼物图标
    /// </summary>
    public string GiftIcon { get; private set; }
    /// <summary>
    /// 服务展示ID
    /// </summary>
    public int ShowID { get; private set; }
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
        // The returned string replaces Name, while Name_l10n_key is left unchanged, so the key
        // stays available for a later call.
        Name = translator(Name_l10n_key, Name);
    }

    public override string ToString()
    {
        // Enum fields print their member name, or the raw number when no member matches. Every
        // field, ShowID included, ends with a comma.
        return "{ "
        + "ID:" + ID + ","
        + "Name:" + Name + ","
        + "GameType:" + GameType + ","
        + "GameID:" + GameID + ","
        + "ToolType:" + ToolType + ","
        + "EnergyConsume:" + EnergyConsume + ","
        + "DropID:" + DropID + ","
        + "ToolID:" + ToolID + ","
        + "Icon:" + Icon + ","
        + "GiftIcon:" + GiftIcon + ","
        + "ShowID:" + ShowID + ","
        + "}";
    }
}
}
