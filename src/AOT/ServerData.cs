/*
 * Holds the server list grouped into areas, plus one mutable record for the selected server.
 * SetServerInfo inserts or replaces a server in its area, creating the area the first time its id
 * is seen and using the id as its name.
 */
using System.Collections.Generic;

namespace AOT
{
    /// <summary>
    /// 服务器信息
    /// </summary>
    public class ServerInfo
    {
        public int id;
        public string name;
        public string ip;
        public int port;
        /// <summary>
        /// 状态，0 为维护中
        /// </summary>
        public int status;
        public bool isNew;
        public int openTime;
        public string msg;
        /// <summary>
        /// 是否可以创建角色，0 为不可以
        /// </summary>
        public int isCreateRole;
        public string token;
        /// <summary>
        /// 该服已有角色的信息
        /// </summary>
        public string roleName;
        public int roleLevel;
        public int faceId;
        public string layer;

        /// <summary>
        /// 有地址且不在维护中时可以连接
        /// </summary>
        public bool CanConnect
        {
            // All three conditions are needed: status 0 means maintenance, and an empty ip or a
            // port of 0 or less blocks connection.
            get { return status != 0 && !string.IsNullOrEmpty(ip) && port > 0; }
        }
    }

    /// <summary>
    /// 服务器分区信息
    /// </summary>
    public class ServerAreaInfo
    {
        public int id;
        public string name;
        public readonly List<ServerInfo> serverInfos = new List<ServerInfo>();
    }

    /// <summary>
    /// 服务器列表和当前选中的服务器
    /// </summary>
    public static class ServerData
    {
        /// <summary>
        /// 当前选中的服务器
        /// </summary>
        public static readonly ServerInfo ServerInfo = new ServerInfo();

        /// <summary>
        /// 分区列表
        /// </summary>
        public static readonly List<ServerAreaInfo> ServerAreaInfos = new List<ServerAreaInfo>();

        /// <summary>
        /// 把服务器放进所属分区，同编号的旧信息被替换
        /// </summary>
        public static void SetServerInfo(ServerInfo info, int areaId)
        {
            var area = ServerAreaInfos.Find(a => a.id == areaId);
            if (area == null)
            {
                // An unknown area id such as 3 creates area 3, named "3", at the end of the list,
                // so areas keep insertion order.
                area = new ServerAreaInfo() { id = areaId, name = areaId.ToString() };
                ServerAreaInfos.Add(area);
            }
            // Servers are matched by id within the area only, so the same server added under two
            // area ids appears in both.
            int index = area.serverInfos.FindIndex(s => s.id == info.id);
            if (index >= 0)
            {
                // Replacing keeps the server's position in the list.
                area.serverInfos[index] = info;
            }
            else
            {
                area.serverInfos.Add(info);
            }
        }
    }
}
