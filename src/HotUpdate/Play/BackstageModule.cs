/*
 * Sends the client's backend requests as JSON POST bodies through HttpRequester and turns each
 * reply into shared static state or a callback result. Init2 must succeed first: its handler sets
 * the inited flag, and every other request method returns at once, without calling its callback,
 * while that flag is false. Each reply is read as an envelope where code 1 means success with a
 * data payload, and any other code carries msg as the error text. A null reply is reported with a
 * fixed failure message. Some calls are fire-and-forget, and the clientExtend object kept from
 * Init2 is read later through two typed getters.
 */
using System;
using UnityEngine;
using LitJson;
using UnityEngine.SceneManagement;
using AOT;
using HotUpdate.UI;

namespace HotUpdate.Play
{
    public class BackstageModule : Singleton<BackstageModule>
    {
        #region 初始化

        /// <summary>
        /// Init2 is the only request sent without the inited check, and it leaves out pid and qid;
        /// it identifies the client by app id, app version, user id and platform.
        /// </summary>
        public void Init2(Action<bool, string> callback)
        {
            JsonData jsonData = new JsonData();
            jsonData["appid"] = AppData.appId;
            jsonData["appVersion"] = Application.version;
            jsonData["userid"] = UserData.userId;
            jsonData["platform"] = PlatformAPI.Platform;
            HttpRequester.RequestPostCoroutine(HttpRequester.GetUrl("client/init2"), jsonData.ToJson(), (JsonData jsonData) =>
            {
                OnInit2(jsonData, callback);
            });
        }

        private void OnInit2(JsonData jsonData, Action<bool, string> callback)
        {
            // A null reply stands for a request that produced no parsed response, and each handler
            // in this class then reports its own fixed message instead of a server msg.
            if (jsonData != null)
            {
                if ((int)jsonData["code"] == 1)
                {
                    // The flag is set before the payload is read, and it is what unlocks every
                    // other request method in this class.
                    inited = true;
                    JsonData data = jsonData["data"];

                    // iosAudit becomes true only for the exact value 1; any other number leaves it
                    // false.
                    AppData.iosAudit = ((int)data["iosAudit"] == 1);
                    var wxSubId = data["wxSubId"];
                    GlobalModule.SelfData.isFanli = (int)data["isFanli"];
                    string subId;
                    // wxSubId is an object keyed by template id; entries whose value is null or
                    // empty are skipped, so only usable ids reach GameDefine.wxSubIds.
                    foreach (var tid in wxSubId.Keys)
                    {
                        subId = (string)wxSubId[tid];
                        if (!string.IsNullOrEmpty(subId))
                        {
                            GameDefine.wxSubIds.Add(tid, subId);
                        }
                    }
                    
                    // clientExtend is optional; when a reply lacks it, m_ClientExtend keeps
                    // whatever it held before, and the getters fall back to 0 or empty if it was
                    // never set.
                    if (data.ContainsKey("clientExtend"))
                    {
                        m_ClientExtend = data["clientExtend"];
                    }

                    callback?.Invoke(true, null);
                }
                else
                {
                    callback?.Invoke(false, (string)jsonData["msg"]);
                }
            }
            else
            {
                callback?.Invoke(false, "The network request initialization failed.");
            }
        }

        /// <summary>
        /// 获取服务器信息
        /// </summary>
        /// <param name="sid"></param>
        /// <param name="callback"></param>
        public void ServerInfo(int sid, Action<bool, string> callback)
        {
            // Returning here means the callback is never invoked, so a caller waiting on it gets
            // no result at all until Init2 has succeeded; the same holds for every later request
            // method.
            if (!inited)
            {
                return;
            }
            JsonData jsonData = new JsonData();
            jsonData["appid"] = AppData.appId;
            jsonData["pid"] = AppData.pid;
            jsonData["qid"] = AppData.qid;
            jsonData["userid"] = UserData.userId;
            // sid is sent only when positive; with zero or a negative id the field is left out of
            // the body entirely.
            if (sid > 0)
            {
                jsonData["sid"] = sid;
            }

            HttpRequester.RequestPostCoroutine(HttpRequester.GetUrl("client/serverinfo"), jsonData.ToJson(),
                (JsonData jsonData) => { OnServerInfo(jsonData, callback); });
        }

        private void OnServerInfo(JsonData jsonData, Action<bool, string> callback)
        {
            if (jsonData != null)
            {
                if ((int)jsonData["code"] == 1)
                {
                    // Fields of the shared ServerData.ServerInfo are overwritten in place;
                    // InfoReport, CheckCDK, ChatRecord, Preorder, Goodslog and Fanli later read
                    // its id as their sid, so they follow the last successful server info reply.
                    JsonData data = jsonData["data"];
                    ServerData.ServerInfo.id = (int)data["sid"];
                    ServerData.ServerInfo.ip = (string)data["ip"];
                    ServerData.ServerInfo.port = (int)data["port"];
                    ServerData.ServerInfo.name = (string)data["name"];
                    ServerData.ServerInfo.openTime = (int)data["opentime"];
                    ServerData.ServerInfo.status = (int)data["status"];
                    ServerData.ServerInfo.msg = (string)data["msg"];
                    ServerData.ServerInfo.isCreateRole = (int)data["iscreaterole"];
                    ServerData.ServerInfo.token = (string)data["token"];
                    callback?.Invoke(true, null);
                }
                else
                {
                    callback?.Invoke(false, (string)jsonData["msg"]);
                }
            }
            else
            {
                callback?.Invoke(false, "The network request server information failed.");
            }
        }

        public void ServerList(Action<bool, string> callback)
        {
            if (!inited)
            {
                return;
            }
            JsonData jsonData = new JsonData();
            jsonData["appid"] = AppData.appId;
            jsonData["pid"] = AppData.pid;
            jsonData["qid"] = AppData.qid;
            jsonData["userid"] = UserData.userId;
            HttpRequester.RequestPostCoroutine(HttpRequester.GetUrl("client/serverlist"), jsonData.ToJson(),
                (JsonData jsonData) => { OnServerList(jsonData, callback); });
        }

        public void OnServerList(JsonData jsonData, Action<bool, string> callback)
        {
            if (jsonData != null)
            {
                if ((int)jsonData["code"] == 1)
                {
                    // The list is rebuilt from two parts of data: z, an array of areas, and s, an
                    // object mapping an area id string to the array of that area's servers.
                    JsonData data = jsonData["data"];
                    // Clearing first makes each successful reply replace the area list instead of
                    // appending to the old one.
                    ServerData.ServerAreaInfos.Clear();
                    var zz = data["z"];
                    int count = zz.Count;
                    JsonData info;
                    for (int i = 0; i < count; i++)
                    {
                        // Each area entry is a positional array: index 0 holds the id as a string,
                        // parsed to int, and index 1 the name; for example ["2", name] gives an
                        // area with id 2.
                        info = zz[i];
                        var areaInfo = new ServerAreaInfo()
                        {
                            id = int.Parse((string)info[0]),
                            name = (string)info[1]
                        };
                        ServerData.ServerAreaInfos.Add(areaInfo);
                    }

                    var ss = data["s"];
                    int id;
                    foreach (string key in ss.Keys)
                    {
                        // The key is the area id as text, for example "2" becomes 2, and that id
                        // is passed to SetServerInfo with every server in the array to tie each
                        // server to its area.
                        id = int.Parse(key);
                        info = ss[key];
                        count = info.Count;
                        JsonData sinfo;
                        for (int i = 0; i < count; i++)
                        {
                            sinfo = info[i];
                            // isNew is true only when the new field equals 1.
                            var serverInfo = new ServerInfo()
                            {
                                id = (int)sinfo["sid"],
                                name = (string)sinfo["name"],
                                status = (int)sinfo["status"],
                                isNew = (int)sinfo["new"] == 1
                            };
                            // These four keys are optional; any that is missing leaves the
                            // matching ServerInfo field at its default.
                            if (sinfo.ContainsKey("rolename"))
                            {
                                serverInfo.roleName = (string)sinfo["rolename"];
                            }

                            if (sinfo.ContainsKey("rolelevel"))
                            {
                                serverInfo.roleLevel = (int)sinfo["rolelevel"];
                            }

                            if (sinfo.ContainsKey("faceid"))
                            {
                                serverInfo.faceId = (int)sinfo["faceid"];
                            }

                            if (sinfo.ContainsKey("layer"))
                            {
                                serverInfo.layer = (string)sinfo["layer"];
                            }

                            ServerData.SetServerInfo(serverInfo, id);
                        }
                    }

                    callback?.Invoke(true, null);
                }
                else
                {
                    callback?.Invoke(false, (string)jsonData["msg"]);
                }
            }
            else
            {
                callback?.Invoke(false, "The network request server list failed.");
            }
        }

        /// <summary>
        /// 默认系统公告
        /// </summary>
        /// <param name="callback"></param>
        public void DefaultNotice(Action<bool, string> callback)
        {
            // Cleared before the inited check, so a stale notice never survives a new call, even
            // one that returns early.
            AppData.defaultNotice = null;
            if (!inited)
            {
                return;
            }

            JsonData jsonData = new JsonData();
            jsonData["appid"] = AppData.appId;
            jsonData["pid"] = AppData.pid;
            jsonData["qid"] = AppData.qid;
            HttpRequester.RequestPostCoroutine(HttpRequester.GetUrl("client/defaultnotice"), jsonData.ToJson(),
                (JsonData jsonData) => { OnDefaultNotice(jsonData, callback); });
        }

        private void OnDefaultNotice(JsonData jsonData, Action<bool, string> callback)
        {
            if (jsonData != null)
            {
                if ((int)jsonData["code"] == 1)
                {
                    JsonData data = jsonData["data"];
                    // An empty data object leaves defaultNotice null, which OnGetDefaultNotice
                    // treats as having no notice to show.
                    if (data.Count > 0)
                    {
                        AppData.defaultNotice = data;
                    }

                    callback?.Invoke(true, null);
                }
                else
                {
                    callback?.Invoke(false, (string)jsonData["msg"]);
                }
            }
            else
            {
                callback?.Invoke(false, "The network request initialization failed.");
            }
        }

        /// <summary>
        /// 角色信息上报
        /// </summary>
        public void InfoReport(string roleId, string roleName, int level, int faceId, string layer,
            Action<bool, string> callback = null)
        {
            if (!inited)
            {
                return;
            }

            JsonData jsonData = new JsonData();
            jsonData["appid"] = AppData.appId;
            jsonData["pid"] = AppData.pid;
            jsonData["qid"] = AppData.qid;
            // sid is read from the shared ServerData.ServerInfo, so it reflects the last reply
            // handled by OnServerInfo.
            jsonData["sid"] = ServerData.ServerInfo.id;
            jsonData["userid"] = UserData.userId;
            jsonData["roleid"] = roleId;
            jsonData["rolename"] = roleName;
            jsonData["rolelevel"] = level;
            jsonData["faceid"] = faceId;
            jsonData["layer"] = layer;

            HttpRequester.RequestPostCoroutine(HttpRequester.GetUrl("client/entergame"), jsonData.ToJson(),
                (JsonData jsonData) => { OnInfoReport(jsonData, callback); });
        }

        private void OnInfoReport(JsonData jsonData, Action<bool, string> callback)
        {
            if (jsonData != null)
            {
                if ((int)jsonData["code"] == 1)
                {
                    callback?.Invoke(true, null);
                }
                else
                {
                    callback?.Invoke(false, (string)jsonData["msg"]);
                }
            }
            else
            {
                callback?.Invoke(false, "The network request information reporting failed.");
            }
        }

        /// <summary>
        /// CDK领取记录
        /// </summary>
        public void CheckCDK(int roleId, string roleName, int roleLevel, int vipLevel, long totalRMB, int todayRMB,
            string cdk, Action<bool, string> callback)
        {
            if (!inited)
            {
                return;
            }

            JsonData jsonData = new JsonData();
            jsonData["appid"] = AppData.appId;
            jsonData["pid"] = AppData.pid;
            jsonData["qid"] = AppData.qid;
            jsonData["sid"] = ServerData.ServerInfo.id;
            jsonData["userid"] = UserData.userId;
            jsonData["roleid"] = roleId;
            jsonData["rolename"] = roleName;
            jsonData["rolelevel"] = roleLevel;
            jsonData["viplevel"] = vipLevel;
            jsonData["totalrmb"] = totalRMB;
            jsonData["todayrmb"] = todayRMB;
            jsonData["cdk"] = cdk;

            HttpRequester.RequestPostCoroutine(HttpRequester.GetUrl("client/checkcdk"), jsonData.ToJson(),
                (JsonData jsonData) => { OnCheckCDK(jsonData, callback); });
        }

        private void OnCheckCDK(JsonData jsonData, Action<bool, string> callback)
        {
            if (jsonData != null)
            {
                if ((int)jsonData["code"] == 1)
                {
                    callback?.Invoke(true, null);
                }
                else
                {
                    callback?.Invoke(false, (string)jsonData["msg"]);
                }
            }
            else
            {
                callback?.Invoke(false, "The network request check cdk failed.");
            }
        }

        /// <summary>
        /// 游戏公告列表
        /// </summary>
        public void GameNoticeList(Action<bool, string> callback)
        {
            if (!inited)
            {
                return;
            }

            JsonData jsonData = new JsonData();
            jsonData["appid"] = AppData.appId;
            jsonData["pid"] = AppData.pid;
            jsonData["qid"] = AppData.qid;
            HttpRequester.RequestPostCoroutine(HttpRequester.GetUrl("client/sysnotice"), jsonData.ToJson(),
                (JsonData jsonData) => { OnGameNoticeList(jsonData, callback); });
        }

        private void OnGameNoticeList(JsonData jsonData, Action<bool, string> callback)
        {
            if (jsonData != null)
            {
                if ((int)jsonData["code"] == 1)
                {
                    JsonData data = jsonData["data"];
                    // On success the data payload is serialised back to a JSON string and handed
                    // over in the callback's message slot, leaving parsing to the caller; on
                    // failure that same slot holds the error text.
                    callback?.Invoke(true, data.ToJson());
                }
                else
                {
                    callback?.Invoke(false, (string)jsonData["msg"]);
                }
            }
            else
            {
                callback?.Invoke(false, "The network request game notice list failed.");
            }
        }

        /// <summary>
        /// 游戏公告详情
        /// </summary>
        public void GameNoticeInfo(int noticeId, Action<bool, string> callback)
        {
            if (!inited)
            {
                return;
            }

            JsonData jsonData = new JsonData();
            jsonData["appid"] = AppData.appId;
            jsonData["pid"] = AppData.pid;
            jsonData["qid"] = AppData.qid;
            jsonData["noticeid"] = noticeId;
            HttpRequester.RequestPostCoroutine(HttpRequester.GetUrl("client/sysnoticeinfo"), jsonData.ToJson(),
                (JsonData jsonData) => { OnGameNoticeInfo(jsonData, callback); });
        }

        private void OnGameNoticeInfo(JsonData jsonData, Action<bool, string> callback)
        {
            if (jsonData != null)
            {
                if ((int)jsonData["code"] == 1)
                {
                    JsonData data = jsonData["data"];
                    // As with the notice list, the detail payload comes back as a JSON string in
                    // the message slot.
                    callback?.Invoke(true, data.ToJson());
                }
                else
                {
                    callback?.Invoke(false, (string)jsonData["msg"]);
                }
            }
            else
            {
                callback?.Invoke(false, "The network request game notice failed.");
            }
        }

        #endregion


        #region 打点

        /// <summary>
        /// 上传聊天记录
        /// </summary>
        /// <param name="channel"></param>
        /// <param name="content"></param>
        /// <param name="toSid"></param>
        /// <param name="toUserId"></param>
        /// <param name="toRoleId"></param>
        /// <param name="toRoleName"></param>
        public void ChatRecord(int roleId, string roleName, int roleLevel, string layer, int vipLevel, long totalRMB,
            int channel, string content, int toSid = 0, string toUserId = "", string toRoleId = "", string toRoleName = "")
        {
            if (!inited)
            {
                return;
            }
            JsonData jsonData = new JsonData();
            jsonData["appid"] = AppData.appId;
            jsonData["platform"] = PlatformAPI.Platform;
            jsonData["pid"] = AppData.pid;
            jsonData["qid"] = AppData.qid;
            jsonData["sid"] = ServerData.ServerInfo.id;
            jsonData["userid"] = UserData.userId;
            jsonData["roleid"] = roleId;
            jsonData["rolename"] = roleName;
            jsonData["rolelevel"] = roleLevel;
            jsonData["layer"] = layer;
            jsonData["viplevel"] = vipLevel;
            jsonData["totalrmb"] = totalRMB;
            jsonData["channel"] = channel;
            jsonData["content"] = content;
            jsonData["version"] = AppData.version;
            // The four to_ fields are sent only when toSid is positive, marking a message
            // addressed to another role; otherwise the record goes without any target fields.
            if (toSid > 0)
            {
                jsonData["to_sid"] = toSid;
                jsonData["to_userid"] = toUserId;
                jsonData["to_roleid"] = toRoleId;
                jsonData["to_rolename"] = toRoleName;
            }

            // No reply handler is passed, so the result of this request is never reported back.
            HttpRequester.RequestPostCoroutine(HttpRequester.GetUrl("client/chatrecord"), jsonData.ToJson());
        }

        /// <summary>
        /// 购买前置订单接口
        /// </summary>
        /// <param name="amount">充值金额（分）</param>
        /// <param name="buyType">购买类型</param>
        /// <param name="buyId">购买ID</param>
        /// <param name="itemId">商品id,type_id</param>
        /// <param name="callback"></param>
        public void Preorder(int roleId, string roleName, int roleLevel, int amount, int buyType, int buyId, string itemId, Action<bool, int> callback, Action<JsonData> handle)
        {
            if (!inited)
            {
                return;
            }
            JsonData jsonData = new JsonData();
            jsonData["appid"] = AppData.appId;
            jsonData["pid"] = AppData.pid;
            jsonData["qid"] = AppData.qid;
            jsonData["sid"] = ServerData.ServerInfo.id;
            jsonData["userid"] = UserData.userId;
            jsonData["roleid"] = roleId;
            jsonData["rolename"] = roleName;
            jsonData["rolelevel"] = roleLevel;
            jsonData["amount"] = amount;
            jsonData["buyType"] = buyType;
            jsonData["buyId"] = buyId;
            jsonData["itemId"] = itemId;
            // gun is sent as the negation of SelfData.isNew.
            jsonData["gun"] = !GlobalModule.SelfData.isNew;
            // taskid is the main task's Db.id, or 0 when there is no main task.
            jsonData["taskid"] = ManagedSingleton<TaskData>.Ins.MainTask != null
                ? ManagedSingleton<TaskData>.Ins.MainTask.Db.id
                : 0;
            // layer joins the main dungeon's Layer and Wave with a hyphen; for example layer 5 and
            // wave 2 give "5-2".
            jsonData["layer"] =
                $"{ManagedSingleton<DungeonData>.Ins.MainDungeon.Layer}-{ManagedSingleton<DungeonData>.Ins.MainDungeon.Wave}";
            jsonData["client"] = PlatformAPI.Platform;

            HttpRequester.RequestPostCoroutine(HttpRequester.GetUrl("client/preorder"), jsonData.ToJson(),
                (JsonData jsonData) => { OnPreorder(jsonData, callback, handle); });
        }

        private void OnPreorder(JsonData jsonData, Action<bool, int> callback, Action<JsonData> handle)
        {
            if (jsonData != null)
            {
                // The callback's int reports 1 on success, the server's own code when the order is
                // refused, and 999 when no reply arrived, so 999 is this method's marker for a
                // failed request.
                int code = (int)jsonData["code"];
                if (code == 1)
                {
                    // handle receives the data payload before callback runs, so any work done in
                    // handle is finished by the time callback reports success.
                    handle?.Invoke(jsonData["data"]);
                    callback?.Invoke(true, 1);
                }
                else
                {
                    callback?.Invoke(false, code);
                }
            }
            else
            {
                callback?.Invoke(false, 999);
            }
        }

        /// <summary>
        /// Goods kinds of the purchase log (the first part of goodsid), on the BuyType scale.
        /// </summary>
        public static class GoodslogType
        {
            /// <summary> 首充 </summary>
            public const int ChargeFirst = BuyType.CHARGE_FIRST;
        }

        /// <summary>
        /// 购买日志
        /// </summary>
        /// <param name="buyType"></param>
        /// <param name="goodsid"></param>
        /// <param name="goodsname"></param>
        /// <param name="amount"></param>
        /// <param name="action"></param>
        public void Goodslog(int buyType, int goodsid, string goodsname, int amount, int action)
        {
            if (!inited)
            {
                return;
            }
            JsonData jsonData = new JsonData();
            jsonData["appid"] = AppData.appId;
            jsonData["pid"] = AppData.pid;
            jsonData["qid"] = AppData.qid;
            jsonData["sid"] = ServerData.ServerInfo.id;
            jsonData["userid"] = UserData.userId;
            // roleid is taken from SelfData.HeroId.Id rather than from a parameter.
            jsonData["roleid"] = GlobalModule.SelfData.HeroId.Id;
            // goodsid joins the type and the id with an underscore; for example buyType 3 and
            // goodsid 12 give "3_12", and GoodslogType names values for the first part.
            jsonData["goodsid"] = $"{buyType}_{goodsid}";
            jsonData["goodsname"] = goodsname;
            jsonData["amount"] = amount;
            jsonData["action"] = action;
            jsonData["client"] = PlatformAPI.Platform;
            jsonData["version"] = AppData.version;

            // Fire-and-forget: no reply handler is passed.
            HttpRequester.RequestPostCoroutine(HttpRequester.GetUrl("client/goodslog"), jsonData.ToJson());
        }

        #endregion

        #region 请求App后端服务

        /// <summary>
        /// 获取游戏公告
        /// </summary>
        public void GetDefaultNotice()
        {
            if (!inited)
            {
                return;
            }

            // The notice is not fetched now; DoGetDefaultNotice is queued as the GameNotice step
            // of GameStateModule's enter-game sequence, and nothing is queued at all when not
            // inited.
            Singleton<GameStateModule>.Ins.AddEnterGameTriggerLogic(EnterGameTriggerLogicType.GameNotice,
                DoGetDefaultNotice);
        }

        private void DoGetDefaultNotice()
        {
            // The wait tip stays open until OnGetDefaultNotice closes it when the reply is
            // handled.
            TipsUtils.OpenWaitTip(Lang.Ins.Get("获取公告中"));
            DefaultNotice(OnGetDefaultNotice);
        }

        private void OnGetDefaultNotice(bool success, string msg)
        {
            // The success flag is ignored; whether a window shows depends only on
            // AppData.defaultNotice, which DefaultNotice cleared and OnDefaultNotice fills.
            TipsUtils.CloseWaitTip();
            if (AppData.defaultNotice == null)
            {
                // With no notice the sequence advances at once; otherwise it advances from the
                // window's close callback, so the next step waits until the player closes the
                // window.
                Singleton<GameStateModule>.Ins.NextEnterGameTriggerLogic();
                return;
            }

            Singleton<WindowManager>.Ins.Open<ContentShowWindow>(UIRootType.UI, new ContentShowWindowData()
            {
                title = (string)AppData.defaultNotice["title"],
                content = (string)AppData.defaultNotice["content"],
                closeCallback = Singleton<GameStateModule>.Ins.NextEnterGameTriggerLogic
            });
        }

        #endregion

        #region wx进入游戏返利

        public void Fanli(string roleId, string roleName, int level)
        {
            if (!inited)
            {
                return;
            }

            JsonData jsonData = new JsonData();
            jsonData["appid"] = AppData.appId;
            jsonData["pid"] = AppData.pid;
            jsonData["qid"] = AppData.qid;
            jsonData["sid"] = ServerData.ServerInfo.id;
            jsonData["userid"] = UserData.userId;
            jsonData["roleid"] = roleId;
            jsonData["rolename"] = roleName;
            jsonData["rolelevel"] = level;
            // Fire-and-forget: the reply is discarded.
            HttpRequester.RequestPostCoroutine(HttpRequester.GetUrl("client/fanli"), jsonData.ToJson());
        }

        #endregion

        #region 客户端扩展数据

        /// <summary>
        /// Holds the clientExtend object from the last successful Init2 reply that included one; it
        /// stays null until then.
        /// </summary>
        private JsonData m_ClientExtend;

        public int ClientExtend_GetInt(string key)
        {
            // A missing object or key yields 0, so a flag key reads as off when the server never
            // sent it.
            if (m_ClientExtend == null || !m_ClientExtend.ContainsKey(key))
            {
                return 0;
            }

            return (int)m_ClientExtend[key];
        }

        public string ClientExtend_GetString(string key)
        {
            if (m_ClientExtend == null || !m_ClientExtend.ContainsKey(key))
            {
                // A missing object or key yields string.Empty, not null.
                return string.Empty;
            }

            return (string)m_ClientExtend[key];
        }

        #endregion
    }

    /// <summary>
    /// Key names looked up in the clientExtend object through ClientExtend_GetInt and
    /// ClientExtend_GetString; the flag keys fit the int getter and the two address keys fit the
    /// string getter.
    /// </summary>
    public class ClientExtendKey
    {
        public const string ENTER_GAME_INTERCEPT = "enter_game_intercept"; //是否拦截进入游戏（0：否，1:是）
        public const string PRIVACY_AND_USER_POLICY = "privacy_and_user_policy"; //隐私协议和服务协议是否在一个弹窗显示（0：不是，1：是）
        public const string USER_POLICY = "user_policy"; //服务协议地址
        public const string PRIVACY_POLICY = "privacy_policy"; //隐私协议地址
        public const string ADVERTISEMENT_STATUS = "advertisement_status"; //是否拦截广告（启动广告、视频广告）(0:否，1:是)
        public const string CHOOSE_LANGUAGE = "choose_language"; //是否展示语言选择页（0：否，1:是）
    }
}
