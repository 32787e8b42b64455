namespace Proto {

  /// <summary>
  /// Reply ids of the magic weapon module (85); the numbers are the S2C codes of MagicWeaponCMD.
  /// </summary>
  public enum EnumMagicWeaponProto {
    MagicWeaponGetAllRsp = 0,
    MagicWeaponActiveRspErr = 1,
    MagicWeaponActiveRspOk = 2,
    MagicWeaponStarUpgradeRspErr = 3,
    MagicWeaponStarUpgradeRspOk = 4,
    MagicWeaponResonanceUpgradeRspErr = 5,
    MagicWeaponResonanceUpgradeRspOk = 6,
    MagicWeaponComposeRspErr = 7,
    MagicWeaponComposeRspOk = 8,
    MagicWeaponSublimationUpgradeRspErr = 9,
    MagicWeaponSublimationUpgradeRspOk = 10,
    MagicWeaponFragmentTransfromRspErr = 11,
    MagicWeaponFragmentTransfromRspOk = 12,
    MagicWeaponFetterGetRewardRspErr = 13,
    MagicWeaponFetterGetRewardRspOk = 14,
  }

}
