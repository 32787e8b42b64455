/*
 * Sends trial module requests: each method opens a send buffer with the module id and a request
 * code, optionally writes one int, and then calls DoSend.
 */
using HotUpdate.Socket;
using HotUpdate.Play;

namespace HotUpdate.Play
{
  public class CilmbDungeonRequester : BaseRequester<CilmbDungeonRequester>
  {
    // 模块id
    private readonly int ModId = (int)PALCARD_SOCKET.TRIAL_MOD;
    
    // 获取副本数据
    public void GetDungeonInfo()
    {
      InitSendBuf(ModId, (int)PALCARD_SOCKET.TRIAL_GET);
      DoSend();
    }

    //副本进入
    // layer: 层数
    public void DungeonEnter(int layer)
    {
      // The int is written into the buffer InitSendBuf returns, so the buffer is opened before the
      // write and sent afterwards.
      SocketByteUtil.WriteInt32(InitSendBuf(ModId, (int)PALCARD_SOCKET.TRIAL_ENTER), layer);
      DoSend();
    }
    
    //扫荡   副本进入
    // type: 1, 表示免费，  2, 表示钻石
    public void DungeonSweep(int type)
    {
      SocketByteUtil.WriteInt32(InitSendBuf(ModId, (int)PALCARD_SOCKET.TRIAL_SWEEP), type);
      DoSend();
    }
  }
}
