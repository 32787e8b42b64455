namespace HotUpdate.Play
{
    public class ChatRequester : BaseRequester<ChatRequester>
    {
    }
}
