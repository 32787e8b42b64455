/*
 * Looks up monster units in a list fetched once from the unit manager in the static constructor.
 * One search returns the first entry whose template id matches. The other two return the entry
 * nearest the player's own unit, either among one template or among all monsters. Both nearest
 * searches stop as soon as a candidate closer than 8 units turns up, so they return a close enough
 * monster rather than strictly the closest one.
 */
using System.Collections.Generic;
using AOT;
using UnityEngine;
namespace HotUpdate.Play
{
    public static class MonsterUtils
    {
        static readonly List<UnitData> monsters;
        static MonsterUtils()
        {
            monsters = Singleton<UnitManager>.Ins.GetUnitsByList(ModeType.Monster);
        }
        public static UnitMonster GetMonsterByTemplate(int template)
        {
            MonsterData data;
            for (int i = 0, count = monsters.Count; i < count; i++)
            {
                // Entries are read as MonsterData so the template id can be reached through Db.id.
                data = monsters[i] as MonsterData;
                if (data.Db.id == template)
                {
                    return data.Unit as UnitMonster;
                }
            }
            // Null when no entry has this template id or the list is empty.
            return null;
        }
        public static UnitMonster GetNearestMonsterByTemplate(int template)
        {
            UnitBase unit = null;
            MonsterData data;
            float distance = float.MaxValue, d;
            // Distances are measured in 3D from the player's own unit body.
            Vector3 point = GlobalModule.SelfData.Unit.Body.Position3D;
            for (int i = 0, count = monsters.Count; i < count; i++)
            {
                data = monsters[i] as MonsterData;
                if (data.Db.id == template)
                {
                    d = Vector3.Distance(point, data.Unit.Body.Position3D);
                    if (d < distance)
                    {
                        distance = d;
                        unit = data.Unit;
                        // Early exit: with matches at 20, 7 and 3 units in list order, the loop
                        // stops at the one 7 units away and returns it.
                        if (distance < 8)
                        {
                            break;
                        }
                    }
                }
            }
            // Null if no entry matched the template.
            return unit as UnitMonster;
        }
        public static UnitMonster GetNearesttMonster()
        {
            float distance = float.MaxValue, d;
            Vector3 point = GlobalModule.SelfData.Unit.Body.Position3D;
            UnitBase unitBase, unit = null;
            for (int i = 0, count = monsters.Count; i < count; i++)
            {
                unitBase = monsters[i].Unit;
                d = Vector3.Distance(point, unitBase.Body.Position3D);
                if (d < distance)
                {
                    distance = d;
                    unit = unitBase;
                    // Same early exit as above, applied to every monster regardless of template.
                    if (distance < 8)
                    {
                        break;
                    }
                }
            }
            return unit as UnitMonster;
        }
    }
}
