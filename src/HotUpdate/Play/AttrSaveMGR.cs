namespace HotUpdate.Play
{
    public static class AttrSaveMGR
    {
    }
}
