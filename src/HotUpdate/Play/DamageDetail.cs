/*
 * Picks one MVP from a list of per-hero battle totals. It ranks the list three times (by damage
 * dealt, damage taken and healing) and gives fixed points to the top four places of each ranking.
 * Each ranking also tags its leader with a matching MVPType, so a hero who leads several rankings
 * keeps the type of the later one, with healing checked last. After the three passes the list is
 * sorted by summed mvpScore, ties are settled by MVPType, and the head of the list is returned.
 * The input list is reordered in place and its entries' scores and types are modified.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using System;
using System.Collections.Generic;

namespace HotUpdate.Play
{
    public class DamageDetail
    {
        public long heroId;
        public int race;
        public int level;
        public int frameId;
        public string name;
        public long damage;
        public long hurt;
        public long heal;
        /// <summary>
        /// Only whether deadNum is above zero affects scoring: a hero who died at least once loses
        /// one point in the healing pass.
        /// </summary>
        public long deadNum;

        /// <summary>
        /// mvp表扬
        /// </summary>
        public string mvpNote;
        /// <summary>
        /// mvp分数
        /// </summary>
        public int mvpScore;
        /// <summary>
        /// mvp类型
        /// </summary>
        public MVPType mvpType;

        /// <summary>
        /// 输出类分数对应 单位的次序（从上往下）
        /// </summary>
        private static Dictionary<int, int> atkScoreDic = new Dictionary<int, int>() { { 0, 12 }, { 1, 6 }, { 2, 4 }, { 3, 2 } };
        /// <summary>
        /// 承伤类分数对应 单位的次序（从上往下）
        /// </summary>
        private static Dictionary<int, int> defScoreDic = new Dictionary<int, int>() { { 0, 11 }, { 1,5 }, { 2, 3 }, { 3, 1 } };
        /// <summary>
        /// 治疗类分数对应 单位的次序（从上往下）
        /// </summary>
        private static Dictionary<int, int> assistScoreDic = new Dictionary<int, int>() { { 0, 13 }, { 1,7 }, { 2, 5 }, { 3, 2 } };

        /// <summary>
        /// 检测mvp英雄
        /// </summary>
        public static DamageDetail CheckMvpHero(List<DamageDetail> damageList)
        {
            // With non-negative totals, sorting by damage descending puts zero-damage entries
            // last. For every scored entry the loop position i then equals its rank, and index 0
            // marks the top damage dealer.
            damageList.Sort((a, b) => { return b.damage.CompareTo(a.damage); });
            var index = 0;
            for (int i = 0; i < damageList.Count; i++)
            {
                var detail = damageList[i];
                if (detail.damage == 0)
                    continue;
                if (index == 0)
                {
                    detail.mvpType = MVPType.Attack;
                }

                index++;
                // This pass assigns rather than adds, so it replaces any score from an earlier
                // call. Ranks 0 to 3 earn 12, 6, 4 and 2 points, and lower ranks earn 0.
                detail.mvpScore = atkScoreDic.ContainsKey(i) ? atkScoreDic[i] : 0;
            }


            damageList.Sort((a, b) => { return b.hurt.CompareTo(a.hurt); });
            index = 0;
            for (int i = 0; i < damageList.Count; i++)
            {
                var detail = damageList[i];
                if (detail.hurt == 0)
                    continue;
                if (index == 0)
                {
                    detail.mvpType = MVPType.TakeDamage;
                }

                index++;
                // Damage-taken ranks 0 to 3 add 11, 5, 3 and 1 point, and the leader's type
                // becomes TakeDamage even if the damage pass tagged it Attack.
                detail.mvpScore += defScoreDic.ContainsKey(i) ? defScoreDic[i] : 0;
            }

            damageList.Sort((a, b) => { return b.heal.CompareTo(a.heal); });
            index = 0;
            for (int i = 0; i < damageList.Count; i++)
            {
                var detail = damageList[i];
                if (detail.heal == 0)
                    continue;


                if (index == 0)
                {
                    detail.mvpType = MVPType.Heal;
                }
                index++;
                // Healing ranks 0 to 3 add 13, 7, 5 and 2, minus 1 for a hero who died. Example: a
                // hero second in damage (6), first in damage taken (11), first in healing (13) and
                // with deadNum 2 ends with 6 + 11 + 13 − 1 = 29 and type Heal.
                detail.mvpScore += (assistScoreDic.ContainsKey(i) ? assistScoreDic[i] : 0) - (detail.deadNum > 0 ? 1 : 0);
            }
            // Orders by mvpScore descending. For equal scores where at least one side has a type
            // other than Unknow, the lower MVPType enum value comes first; two untyped equal
            // scores compare as equal.
            damageList.Sort((a, b) =>
            {
                if (a.mvpScore < b.mvpScore)
                {
                    return 1;
                }
                else if (a.mvpScore == b.mvpScore && (a.mvpType != MVPType.Unknow || b.mvpType != MVPType.Unknow))
                {
                    return a.mvpType.CompareTo(b.mvpType);
                }
                else
                {
                    return a.mvpScore == b.mvpScore ? 0 : -1;
                }
            });
            // The list must hold at least one entry, since the element at index 0 after the final
            // sort is returned as the MVP.
            return damageList[0];
        }

    }
}
