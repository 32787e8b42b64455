/*
 * Holds one privilege row's id, type, name and icons alongside the row.
 */
namespace HotUpdate.Play
{
    public class PrivilegeInfo
    {
        public int id;
        public int type;
        public string name;
        public string icon;
        public string iconGray;
        public PrivilegeDB db;
    }
}
