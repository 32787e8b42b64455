namespace HotUpdate.Play
{
    public class ChatSaveData
    {
    }
}
