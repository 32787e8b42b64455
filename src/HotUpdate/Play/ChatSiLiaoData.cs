namespace HotUpdate.Play
{
    public class ChatSiLiaoData
    {
    }
}
