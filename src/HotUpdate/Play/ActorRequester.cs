/*
 * Builds and sends requests to the server for module 46, the actor module. Each method starts a
 * buffer with InitSendBuf(ModId, n), where n picks the operation. It then writes its arguments in
 * a fixed order and calls DoSend. Star upgrades, team members, assist members, the main team, the
 * main actor, the lead slot and auto fight each have their own operation number. Answers arrive
 * through ActorResponser, which registers for the same module id with its own reply numbers.
 */
using HotUpdate.Socket;
using Proto;

namespace HotUpdate.Play
{
public class ActorRequester : BaseRequester<ActorRequester>
{
    /// <summary>
    /// Must match ActorResponser.ModId (46), or replies to these requests reach a different
    /// handler.
    /// </summary>
    private readonly int ModId = 46;

    /// <summary>
    /// Asks for the whole actor list as soon as the module starts. ActorResponser.OnGetActorAllOk
    /// fills ActorData from the reply and then initializes ActorModule.
    /// </summary>
    public override void Initialize() {
        // 帐号登录验证后，模块功能开始从服务器获取数据
        GetAll();
    }

    public void GetAll() {
        InitSendBuf(ModId, 0);
        DoSend();
    }

    public void OnActorStarUp(int id) {
        // InitSendBuf returns the buffer it started, so a single int can be written straight into
        // it before DoSend.
        SocketByteUtil.WriteInt32(InitSendBuf(ModId, 1), id);
        DoSend();
    }

    // 演员升星(一键)
    public void OnActorStarUpQuick(int id) {
        SocketByteUtil.WriteInt32(InitSendBuf(ModId, 2), id);
        DoSend();
    }

    // 队伍添加成员
    public void OnTeamAddMember(int teamID, int cell, int id, bool removeChangeNotice = false) {
            // When ActorModule refuses the switch, nothing is sent, so no server reply, error tip
            // or event follows this call.
            if (!ManagedSingleton<ActorModule>.Ins.CanSwitchActor(teamID, cell))
            {
                return;
            }
            
            // Fields are written as team, cell, actor id, flag. The server reads them in that
            // order, so reordering these writes breaks the request.
            ByteBuf buf = InitSendBuf(ModId, 3);
            SocketByteUtil.WriteInt32(buf, teamID);
            SocketByteUtil.WriteInt32(buf, cell);
            SocketByteUtil.WriteInt32(buf, id);
            SocketByteUtil.WriteBool(buf, removeChangeNotice);
            DoSend();
    }

    // 队伍移除成员
    public void OnTeamRemoveMember(int teamID, int cell) {
        ByteBuf buf = InitSendBuf(ModId, 4);
        SocketByteUtil.WriteInt32(buf, teamID);
        SocketByteUtil.WriteInt32(buf, cell);
        DoSend();
    }

    // 切换队伍
    public void OnActorTeamChange(int teamID) {
        SocketByteUtil.WriteInt32(InitSendBuf(ModId, 5), teamID);
        DoSend();
    }

    // 切换演员
    public void OnActorChange(int cell) {
        SocketByteUtil.WriteInt32(InitSendBuf(ModId, 6), cell);
        DoSend();
    }

    // 切换自动战斗
    public void OnAutoFightChange(bool auto) {
        SocketByteUtil.WriteBool(InitSendBuf(ModId, 7), auto);
        DoSend();
    }

    // 队伍设置首发
    public void OnActorLeaderSet(int teamId, int cell) {
        ByteBuf buf = InitSendBuf(ModId, 8);
        SocketByteUtil.WriteInt32(buf, teamId);
        SocketByteUtil.WriteInt32(buf, cell);
        DoSend();
    }

    // 添加援护
    public void OnAddAssistActor(int teamId, int cell, int actorID) {
        ByteBuf buf = InitSendBuf(ModId, 9);
        SocketByteUtil.WriteInt32(buf, teamId);
        SocketByteUtil.WriteInt32(buf, cell);
        SocketByteUtil.WriteInt32(buf, actorID);
        DoSend();
    }

    // 移除援护
    public void OnRemoveAssistActor(int teamId, int cell) {
        ByteBuf buf = InitSendBuf(ModId, 10);
        SocketByteUtil.WriteInt32(buf, teamId);
        SocketByteUtil.WriteInt32(buf, cell);
        DoSend();
    }

}
}
