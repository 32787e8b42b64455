namespace HotUpdate.Play
{
    /// <summary>
    /// Regions of the main view where system icons stand (SystemDB.iconRegion): 0 left top,
    /// 1 right, 2 left bottom, 3 second left top row, 4 bottom, 5 flying icons.
    /// </summary>
    public enum IconRegion
    {
        LeftTop = 0,
        Right = 1,
        LeftBottom = 2,
        LeftTop2 = 3,
        Bottom = 4,
        Fly = 5,
    }
}
