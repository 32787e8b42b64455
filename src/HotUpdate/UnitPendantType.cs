using HotUpdate.Asset;
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate
{
    /// <summary>
    /// None is 0 so that a default-initialised value means no pendant.
    /// </summary>
    public enum UnitPendantType
    {
        None = 0,

        //武器
        WeaponL = 1,
        /// <summary>
        /// Left and right weapons are separate slots, so a unit can carry two weapons at once.
        /// </summary>
        WeaponR = 2,
        //翅膀
        Wing = 3,
        //披风
        Cloak = 4,
        //法宝
        Artifact = 5,
        // 武灵
        Annex = 6,
        //亲密玩物
        Annex1 = 7,
        //仙盟武灵
        Annex2 = 8,
        //鬼武灵
        Annex3 = 9,
    }
}
