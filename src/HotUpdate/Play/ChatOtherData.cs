namespace HotUpdate.Play
{
    public class ChatOtherData
    {
    }
}
