/*
 * Handles login replies: OnInit maps each login command id to a handler, and that handler decodes
 * the buffer. An error reply shows a tip for its code and raises LoginEvent.Failed. A success
 * reply fills SelfData, the bag, settings, the main task and dungeon state from the hero proto,
 * then raises LoginEvent.Succeed and moves the game into the Game state. Ban replies show a pop-up
 * whose confirm button re-enters the game, and they close the socket with reconnecting switched
 * off.
 */
using System.Linq;
using AOT;
using Proto;
using HotUpdate.Event;
using HotUpdate.Socket;
namespace HotUpdate.Play
{
    public class LoginResponser : BaseResponser {
        public override int ModId => (int) ModDefine.Login;

        /// <summary>
        /// Each command id is registered once here; a reply whose id is not listed has no handler
        /// in this class.
        /// </summary>
        protected override void OnInit() {
            handlers.Add((int)LoginRspCmd.LoginErr, OnLoginErr);
            handlers.Add((int)LoginRspCmd.LoginOk, OnLoginOk);
            handlers.Add((int) LoginRspCmd.LoginOnlineOk, OnLoginOnlineOk);
            handlers.Add((int) LoginRspCmd.UserBanOk, OnUserBanOk);
            handlers.Add((int) LoginRspCmd.BanOk, OnBanOk);
        }

        private void OnLoginErr(ByteBuf buf) {
            int errCode = SocketByteUtil.ReadInt32(buf); // 错误码
            // Codes 5 through 9 fall through to one shared tip, and any unlisted code gets the
            // undefined-code tip; every branch also passes the raw code along with the text.
            switch (errCode) {
                case 1:
                    TipsUtils.ServerErrorCodeOpenTips("登录失败：非法平台id", errCode);
                    break;
                case 2:
                    TipsUtils.ServerErrorCodeOpenTips("登录失败：非法服务器id", errCode);
                    break;
                case 3:
                    TipsUtils.ServerErrorCodeOpenTips("登录失败：非法用户id", errCode);
                    break;
                case 4:
                    TipsUtils.ServerErrorCodeOpenTips("登录失败：登录超时", errCode);
                    break;
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                    TipsUtils.ServerErrorCodeOpenTips("登录失败：非法平台id", errCode);
                    break;
                case 10:
                    TipsUtils.ServerErrorCodeOpenTips("登录失败：账号被封", errCode);
                    break;
                case 11:
                    TipsUtils.ServerErrorCodeOpenTips("登录失败：渠道id为0",errCode);
                    break;
                default:
                    TipsUtils.ServerErrorCodeOpenTips("登录失败：未定义的错误码", errCode);
                    break;
            }
            // Raised after the tip whatever the code was, so listeners get one failure event per
            // error reply.
            Singleton <EventModule>.Ins.TriggerEvent(LoginEvent.Failed);
        }

        private void OnLoginOk(ByteBuf buf) {
            var heroClientProto = MessageUtils.DeSerialize<HeroClientProto>(buf);
            SelfData self = GlobalModule.SelfData;
            self.IsNewHero = heroClientProto.IsNewHero;
            self.RoleCreateTime = heroClientProto.CreateTime;
            // HeroId has to be decoded before Init, because Init takes self.HeroId.ToLong();
            // swapping these lines would initialize with the previous id.
            Extensions.Decode(self.HeroId, heroClientProto.HeroID);
            self.Init(self.HeroId.ToLong());
            self.Name = heroClientProto.HeroName;
            self.race = heroClientProto.HeroRace;
            self.SceneId.Initialize(heroClientProto.SceneID.CfgID, heroClientProto.SceneID.Seq);
            self.enterSceneSer = 0;
            self.isNew = heroClientProto.IsNew;
            self.x = heroClientProto.X;
            self.y = heroClientProto.Y;
            // ToList builds a new list, so GlobalModule keeps its own copy rather than the proto's
            // collection.
            GlobalModule.chargeRmd = heroClientProto.User.ChargeRmd.ToList();
            GlobalModule.totalChargeRMB = heroClientProto.User.TotalRmb;
            GlobalModule.todayChargeRMB = heroClientProto.User.TodayRmb;
            GlobalModule.monthChargeRMB = heroClientProto.User.MonthChargeRmb;
            GlobalModule.monthChargeTime = heroClientProto.User.MonthChargeTime;
            //物品
            if (heroClientProto.Data.Count >0) {
                // Data is positional: index 0 holds values, 1 the main task, 2 client data and 3
                // the level. Each block checks Count first, so a list of three entries skips the
                // level block and self.level keeps its earlier value.
                var mValues = ValuesProto.Parser.ParseFrom(heroClientProto.Data[0]);
                // 货币
                ManagedSingleton<BagData>.Ins.SetValuesData(mValues);
            }
            //等级
            if (heroClientProto.Data.Count > 3) {
                var mLevel = LevelProto.Parser.ParseFrom(heroClientProto.Data[3]);
                self.level = mLevel.Level;
                self.exp = mLevel.Exp;
            }
            //放在需要被赋值一些东西的前面
            if (heroClientProto.Data.Count > 2) { // 客户端数据
                // The client data carries a second serialized message in its Data field, parsed
                // again as ClientsimpleProto; SystemOpener is initialized only after the settings
                // are set, and only when this entry exists.
                var clientData = ClientDataProto.Parser.ParseFrom(heroClientProto.Data[2]);
                var clientSimple = ClientsimpleProto.Parser.ParseFrom(clientData.Data);
                //客户端数据
                ManagedSingleton<SettingData>.Ins.InitSettingData(clientSimple);
                Singleton<SystemOpener>.Ins.Initialize();
            }

            if (heroClientProto.Data.Count > 1) { // 主线任务
                var mTasks = TasksProto.Parser.ParseFrom(heroClientProto.Data[1]);
                ManagedSingleton<TaskData>.Ins.AddMainTask(mTasks.TaskID, mTasks.TargetCount, 0);
            }
            // isGM is only ever set to true here; a non-GM login leaves whatever value it already
            // had.
            if (heroClientProto.IsGM) {
                UserData.isGM = true;
            }
            // This runs after SetValuesData, so the gold from User.Gold is the last value written
            // for key 0 during login.
            ManagedSingleton<BagData>.Ins.SetSingleValues(0, new BigInt((long)heroClientProto.User.Gold), false);
            //副本
            ManagedSingleton<DungeonData>.Ins.MainDungeon.SetData(heroClientProto.MainDungeon);
            Singleton<BackstageManager>.Ins.Mark(8);
            LogUtil.LogInfo(
                $"登录成功：name={heroClientProto.HeroName}，level={self.level}，sceneId={heroClientProto.SceneID.CfgID}，x={heroClientProto.X}，y={heroClientProto.Y}，layer={heroClientProto.MainDungeon.Layer}，maxLayer={heroClientProto.MainDungeon.MaxLayer}，taskId={heroClientProto.MainDungeon.TaskId}，maxTaskId={heroClientProto.MainDungeon.MaxTaskId}");
            // Succeed is raised once all the data above is in place, before the state switch;
            // Report(2) is sent only for a new hero, and Report(0) on every successful login.
            Singleton<EventModule>.Ins.TriggerEvent(LoginEvent.Succeed);
            Singleton<GameStateModule>.Ins.IntoState(GameState.Game);
            if (self.IsNewHero) {
                SDKHandler.Report(2, null);
            }
            SDKHandler.Report(0, null);
        }

        /// <summary> 在线登录回复 </summary>
        private void OnLoginOnlineOk(ByteBuf buf) {
        }

        private void OnUserBanOk(ByteBuf buf) {
            OnBan(Singleton<Lang>.Ins.Get("账号被封"));
        }

        private void OnBanOk(ByteBuf buf) {
            OnBan(Singleton<Lang>.Ins.Get("角色被封"));
        }

        private void OnBan(string tip) {
            // Confirming the pop-up calls EnterGameModule.ReEnterGame, and the pop-up is placed on
            // the Top UI root.
            TipsUtils.OpenPopSimpleView(tip, Singleton<EnterGameModule>.Ins.ReEnterGame, "提示", "确定", false, UIRootType.Top);
            // Both flags are set before Close is called, so they are already off when the socket
            // shuts.
            Singleton<SocketConnecter>.Ins.ShowSocketCloseTip = false;
            Singleton<SocketConnecter>.Ins.CanReconnect = false;
            Singleton<SocketConnecter>.Ins.Close();
        }
    }
}
