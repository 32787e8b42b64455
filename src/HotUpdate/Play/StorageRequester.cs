/*
 * Sends storage requests on module 91. Action 0 requests the data with no payload, and action 1
 * claims a prize by writing its id as an Int32.
 */
using AOT;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
  public class StorageRequester : BaseRequester<StorageRequester>
  {
    readonly int ModId = 91;
    public override void Initialize()
    {
      base.Initialize();
      GetData();
    }
    public void GetData()
    {
      InitSendBuf(ModId, 0);
      DoSend();
    }
    public void GetPrize(int id)
    {
      var buf = InitSendBuf(ModId, 1);
      SocketByteUtil.WriteInt32(buf, id);
      DoSend();
    }
  }
}
