/*
 * Builds PrivilegeInfo records from the privilege table, keyed by the PrivilegeType taken from
 * each row's shopName, and returns them as a list on request.
 */
using System.Collections.Generic;
using System.Linq;

namespace HotUpdate.Play
{    
    public class RoleTeQuanData : DataSingleton<RoleTeQuanData>
    {
        private Dictionary<PrivilegeType, PrivilegeInfo> InfoDict = new Dictionary<PrivilegeType, PrivilegeInfo>();

        private Dictionary<int,PrivilegeDB> privilegeDBList = null;

        /// <summary>
        /// Clears InfoDict and lets go of the table (the loaded table's own dictionary, which stays
        /// whole), so another Initialize starts from empty.
        /// </summary>
        public override void Clean()
        {
            InfoDict.Clear();
            privilegeDBList = null;
        }

        public override void Initialize()
        {
            base.Initialize();
            InitInfoData();
        }
        /// <summary>
        /// 获取角色总览所有数据
        /// </summary>
        /// <returns></returns>
        public List<PrivilegeInfo> GetAllPrivilegeInfo()
        {
            // Returns a new list on each call, in dictionary enumeration order; changing the list
            // does not change InfoDict.
            return InfoDict.Values.ToList();
        }
        void InitInfoData()
        {
            privilegeDBList = DB.GetAll<PrivilegeDB>();
            foreach (var item in privilegeDBList)
            {
                PrivilegeDB itemDB = item.Value;
                // No PrivilegeInfo is built for rows with shopName 2.
                if (itemDB.shopName == 2) //幸运转盘暂时无需求注释
                {
                    continue;
                }       
                PrivilegeInfo pInfo = new PrivilegeInfo()
                {
                    id = itemDB.id,
                    type = itemDB.shopName,
                    name = itemDB.name,
                    icon = itemDB.icon,
                    iconGray = itemDB.iconGray,
                    db = itemDB
                };
                // The key is the row's shopName, so only one row per shopName can be kept; a
                // duplicate, or a second Initialize without Clean, makes Add throw
                // ArgumentException.
                InfoDict.Add((PrivilegeType)pInfo.type, pInfo);
            }
        }
    }
}
