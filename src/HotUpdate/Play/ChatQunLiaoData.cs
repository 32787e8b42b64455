namespace HotUpdate.Play
{
    public class ChatQunLiaoData
    {
    }
}
