/*
 * Registers the 3v3 arena system under system id 149 and loads its five DB tables. Once the tables
 * are loaded, it wires up the response handler and then initializes the data and requester
 * singletons. The requester sends its first requests at that point, so the tables and the
 * responder must already be in place.
 */
using HotUpdate.Event;
using HotUpdate.Socket;
using Proto;
using UnityEngine;
namespace HotUpdate.Play
{
    public class HighArenaModule : SystemSingleton<HighArenaModule>
    {

        #region 系统函数

        public override void Initialize()
        {
            base.Initialize();
            // The id must be set before InitSystem runs. Arena3V3Data.InitHD also builds its nodes
            // under 149.
            systemId = 149;
            InitSystem();
        }

        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }
        #endregion
        protected override void LoadDB()
        {
            // 排位奖励
            LoadDB<Arena3V3FightAwardDB>("Db/arena3V3FightAward.bytes",false);
            // 排位段位
            LoadDB<Arena3V3DB>("Db/arena3V3.bytes",false);
            // 赛季段位奖励
            LoadDB<Arena3V3SectionAwardDB>("Db/arena3V3SectionAward.bytes",false);
            // 赛季排位奖励
            LoadDB<Arena3V3RankAwardDB>("Db/arena3V3RankAward.bytes",false);
            // 今日排位
            LoadDB<Arena3V3SectionDB>("Db/arena3V3Section.bytes",false);  
        }

        /// <summary>
        /// The responder is added first, and Arena3V3Requester.Initialize comes last because it
        /// sends requests at once. The data singleton registers its daily-reset watcher before
        /// those replies arrive.
        /// </summary>
        protected override void FinishDBLoaded()
        {
            SocketModule.Ins.AddResponser<Arena3V3Responser>();
            ManagedSingleton<Arena3V3Data>.Ins.Initialize();
            Arena3V3Requester.Ins.Initialize();
        }
       
        #region 逻辑接口

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            // OnInitSystem triggers the table load. FinishDBLoaded then finishes the setup.
            LoadDB();
        }
        #endregion
    }
}
