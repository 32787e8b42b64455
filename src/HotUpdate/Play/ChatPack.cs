namespace HotUpdate.Play
{
    public class ChatPack
    {
    }
}
