/*
 * Registers the function-preview feature as system 106. Its table loads when the system
 * initializes, and once the load finishes, the preview data is built and the server is asked for
 * system-open info.
 */
using AOT;
using HotUpdate;
using HotUpdate.Play;
using UnityEngine;

namespace HotUpdate.Play
{
    public class FunctionPreviewModule : SystemSingleton<FunctionPreviewModule>
    {
        public override void Initialize()
        {
            base.Initialize();

            systemId = 106;
            // Requests the red-dot node for 106 before InitSystem, so the node exists before the
            // data class registers its check function on it.
            Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(106), true);
            InitSystem();
        }

        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            LoadDB();
        }

        protected override void LoadDB()
        {
            LoadDB<FunctionPreviewDB>("Db/functionPreview.bytes", false, (int) DBType.FunctionPreview);
        }

        protected override void FinishDBLoaded()
        {
            // The data has to be built from the table before the request goes out, because later
            // prize-status updates look entries up in that list.
            ManagedSingleton<FunctionPreviewData>.Ins.Initialize();
            BaseRequester<SystemOpenRequester>.Ins.SystemOpenInfoGet();
        }
    }
}
