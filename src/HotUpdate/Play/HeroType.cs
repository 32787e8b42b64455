namespace HotUpdate.Play
{
    /// <summary>
    /// Races of heroes (RaceType) under the names the card dungeon blessings use.
    /// </summary>
    public enum HeroType
    {
        Warrior = RaceType.WuLian,
        Monster = RaceType.YingLuo,
        Magic = RaceType.ChangQiang,
        Beast = RaceType.LingWu,
        Shadow = RaceType.TianYan,
        God = RaceType.FaXiang,
    }
}
