/*
 * Holds one cultivation type's table rows, skill description and upgrade cost, all loaded in the
 * constructor from that type's level-1 row.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
    public class CultivateInfo
    {
        public int type;
        public int level;
        /// <summary>
        /// These lists start empty and are not filled by the constructor.
        /// </summary>
        public List<int> preCultivates = new List<int>();
        public List<int> condition = new List<int>();
        public List<int> postCultivates = new List<int>();

        public int costId;
        public int costNum;

        public CultivateDB db;
        public CultivateDB nextDb;

        public SkillDescribeDB describe;

        public CultivateInfo(int type)
        {
            this.type = type;

            db = DB.Get<CultivateDB>(DBId.GetId(type, 1));
            // nextDb starts as the same row as db, so the cost below comes from the level-1 row.
            nextDb = db;
            describe = DB.Get<SkillDescribeDB>(db.describe);
            // A missing description is only logged; construction goes on and describe stays null.
            if (describe == null)
            {
                AOT.LogUtil.LogError($"修炼找不到技能信息id:{db.describe}");
            }

            // COST_item is split on '='. For "5=10", costId is 5 and costNum is 10.
            int[] nextCost = StringExtensions.ToIntArr(nextDb.COST_item, '=');
            costId = nextCost[0];
            costNum = nextCost[1];
        }
    }
}
