/*
 * Runs the first-login loading pipeline as a chain of stages: text configs and required tables,
 * then shaders, then a material, the atlases and seven UI prefabs. Each stage adds its requests to
 * total and its callbacks to progress, and when the two meet the callback starts the next stage.
 * The shader and preload stages first reset both counters to zero. Start also launches
 * FirstAsyncLoader, which loads further tables alongside with its own counters. The values 2, 3
 * and 4 are passed to BackstageManager.Mark as the stages finish.
 */
using System;
using AOT;
using HotUpdate.Asset;
using HotUpdate.Event;
using HotUpdate.UI;
using UnityEngine;

namespace HotUpdate.Play
{
    /** 首登管线 */
    public class FirstLoader : ILoader
    {
        private float progress;
        private float total;

        public LoaderType Type { get; set; }
        /// <summary>
        /// Ratio of finished to requested loads in the current stage, clamped to 0..1; with 60
        /// requests registered and 15 done it reports 0.25, and each stage reset makes it count
        /// from that stage's own numbers.
        /// </summary>
        public float Progress => Mathf.Clamp01(progress / total);
        public bool Loaded { get; set; }
        public Action LoadedCallback { get; set; }

        /// <summary>
        /// Loaded and both counters are cleared before any request is registered, so a repeated
        /// Start counts from zero; Lang is initialized before the first load is issued.
        /// </summary>
        public void Start() {
            Loaded = false;
            total = progress = 0;
            // 初始化装载创建相关
            Singleton<LoaderModule>.Ins.SetLoadTips(LanguageUtil.GetConfig(8));
            Singleton<Lang>.Ins.Initialize();

            LogUtil.LogInfo($"首加载配置文件开始");
            LoadTxt();
            LoadDB();
            Singleton<FirstAsyncLoader>.Ins.AsyncLoadDB();
        }

        public void End(int scale) {
        }

        public bool Update() {
            // Reads the counters of whichever stage is current, so it turns true as soon as that
            // stage's progress reaches its total; only Start clears Loaded again.
            if (!Loaded && progress >= total) Loaded = true;
            return Loaded;
        }

        /// <summary>
        /// Load_Complete is triggered with two null arguments and true, and only after that call
        /// does EnterGameModule.InitGame run.
        /// </summary>
        public void ModuleFinished() {
            // 各模块从网络获取配置的请求
            Singleton<EventModule>.Ins.TriggerEvent(LoadEvent.Load_Complete, null, null, true);
            Singleton<EnterGameModule>.Ins.InitGame();
        }

        /// <summary>
        /// Each Initialize call is counted in total just before it is made, and both report to
        /// OnLoadedDB, so these two text loads share one stage with the tables.
        /// </summary>
        private void LoadTxt() {
            LogUtil.LogInfo($"首加载必须的文本配置");
            total++;
            UIBigImager.Initialize(OnLoadedDB);
            total++;
            StringFilter.Initialize(OnLoadedDB);
            // AddIgnoreChar runs right after Initialize returns, not from the completion callback,
            // so it does not wait for the filter data to finish loading.
            StringFilter.AddIgnoreChar(' ');
        }

        /** 首加载必须的DB，结束后加载依赖本模块DB的资源 */
        private void LoadDB() {
            LogUtil.LogInfo($"首加载必须的DB");
            LoadDB<TaskDB>("DB/task.bytes");
            LoadDB<SundryClientDB>("Db/sundryClient.bytes", false);
            LoadDB<SundryDB>("Db/sundry.bytes");
            LoadGroupDB<MapBaseDB,MainDungeonDB>("Db/mainDungeon.bytes", false);
            LoadDB<DungeonSortDB>("Db/dungeonSort.bytes", false);
            LoadDB<StrongDB>("Db/strong.bytes");
            // The optional arguments go straight through to the DB loader; copyTask passes true
            // and a size of 30 where the helper default is 10.
            LoadGroupDB<TaskBaseDB,CopyTaskDB>("DB/copyTask.bytes",true,30);
            LoadDB<RaceDB>("Db/race.bytes", false);
            total++;
            // SkillAniDB and ModelEffectDB use their own container types instead of DefaultDBS<T>,
            // so they skip the helpers and increment total by hand; without that increment
            // progress would reach total one callback before these loads finish.
            DB.LoadDBAsync<SkillAniDB, SkillAniDBS>("Db/skillAniDB.bytes", false, 30, OnLoadedDB);
            LoadDB<SystemDB>("Db/system.bytes", false);
            LoadDB<TitleDB>("Db/title.bytes", false);
            LoadDB<TitleLevelDB>("Db/titleLevel.bytes", false);
            LoadDB<PrivilegeDB>("Db/privilege.bytes", false);
            LoadDB<RoleBaseDB>("Db/roleBase.bytes", false);
            LoadGroupDB<DecorationBaseDB, PhotoFrameDB>("Db/photoFrame.bytes", false);
            LoadGroupDB<DecorationBaseDB, HeadFrameDB>("Db/headFrame.bytes", false);
            LoadGroupDB<DecorationBaseDB, BubbleDB>("Db/bubble.bytes", false);
            LoadDB<AttrCostDB>("Db/attrCost.bytes", false);
            LoadGroupDB<DecorationCollectDB, BubbleCollectDB>("Db/bubbleCollect.bytes", true, 1);
            LoadGroupDB<DecorationCollectDB, PhotoFrameCollectDB>("Db/photoFrameCollect.bytes", true, 1);
            LoadDB<MailDB>("Db/mail.bytes");
            LoadDB<LevelDB>("Db/level.bytes", true, 3);
            LoadDB<PetDB>("Db/pet.bytes", false);
            LoadDB<AwakenStageDB>("Db/awakenStage.bytes",true,30);
            LoadDB<AwakenLevelDB>("Db/awakenLevel.bytes", true, 20);
            LoadDB<MeridianStageDB>("Db/meridianStage.bytes", true, 30);
            LoadDB<MeridianLevelDB>("Db/meridianLevel.bytes", true, 20);
            LoadDB<CardMonthDB>("Db/cardMonth.bytes", false);
            LoadDB<GuildLotteryDB>("Db/guildLottery.bytes", false);
            LoadDB<EquipAttrScoreDB>("Db/equipAttrScore.bytes", false);
            LoadDB<AdvertisementDB>("Db/advertisement.bytes", false);
            LoadDB<GodsWarDB>("Db/godsWar.bytes", false);
            LoadDB<StrongpointBattleDB>("Db/strongpointBattle.bytes", false);
            LoadGroupDB<MapBaseDB,Arena3V3MapDB>("Db/arena3V3Map.bytes", false);
            LoadGroupDB<ItemBaseDB, ComitemDB>("Db/comitem.bytes", false, 30);
            LoadGroupDB<ItemBaseDB, AwakenEquipDB>("Db/awakenEquip.bytes", false);
            LoadDB<EffectDB>("Db/effect.bytes", false);
            LoadDB<PassiveEffectDB>("Db/passiveEffect.bytes");
            LoadDB<ModelDB>("Db/model.bytes", false);
            LoadDB<WeaponDB>("Db/weapon.bytes", true, 20);//武器
            LoadDB<CurrencyModelDB>("Db/currencyModel.bytes", true, 20);
            total++;
            DB.LoadDBAsync<ModelEffectDB, ModelEffectDBS>("Db/modelEffects.bytes", false, 50, OnLoadedDB);
            LoadDB<BuffDB>("Db/buff.bytes", true, 30);
            LoadDB<BuffAniDB>("Db/buffAni.bytes", true, 30);
            LoadDB<TaskTargetDB>("DB/taskTarget.bytes", true, 20);
            LoadDB<MainDungeonLevelRewardDB>("Db/mainDungeonLevelReward.bytes", false);
            LoadGroupDB<MapBaseDB, MapDB>("Db/map.bytes", false);
            LoadDB<WallDB>("Db/wall.bytes", true, 3);
            LoadDB<PortalDB>("Db/portal.bytes", false);
            LoadDB<MonsterTemplateDB>("Db/monsterTemplate.bytes");
            LoadDB<BoxTemplateDB>("Db/boxTemplate.bytes");
            LoadDB<TriggerDB>("Db/trigger.bytes");
            LoadDB<PayDB>("Db/pay.bytes", false);
            LoadGroupDB<ItemBaseDB, CallItemDB>("Db/callItem.bytes", false);
            LoadGroupDB<ItemBaseDB, AddtitleitemDB>("Db/addtitleitem.bytes", false);
            LoadGroupDB<ItemBaseDB, IdleItemDB>("Db/idleItem.bytes", false);
            LoadGroupDB<ItemBaseDB, AddEquipItemDB>("Db/addEquipItem.bytes", false);
            LoadGroupDB<ItemBaseDB, AddActorItemDB>("Db/addActorItem.bytes", false);
            LoadGroupDB<ItemBaseDB, AddFrameItemDB>("Db/addFrameItem.bytes", false);
            LoadGroupDB<ItemBaseDB, CurrencyDB>("Db/currency.bytes", false);
            LoadGroupDB<ItemBaseDB, PrizeItemDB>("Db/prizeItem.bytes", false);
            LoadGroupDB<ItemBaseDB, CardDB>("Db/card.bytes", false);
            LoadGroupDB<ItemBaseDB, PetUpgradeItemDB>("Db/petUpgradeItem.bytes", false);
            LoadGroupDB<ItemBaseDB, MagicWeaponItmeDB>("Db/magicWeaponItme.bytes", false);
            LoadGroupDB<ItemBaseDB, MagicWeaponFragmentItemDB>("Db/magicWeaponFragmentItem.bytes", false);
            LoadGroupDB<ItemBaseDB, WeaponSpiritDB>("Db/weaponSpirit.bytes", false);//武道灵兽
            LoadGroupDB<ItemBaseDB, SelectChestDB>("Db/selectChest.bytes", false);
            LoadGroupDB<ItemBaseDB, ImmortalStoneDB>("Db/immortalStone.bytes", false); //仙石
            LoadDB<JumpPathDB>("Db/jumpPath.bytes");
            LoadDB<PrizeDB>("Db/prize.bytes");
            LoadDB<IntensifyLevelAttrRateDB>("Db/intensifyLevelAttrRate.bytes", false);
        }

        /// <summary>
        /// Counts the request before issuing it; every table in LoadDB goes through this helper,
        /// LoadGroupDB or a manual increment, so total equals the number of OnLoadedDB callbacks
        /// the stage waits for.
        /// </summary>
        private void LoadDB<T>(string path, bool analyseAtUse = true,int size=10) where T : IDB, new() {
            total++;
            DB.LoadDBAsync<T, DefaultDBS<T>>(path, analyseAtUse, size, OnLoadedDB);
        }
        
        /// <summary>
        /// Loads rows of type T1 that are declared against base type T; for instance comitem,
        /// callItem and currency all load against ItemBaseDB.
        /// </summary>
        private void LoadGroupDB<T,T1>(string path, bool analyseAtUse = true,int size=10) where T : IDB, new() where T1 : T, new() {
            total++;
            DB.LoadGroupDBAsync<T,T1, DefaultDBS<T1>>(path, analyseAtUse, size, OnLoadedDB);
        }

        /// <summary>
        /// The success flag is ignored, so failed loads still move the stage on. When the last text
        /// or table callback arrives, it logs the total, passes 2 to BackstageManager.Mark and
        /// begins the shader stage.
        /// </summary>
        private void OnLoadedDB(bool success) {
            progress++;
            if (progress >= total) { // 配置文件加载完成
                LogUtil.LogInfo($"首加载配置文件结束：文件总数={total}");
                Singleton<BackstageManager>.Ins.Mark(2);
                LoadShader();
            }
        }

        /** DB加载完成后，开始加载着色器 */
        private void LoadShader() {
            LogUtil.LogInfo($"首加载着色器开始");
            Singleton<LoaderModule>.Ins.SetLoadTips(LanguageUtil.GetConfig(9));
            // Both counters are zeroed before ShaderLoader starts, so from here on Progress is
            // measured only against shader requests.
            progress = total = 0;
            new ShaderLoader().Start(DoLoadShader,OnShaderLoaded);
        }
        
        /// <summary>
        /// ShaderLoader announces pending counts here and reports finished counts to
        /// OnShaderLoaded; announcing 5, then completing 2 and 3, ends the stage on the second
        /// completion callback.
        /// </summary>
        private void DoLoadShader(int count) {
            total += count;
        }

        private void OnShaderLoaded(int count) {
            progress += count;
            if (progress >= total) { // 着色器加载完成
                LogUtil.LogInfo($"首加载着色器结束：文件总数={total}");
                Singleton<BackstageManager>.Ins.Mark(3);
                PreloadAsset();
            }
        }

        /** 着色器加载完成后，开始预加载预创建的资源 */
        private void PreloadAsset() {
            LogUtil.LogInfo($"首加载预先资源开始");
            Singleton<LoaderModule>.Ins.SetLoadTips(LanguageUtil.GetConfig(10));
            // This is the only reset for preloading; PreloadOther, PreloadAtlas and PreloadUI then
            // share these counters, so each sub-step adds onto the totals of the one before.
            progress = total = 0;
            PreloadOther();
        }

        /** 预加载其他资源 */
        private void PreloadOther() {
            LogUtil.LogInfo($"首加载其他预先资源");
            total++;
            Singleton<AssetModule>.Ins.Preload<Material>("Material/TextOutLine.mat", OnPreloadedOther);
        }

        private void OnPreloadedOther() {
            progress++;
            if (progress >= total) {
                PreloadAtlas();
            }
        }

        /** 预加载图集 */
        private void PreloadAtlas() {
            LogUtil.LogInfo($"首加载图集预先资源");
            // The first callback raises total by the atlas count that UIAtlas reports; with the
            // material done (progress 1, total 1) and 3 atlases, total becomes 4 and the third
            // OnPreloadedAtlas call reaches it.
            Singleton<UIAtlas>.Ins.Preload((count) => total += count, OnPreloadedAtlas);
        }

        private void OnPreloadedAtlas() {
            progress++;
            if (progress >= total) {
                PreloadUI();
            }
        }

        /** 预加载UI资源 */
        private void PreloadUI() {
            LogUtil.LogInfo($"首加载UI预先资源");
            // Seven is added up front to match the seven Preload calls below, so adding or
            // removing a prefab path needs this number changed too. Continuing the example, total
            // goes from 4 to 11 and the seventh UI callback ends preloading.
            total += 7;
            Singleton<AssetModule>.Ins.Preload<GameObject>("UI/PopWindows/PopWithCountDown.prefab", OnPreloadedUI);
            Singleton<AssetModule>.Ins.Preload<GameObject>("UI/ContrastTips/WeaponTIps.prefab", OnPreloadedUI);
            Singleton<AssetModule>.Ins.Preload<GameObject>("UI/ContrastTips/PetTIps.prefab", OnPreloadedUI);
            Singleton<AssetModule>.Ins.Preload<GameObject>("UI/ContrastTips/CardTIps.prefab", OnPreloadedUI);
            Singleton<AssetModule>.Ins.Preload<GameObject>("UI/ContrastTips/ActorTIps.prefab", OnPreloadedUI);
            Singleton<AssetModule>.Ins.Preload<GameObject>("UI/ContrastTips/ContrastTips.prefab", OnPreloadedUI);
            Singleton<AssetModule>.Ins.Preload<GameObject>("UI/ContrastTips/HeadTIps.prefab", OnPreloadedUI);
        }

        private void OnPreloadedUI() {
            progress++;
            // End of the chain: it logs, passes 4 to BackstageManager.Mark and starts no further
            // stage.
            if (progress >= total) {
                LogUtil.LogInfo($"首加载预先资源结束：文件总数={total}");
                Singleton<BackstageManager>.Ins.Mark(4);
            }
        }
    }
}
