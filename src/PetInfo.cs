/*
 * Holds one pet's config row, its level and the team slots it occupies, and derives upgrade and
 * compose eligibility from them. The cost item id and the base count are parsed once from the
 * config string. The needed count grows with level up to a cap, and the owned count is read live
 * from the bag each time it is requested.
 */
using System.Collections.Generic;
using HotUpdate;
using HotUpdate.Play;

public class PetInfo
{
    /// <summary>
    /// Leaves Level at 0, so a pet built this way counts as not owned.
    /// </summary>
    public PetInfo(PetDB db)
    {
        DB = db;
        // upgradeCost must look like "itemId=baseCount"; a value without '=' or with non-numeric
        // parts makes the constructor throw.
        string[] item = db.upgradeCost.Trim().Split('=');
        UpgradeNeedCostId = int.Parse(item[0]);
        baseUpgradeCostNum = int.Parse(item[1]);
        TeamInfo = new Dictionary<int, int>();
    }

    public PetInfo(PetDB db, int level)
    {
        DB = db;
        Level = level;
        string[] item = db.upgradeCost.Trim().Split('=');
        UpgradeNeedCostId = int.Parse(item[0]);
        baseUpgradeCostNum = int.Parse(item[1]);
        TeamInfo = new Dictionary<int, int>();
    }

    public PetDB DB { get; private set; }
    public int Level { get; set; }
    
    public int selectedTeam = 0;

    /// <summary>
    /// 记录在哪个配置出手团的哪个槽位里
    /// </summary>
    public Dictionary<int, int> TeamInfo { get; set; }

    public bool IsPutOn => IsActive && TeamInfo.Count > 0;

    /// <summary>
    /// 已满级
    /// </summary>
    public bool IsMaxLevel => Level == DB.maxLevel;

    private int baseUpgradeCostNum;

    public int UpgradeOwnCostNum => ManagedSingleton<BagData>.Ins.GetBagItemCount(UpgradeNeedCostId);
    public int UpgradeNeedCostId { get; private set; }

    /// <summary>
    /// A base of 3 at level 4 needs 3 + 8 = 11 items; from level 6 on the count stays at the cap of
    /// 15.
    /// </summary>
    public int UpgradeNeedCostNum => UnityEngine.Mathf.Min(baseUpgradeCostNum + Level * 2, 15);

    /// <summary>
    /// 可合成
    /// </summary>
    public bool HasComposeTarget => DB.targetId > 0;

    public bool CanCompose
    {
        get
        {
            // Composing needs max level and a target, and it checks the same item count that
            // upgrading uses.
            if (!IsMaxLevel || !HasComposeTarget)
                return false;
            //没有碎片
            if (ManagedSingleton<BagData>.Ins.GetBagItemCount(UpgradeNeedCostId) < UpgradeNeedCostNum)
                return false;
            return true;
        }
    }

    /// <summary>
    /// 是否可升级
    /// </summary>
    public bool CanUpgrade
    {
        get
        {
            // A pet that is not owned (level 0) or already at max level can never upgrade,
            // whatever the bag holds.
            if (!IsActive || IsMaxLevel)
                return false;
            //没有碎片
            if (UpgradeOwnCostNum < UpgradeNeedCostNum)
                return false;
            return true;
        }
    }

    /// <summary>
    /// 是否激活,是否已拥有
    /// </summary>

    public bool IsActive
    {
        get { return Level > 0; }
    }

    public bool SetTeamInfo(int teamId, int teamPos)
    {
        bool changed = false;
        // The same slot returns false and changes nothing. A different slot replaces the stored
        // one, or removes the team entry when teamPos is negative. An unknown team is added with
        // the given slot.
        if (TeamInfo.ContainsKey(teamId) && TeamInfo[teamId] != teamPos)
        {
            changed = true;
            if (teamPos < 0)
                TeamInfo.Remove(teamId);
            else
                TeamInfo[teamId] = teamPos;
        }
        else if (!TeamInfo.ContainsKey(teamId))
        {
            changed = true;
            TeamInfo.Add(teamId, teamPos);
        }

        return changed;
    }
}
