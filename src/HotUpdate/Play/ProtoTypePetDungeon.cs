/*
 * Names the three pet dungeon requests, get, enter and sweep, as const ids usable as case labels.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// Pet dungeon request ids (PetDungeonCMD).
    /// </summary>
    public static class ProtoTypePetDungeon
    {
        public const int Proto_PetDungeonGet = PetDungeonCMD.C2S_PET_DUNGEON_GET;
        public const int Proto_PetDungeonEnter = PetDungeonCMD.C2S_PET_DUNGEON_ENTER;
        public const int Proto_PetDungeonSweep = PetDungeonCMD.C2S_PET_DUNGEON_SWEEP;
    }
}
