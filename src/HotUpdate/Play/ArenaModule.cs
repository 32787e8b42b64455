/*
 * Registers the arena system and starts it up in order. Initialize sets the system id and calls
 * InitSystem, and OnInitSystem loads the four config tables. When loading is done, FinishDBLoaded
 * registers the arena response handlers, sets up ArenaData, which reads those tables, and
 * ArenaRequester, which asks the server for arena data at once, and then does the same for the
 * mysterious shop. ArenaData needs the tables to be loaded, and the responser must be registered
 * before the first request goes out.
 */
using AOT;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    /// <summary>
    /// 竞技场模块
    /// </summary>
    public class ArenaModule : SystemSingleton<ArenaModule>
    {

        #region 初始化
        public override void Initialize()
        {
            base.Initialize();
            this.systemId = SystemId.ARENA;
            InitSystem();
        }
        
        //清除
        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        #region 配置表加载
        protected override void LoadDB()
        {
            LoadDB<ArenaDB>("Db/arena.bytes");
            LoadDB<ArenaDayRankAwardDB>("Db/arenaDayRankAward.bytes");
            LoadDB<ArenaSeasonRankAwardDB>("Db/arenaSeasonRankAward.bytes");
            LoadGroupDB<MapBaseDB, ArenaMountainDB>("Db/arenaMountain.bytes");
        }
        #endregion

        /// <summary> 表格加载完成 </summary>
        protected sealed override void FinishDBLoaded()
        {
            // Registering the responser before ArenaRequester.Initialize means the reply to its
            // automatic data request already has a handler.
            base.FinishDBLoaded();
            //添加网络协议映射
            SocketModule.Ins.AddResponser<ArenaResponser>();
            //初始化数据类
            ArenaData.Ins.Initialize();
            //初始化请求类
            ArenaRequester.Ins.Initialize();
            //添加网络协议
            SocketModule.Ins.AddResponser<MysteriousShopResponser>();
            //初始化神秘商店数据类
            MysteriousShopData.Ins.Initialize();
            //初始化神秘商店请求类
            MysteriousRequester.Ins.Initialize();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            LoadDB();
        }
        #endregion
    }
}
