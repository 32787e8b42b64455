namespace HotUpdate.Play
{
    /// <summary>
    /// 图鉴类型（图鉴表 type）：1 古神，2 宠物（与 IllustrationType 相同），3 装备，4 法宝
    /// </summary>
    public enum ActorConfigType
    {
        HeroConfigType = IllustrationType.Actor,
        PetConfigType = IllustrationType.Pet,
        EquipConfigType = 3,
        ArtifactConfigType = 4,
    }
}
