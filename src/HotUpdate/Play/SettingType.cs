/*
 * Setting keys grouped in blocks of values: 0 to 28, 32 to 36, 50 to 62, 100 to 106 and 200 to
 * 201. A member without an initializer takes the previous value plus one.
 */
namespace HotUpdate.Play
{
    public enum SettingType
    {
        Sawtooth,
        FPS,
        Vibrate,
        GamepPush,
        Title,
        SelfName,
        Hurt,
        TeammatesAni,
        /// <summary>
        /// The explicit 8 here and the later 24 equal what counting would give anyway; they pin
        /// those two values.
        /// </summary>
        SpellDungeon = 8,
        SkillReset = 9,
        AutoUseHp,
        AutoBuyHp,
        Effects,
        AutoSave,
        Language,
        BgMusic,
        GameSound,
        GameVoice,
        AutoBlessChoose,
        AutoCastGodProtect,
        AutoCastSkill,
        CanAddFriend,
        IsAdFree,
        ClimbLeaderSet,
        CardlDungeon = 24,
        RuneDungeon,
        ClimbMax,
        DailyRechargeFirts,
        SlotMachineJumpAni,
        /// <summary>
        /// Quality restarts the count at 32, leaving 29 to 31 unused; Shadow ends this block at 36.
        /// </summary>
        Quality = 32,
        Resolution,
        People,
        Watched,
        Shadow,
        EquipResolveJie = 50,
        Picture,
        EquipResolveQua,
        EquipSmlterJie,
        EquipSmlterQua,
        EquipAutoResolveQua,
        EquipAutoResolveJie,
        EquipAutoResolveToggle,
        GodProtectAutoLottery,
        RolseEquipQua,
        RolseEquipJie,
        RolseStoneQua,
        RolseStoneJie,
        /// <summary>
        /// SystemOpened is 100, so Guide is 102 and AutoNextBtn is 106.
        /// </summary>
        SystemOpened = 100,
        DrugSet,
        Guide,
        RedpointSetting,
        KeyCodeKeys,
        KeyCodeValues,
        AutoNextBtn,
        /// <summary>
        /// Volume is 200 and AutoUseHpSlider is 201. Inserting a member inside a block shifts every
        /// implicit value after it, up to the next explicit one.
        /// </summary>
        Volume = 200,
        AutoUseHpSlider,
    }
}
