/*
 * Loads the guide table from Db/guide.bytes on Initialize. Once the table has loaded, GuideData is
 * initialized before GuideMgr, and Clean is passed on to GuideMgr.Clean.
 */
namespace HotUpdate.Play
{
    public class GuideModule : SystemSingleton<GuideModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            InitSystem();
        }

        public override void Clean()
        {
            base.Clean();
            GuideMgr.Ins.Clean();
        }
        protected override void InitSystem()
        {
            LoadDB();
        }
        
        protected override void LoadDB()
        {
            LoadDB<GuideDB>("Db/guide.bytes", false, 10);
        }

        protected override void FinishDBLoaded()
        {
            // GuideData goes first so that GuideMgr starts with the table data in place.
            GuideData.Ins.Initialize();
            GuideMgr.Ins.Initialize();
        }
    }
}
