namespace HotUpdate.Play
{
    /// <summary>
    /// Module id of the magic weapon messages (MagicWeaponCMD).
    /// </summary>
    public static class ProtoModules
    {
        public const int MagicWeapon = MagicWeaponCMD.MOD_ID;
    }
}
