/*
 * Starts a batch of secondary table loads and raises one event once every one of them has reported
 * back. Each helper adds one to total before it requests its load, and the shared callback adds
 * one to progress per finished load until the two meet.
 */
using AOT;
using HotUpdate.Event;
namespace HotUpdate.Play
{
    public class FirstAsyncLoader : Singleton<FirstAsyncLoader>
    {
        private int progress;
        private int total;

        public bool Loaded { get; private set; }

        public void AsyncLoadDB() {
            AsyncLoadDB<CostDB>("Db/cost.bytes", false);
            AsyncLoadDB<ChatOpenDB>("Db/chatOpen.bytes", false);
            AsyncLoadDB<ChatFaceDB>("Db/chatFace.bytes", false);
            AsyncLoadDB<ChatSystemBroadDB>("Db/chatSystemBroad.bytes", false);
            AsyncLoadDB<LanguageDB>("Db/language.bytes", false);
            AsyncLoadDB<WuxingIconDB>("Db/wuxingIcon.bytes", false);
            AsyncLoadDB<RuleDescribeDB>("Db/ruleDescribe.bytes", false);
            AsyncLoadDB<AttrDescDB>("Db/attrDesc.bytes", false);
            AsyncLoadDB<GodProtectDB>("Db/godProtect.bytes", false);//神盾DB
            AsyncLoadDB<HotUpdate.Play.VipLevelDB>("Db/VipLevel.bytes", false);
            AsyncLoadGroupDB<VipTaskBaseDB,VipMainTaskDB>("Db/VipMainTask.bytes", false);
            AsyncLoadGroupDB<VipTaskBaseDB,VipDailyTaskDB>("Db/VipDailyTask.bytes", false);
            AsyncLoadDB<EquipGroupDB>("Db/equipGroup.bytes", false);
            AsyncLoadDB<HotUpdate.Play.AttrRankDB>("Db/attrRank.bytes", false);
            AsyncLoadDB<WeaponSpiritGroupDB>("Db/weaponSpiritGroup.bytes", false);
            AsyncLoadDB<WeaponSpiritStarDB>("Db/weaponSpiritStar.bytes", false);//武器之灵星级数据
            AsyncLoadDB<MagicWeaponDB>("Db/magicWeapon.bytes", false);//法器
        }

        /// <summary>
        /// The defaults analyseAtUse = true and size = 10 are passed straight to DB.LoadDBAsync;
        /// every call in AsyncLoadDB overrides analyseAtUse with false.
        /// </summary>
        private void AsyncLoadDB<T>(string path, bool analyseAtUse = true,int size=10) where T : IDB, new() {
            total++;
            DB.LoadDBAsync<T, DefaultDBS<T>>(path, analyseAtUse, size, OnAsyncLoadedDB);
        }
        
        /// <summary>
        /// T1 must derive from T and the rows are kept in a DefaultDBS&lt;T1&gt;; for example
        /// VipMainTaskDB and VipDailyTaskDB both load against VipTaskBaseDB.
        /// </summary>
        private void AsyncLoadGroupDB<T,T1>(string path, bool analyseAtUse = true,int size=10) where T : IDB, new() where T1 : T, new() {
            total++;
            DB.LoadGroupDBAsync<T,T1, DefaultDBS<T1>>(path, analyseAtUse, size, OnAsyncLoadedDB);
        }
        /// <summary>
        /// The success flag is not checked, so a failed load still counts; with the 17 loads
        /// AsyncLoadDB registers, the 17th callback sets Loaded and fires Load_AsyncDB. The
        /// counters are never reset, so a second AsyncLoadDB call adds onto the old totals.
        /// </summary>
        private void OnAsyncLoadedDB(bool success) {
            progress++;
            if (progress >= total) {
                Loaded = true;
                Singleton<EventModule>.Ins.TriggerEvent(LoadEvent.Load_AsyncDB);
            }
        }
    }
}
