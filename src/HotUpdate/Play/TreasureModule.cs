/*
 * Sets up the treasure system as system 33, starts loading its table from "Db/treasure.bytes", and
 * runs OnInitModule once both the table is loaded and the system is open. OnInitModule registers
 * the network responder, then initializes TreasureData and the requester.
 */
using UnityEngine;
using HotUpdate.Socket;
using Google.Protobuf.Collections;
using AOT;
using HotUpdate.Event;

namespace HotUpdate.Play 
{
    public class TreasureModule : SystemSingleton<TreasureModule> 
    {
        public override void Initialize() 
        {
            base.Initialize();

            systemId = 33;

            // 加载DB
            LoadDB();

            InitSystem();
        }

        public override void Clean() 
        {
            // 释放事件
            RemoveEventOnSystemFunctionOpen();

            base.Clean();
            return;
        }

        protected override void OnInitSystem() 
        {
            base.OnInitSystem();
            // Covers the table having loaded before this runs; FinishDBLoaded covers the other
            // order by checking systemOpened.
            if(dbLoaded)
            {
                OnInitModule();
            }
        }

        protected override void LoadDB() 
        {
            base.LoadDB();
            LoadDB<TreasureDB>("Db/treasure.bytes", false, 10);
        }

        protected override void FinishDBLoaded() 
        {
            base.FinishDBLoaded();
            
            if(systemOpened)
            {
                OnInitModule();
            }
        }

        //真正的Module中的初始化
        private void OnInitModule()
        {
            Singleton<SocketModule>.Ins.AddResponser<TreasureResponser>();

            ManagedSingleton<TreasureData>.Ins.Initialize();

            BaseRequester<TreasureRequester>.Ins.Initialize();
        } 
    }
}
