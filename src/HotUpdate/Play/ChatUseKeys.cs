namespace HotUpdate.Play
{
    public static class ChatUseKeys
    {
    }
}
