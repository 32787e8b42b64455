/*
 * Holds one role-overview row's id, sysId and text together with the row itself.
 */
namespace HotUpdate.Play
{
    public class RoleBaseInfo
    {
        public int id;
        public int sysId;
        public string des;
        public string idDes;
        public RoleBaseDB db;
    }
}
