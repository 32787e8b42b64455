/*
 * Loads the role-overview table into RoleBaseInfo records keyed by RoleBaseSysType; Initialize
 * builds them and Clean empties the dictionary.
 */
using System.Collections.Generic;
using System.Linq;

namespace HotUpdate.Play
{
    public class RoleBaseData : DataSingleton<RoleBaseData>
    {
        private Dictionary<RoleBaseSysType, RoleBaseInfo> InfoDict = new Dictionary<RoleBaseSysType, RoleBaseInfo>();
        private Dictionary<int, RoleBaseDB> roleBaseDBDict = null;
        public override void Initialize()
        {
            base.Initialize();

            InitInfoData();
        }
        public override void Clean()
        {
            base.Clean();
            InfoDict.Clear();
        }
        /// <summary>
        /// 获取角色总览所有数据
        /// </summary>
        /// <returns></returns>
        public List<RoleBaseInfo> GetAllRoleBaseInfo()
        {
            return InfoDict.Values.ToList();
        }
        void InitInfoData()
        {
            roleBaseDBDict = DB.GetAll<RoleBaseDB>();
            foreach (var item in roleBaseDBDict)
            {
                RoleBaseDB itemDB = item.Value;
                RoleBaseInfo pInfo = new RoleBaseInfo()
                {
                    id = itemDB.id,
                    sysId = itemDB.sysId,
                    des = itemDB.content,
                    db = itemDB
                };
                // sysId is cast to RoleBaseSysType as the key, so two rows sharing a sysId make
                // Add throw ArgumentException, and so does a second Initialize without Clean.
                InfoDict.Add((RoleBaseSysType)pInfo.sysId, pInfo);
            }
        }
    }
}
