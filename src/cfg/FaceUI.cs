/*
 * Holds one configuration row for a UI entry: an ID, a prefab name, and four integer settings for
 * notice type, notice parameter, ordering and server type. The JSON constructor checks that each
 * field has the expected JSON kind and throws SerializationException on the first one that does
 * not. The value constructor assigns without checks. No field links to another table or needs
 * translation, so Resolve and TranslateText do nothing.
 */
namespace cfg
{
using System;
using Bright.Common;
using Bright.Serialization;

public sealed class FaceUI : Bright.Config.BeanBase 
{
    public SimpleJSON.JSONNode json;
    public const int __ID__ = 2096671185;

    /// <summary>
    /// NoticeType and ServerType are stored as plain ints rather than enums, so any number passes
    /// the check.
    /// </summary>
    public FaceUI(SimpleJSON.JSONNode _json)
    {
        { if(!_json["ID"].IsNumber) { throw new SerializationException(); }  ID = (int)_json["ID"]; }
        { if(!_json["Prefab"].IsString) { throw new SerializationException(); }  Prefab = _json["Prefab"]; }
        { if(!_json["NoticeType"].IsNumber) { throw new SerializationException(); }  NoticeType = (int)_json["NoticeType"]; }
        { if(!_json["NoticeParam"].IsNumber) { throw new SerializationException(); }  NoticeParam = (int)_json["NoticeParam"]; }
        { if(!_json["FaceOrder"].IsNumber) { throw new SerializationException(); }  FaceOrder = (int)_json["FaceOrder"]; }
        { if(!_json["ServerType"].IsNumber) { throw new SerializationException(); }  ServerType = (int)_json["ServerType"]; }
        json = _json;
    }

    public FaceUI(int ID, string Prefab, int NoticeType, int NoticeParam, int FaceOrder, int ServerType ) 
    {
        this.ID = ID;
        this.Prefab = Prefab;
        this.NoticeType = NoticeType;
        this.NoticeParam = NoticeParam;
        this.FaceOrder = FaceOrder;
        this.ServerType = ServerType;
        
    }

    public static FaceUI DeserializeFaceUI(SimpleJSON.JSONNode _json)
    {
        return new cfg.FaceUI(_json);
    }

    /// <summary>
    /// 预设ID
    /// </summary>
    public int ID { get; private set; }
    /// <summary>
    /// 系统界面
    /// </summary>
    public string Prefab { get; private set; }
    /// <summary>
    /// 通知类型(0不通知， 1活动开启，2活动开启N天，3活动关闭N天内，4活动倒计时，5活动期间（只限唯一的活动））
    /// </summary>
    public int NoticeType { get; private set; }
    /// <summary>
    /// 通知类型参数
    /// </summary>
    public int NoticeParam { get; private set; }
    /// <summary>
    /// 前台界面配置顺序
    /// </summary>
    public int FaceOrder { get; private set; }
    /// <summary>
    /// 服务器类型(0不影响,1表示只有活动服开启，2表示只有主服开启）
    /// </summary>
    public int ServerType { get; private set; }
    public override int GetTypeId() => __ID__;

    public void Resolve(System.Collections.Generic.Dictionary<string, object> _tables)
    {
    }

    public void TranslateText(System.Func<string, string, string> translator)
    {
    }

    public override string ToString()
    {
        // Each field ends with a comma. For example, ID 3, Prefab P and zeros elsewhere give "{
        // ID:3,Prefab:P,NoticeType:0,NoticeParam:0,FaceOrder:0,ServerType:0,}".
        return "{ "
        + "ID:" + ID + ","
        + "Prefab:" + Prefab + ","
        + "NoticeType:" + NoticeType + ","
        + "NoticeParam:" + NoticeParam + ","
        + "FaceOrder:" + FaceOrder + ","
        + "ServerType:" + ServerType + ","
        + "}";
    }
}
}
