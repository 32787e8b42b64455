/*
 * Drives the guardian system's lifecycle and presentation. On Initialize it loads the guardian DB
 * tables at once if SystemOpener already reports system 34 open; otherwise it waits for a
 * System_Function_Open event carrying that id. When loading finishes it registers
 * GodProtectResponser, then initializes GodProtectAbsData and GodProtectRequester, whose
 * Initialize sends the info request. It also starts the call camera and sends the call request,
 * and it plays or releases the appearance effect held in fogEffect.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;
using UnityEngine;

namespace HotUpdate.Play
{
    public class GodProtectModule : SystemSingleton<GodProtectModule>
    {
        private Effect fogEffect;

        public override void Initialize()
        {
            base.Initialize();
            systemId = 34;
            InitSystem();
        }

        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        public bool UseCallGodProtect()
        {
            // Requires a together guardian with full energy, and refuses while the GodProtectCall
            // auxiliary camera is already running, so repeated presses during the camera run send
            // no further calls.
            if (ManagedSingleton<GodProtectAbsData>.Ins.CanCallGodProtect && !CameraManager.Ins.RunningAuxiliaryCamera((int)CameraControlType.GodProtectCall))
            {
                // The camera starts before the request is sent, and OnCallError resets it if the
                // server refuses.
                CameraManager.Ins.GodPortectCall(GlobalModule.SelfData.Unit);
                ManagedSingleton<GodProtectModule>.Ins.CallGodProtect();
                return true;
            }
            return false;
        }
        /// <summary>
        /// 召唤神佑降临
        /// </summary>
        public void CallGodProtect()
        {
            BaseRequester<GodProtectRequester>.Ins.Call(ManagedSingleton<GodProtectAbsData>.Ins.TeamId);
        }

        public GodProtectDB GodProtectAppearEffect(int id)
        {
            GodProtectDB godProtectDB = DB.Get<GodProtectDB>(id);
            // The effect plays at the origin of the SceneUI canvas and is kept in fogEffect so
            // GodProtectDisappearEffect can release it.
            fogEffect = EffectUtils.PlayEffect(godProtectDB.appearEffectId, 0f, Container.GetCanvas(UIRootType.SceneUI),
                new Vector3(0, 0, 0));
            return godProtectDB;
        }

        public void GodProtectDisappearEffect()
        {
            if (fogEffect != null)
            {
                fogEffect.Release();
                // Nulling after release makes a second call do nothing.
                fogEffect = null;
            }
        }

        protected override void InitSystem()
        {
            if (SystemOpener.Ins.IsOpened(systemId))
            {
                OnInitSystem();
            }
            else
            {
                EventModule.Ins.WatchEvent(EventId.System_Function_Open, OnSystemFunctionOpen);
                OnInitialize();
            }
        }

        protected override void OnSystemFunctionOpen(object data)
        {
            if ((int)data == systemId)
            {
                // The watcher is removed before loading, so later open events cannot start a
                // second load.
                EventModule.Ins.RemoveEvent(EventId.System_Function_Open, OnSystemFunctionOpen);
                OnInitSystem();
            }
        }
        /// <inheritdoc/>
        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            //加载DB资源
            LoadDB<GodProtectSkillDB>("Db/godProtectSkill.bytes", true, 10);
            LoadDB<GodProtectRelicDB>("Db/godProtectRelic.bytes", true, 10);
            LoadDB<GodProtectAttrDB>("Db/godProtectAttr.bytes", false, 10);
        }


        //读取表格完毕
        protected override void FinishDBLoaded()
        {
            base.FinishDBLoaded();
            //添加响应
            SocketModule.Ins.AddResponser<GodProtectResponser>();
            // Data must initialize before the requester, because the requester's Initialize sends
            // the info request and the reply is applied through SetLevel, which only finds ids
            // that Initialize has added.
            ManagedSingleton<GodProtectAbsData>.Ins.Initialize();
            BaseRequester<GodProtectRequester>.Ins.Initialize();
            //初始化设置
            if (ManagedSingleton<SettingData>.Ins.GetInt(SettingType.GodProtectAutoLottery) == 0)
            {
                // A stored 0 is replaced with 4, so the auto lottery setting always starts
                // nonzero.
                ManagedSingleton<SettingData>.Ins.Set(SettingType.GodProtectAutoLottery, 4, false);
            }
        }


    }
}
