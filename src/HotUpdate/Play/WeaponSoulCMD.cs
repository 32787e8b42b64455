/*
 * Message ids for module 88: four requests, 0 to 3, each with an error and an OK reply.
 */
using LitJson;

namespace HotUpdate.Play
{
public static class WeaponSoulCMD
{
    public const int MOD_ID = 88; //神兵
    /// <summary>
    /// Reply ids follow a pattern: request n gives error 2n and OK 2n+1, so PUT_ON (2) gives 4 and
    /// 5.
    /// </summary>
    public const int C2S_WEAPON_SOUL_STAR_UP = 0;
    public const int S2C_WEAPON_SOUL_STAR_UP_ERR = 0;
    public const int S2C_WEAPON_SOUL_STAR_UP_OK = 1;
    public const int C2S_WEAPON_SOUL_STRENGTHEN = 1;
    public const int S2C_WEAPON_SOUL_STRENGTHEN_ERR = 2;
    public const int S2C_WEAPON_SOUL_STRENGTHEN_OK = 3;
    public const int C2S_WEAPON_SOUL_PUT_ON = 2;
    public const int S2C_WEAPON_SOUL_PUT_ON_ERR = 4;
    public const int S2C_WEAPON_SOUL_PUT_ON_OK = 5;
    public const int C2S_WEAPON_SOUL_TAKE_OFF = 3;
    public const int S2C_WEAPON_SOUL_TAKE_OFF_ERR = 6;
    public const int S2C_WEAPON_SOUL_TAKE_OFF_OK = 7;
}

}
