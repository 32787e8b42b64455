/*
 * Integer kinds of scene object, 0 to 6 without gaps; HERO is 0, so an unset int reads as HERO.
 */
namespace HotUpdate.Play
{
    internal static class SceneObjectType
    {
        public const int HERO = 0;
        public const int MONSTER = 1;
        public const int PET = 2;
        public const int ESCORT = 3;
        public const int HERO_ACTOR = 4;
        public const int GOD_PROTECT = 5;
        public const int ACTOR = 6;
    }
}
