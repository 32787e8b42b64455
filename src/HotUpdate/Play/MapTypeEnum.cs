namespace HotUpdate.Play
{
    /// <summary>
    /// Map types (MapType) under the names the arena and savage land use.
    /// </summary>
    public static class MapTypeEnum
    {
        public const int Arena = MapType.ARENA;
        public const int SAVAGE_MAP = MapType.SAVAGELAND_MOUNTAIN;
    }
}
