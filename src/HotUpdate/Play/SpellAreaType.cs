/*
 * Area shape ids 1 to 5 as int constants; 0 matches no shape.
 */
namespace HotUpdate.Play
{
    public static class SpellAreaType
    {
        public const int CIRCLE = 1;
        public const int RECTANGLE = 2;
        public const int ELLIPSE = 3;
        public const int SECTOR = 4;
        public const int POLYGON = 5;
    }
}
