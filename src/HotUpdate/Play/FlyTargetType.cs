namespace HotUpdate.Play
{
    /// <summary>
    /// 奖励飞行特效的终点：界面用 RewardFlyEffectMgr.SetTransform 登记终点节点；
    /// 物品表的 flyTargetType 按数值转成它，None（0）表示不飞
    /// </summary>
    public enum FlyTargetType
    {
        None = 0,
        Gold,
        Diamond,
        Wood,
        Menu,
        GuShen,
        GrowUp,
        DungeonTask,
        Summon,
        Awaken,
        DungeonGold,
        Badge,
    }
}
