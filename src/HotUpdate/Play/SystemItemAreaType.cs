/*
 * Int area ids 0 to 6 without gaps; LeftTop2 is 5, so the two LeftTop values are not adjacent.
 */
namespace HotUpdate.Play
{
    public static class SystemItemAreaType
    {
        public const int LeftTop1 = 0;
        public const int Right = 1;
        public const int LeftBottom = 2;
        public const int Extend = 3;
        public const int Bottom = 4;
        public const int LeftTop2 = 5;
        public const int Fly = 6;
    }
}
