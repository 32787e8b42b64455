/*
 * Starts the guild lottery system. Initialize sets systemId to 74 before InitSystem runs, and
 * OnInitSystem then initializes GuildLotteryData, which registers its HDManager node, before
 * calling OnInitialize.
 */
using AOT;
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 门派抽奖系统
    /// </summary>
    public class GuildLotteryModule : SystemSingleton<GuildLotteryModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 74;
            InitSystem();
        }

        public override void Clean()
        {
            // The function-open event hook is removed before the base cleanup runs.
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            ManagedSingleton<GuildLotteryData>.Ins.Initialize();
            OnInitialize();
        }
    }
}
