/*
 * Builds one object that owns every configuration table, each parsed from a JSON text asset. Both
 * Init overloads find the public instance properties of Tables by reflection, lowercase their
 * names, and load a TextAsset from Addressables under each name. One overload polls the loads once
 * per awaited frame and reports progress; the other awaits them one after another. Once all loads
 * are complete, the constructor receives a loader that parses the asset text for a lowercase name,
 * builds every table, then calls Resolve on each with the full set. The handles are released after
 * construction, and TranslateText later passes one translator to every table.
 */
using cfg;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace cfg
{
    /// <summary>
    /// Sealed container whose get-only table properties are set once in the constructor and never
    /// reassigned. The set of its public instance properties also decides which assets Init loads.
    /// The property names, the constructor's loader keys and the Addressables keys therefore have
    /// to stay in step: each key is the property name with its letters lowercased.
    /// </summary>
    public sealed class Tables
    {
        /// <summary>
        /// Asynchronous factory that starts every load at once, reports progress while it waits,
        /// builds the Tables instance and then releases the loaded assets. The callback must not be
        /// null, because the first Invoke on a null delegate throws a NullReferenceException. The
        /// callback receives 1 twice: once when every load has completed, and again just before the
        /// instance is returned. A handler should therefore tolerate a repeated final value.
        /// </summary>
        public static async Task<Tables> Init(Action<float> progress)
        {
            // Maps each lowercase table name to the handle of its pending load. The loader given
            // to the constructor looks names up here, so if the constructor asks for a name that
            // is not a key, the lookup throws KeyNotFoundException and construction stops.
            var opMap = new Dictionary<string, AsyncOperationHandle<TextAsset>>();
            // Reflection collects every public instance property of Tables, which here are the 188
            // table properties, and lowercases each name, so TbGlobalConfig becomes the key
            // tbglobalconfig. The order GetProperties returns does not matter, because results are
            // later looked up by name. Any public instance property added to the class would also
            // be loaded as an asset under its lowercased name.
            List<string> tableNames = typeof(Tables).GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public).Select(a => a.Name.ToLower()).ToList();
            
            // Starts every load before awaiting any of them, so all requests are outstanding while
            // the polling loop below counts how many have finished.
            foreach (var p in tableNames)
            {
                // The lowercased property name is the Addressables key. Each handle is kept in
                // opMap so that its result can be read by the loader and the handle released after
                // construction.
                var op = Addressables.LoadAssetAsync<TextAsset>(p);
                // Dictionary.Add throws ArgumentException on a duplicate key. Two properties whose
                // names differ only in letter case would therefore stop Init at this line.
                opMap.Add(p, op);
            }
            
            // This is a deferred LINQ query, not a list. Each Count call below enumerates opMap
            // again and reads each handle's Task afresh, so every poll sees the current state of
            // the loads.
            var tasks = opMap.Values.Select(a => a.Task);
            // Stored as float so that done / total on the progress line is a float division rather
            // than integer division, which would give 0 until the end. With the 188 properties
            // here, total is 188.
            float total = tasks.Count();
            // Polls once per awaited frame until every load has finished. The only way out of the
            // loop is the break, so the loop keeps waiting for as long as any task remains
            // incomplete.
            while (true)
            {
                // Task.IsCompleted is true for faulted and canceled tasks as well as successful
                // ones. This line therefore counts finished loads whatever their outcome.
                int done = tasks.Count(a => a.IsCompleted);
                // The int count is compared with the float total. If Tables had no public instance
                // properties, both would be 0, and the first pass would report 1 and leave at
                // once.
                if (done == total)
                {
                    // Reached when the finished count equals the total, for example 188 of 188.
                    // Progress is reported as exactly 1 before leaving the loop.
                    progress.Invoke(1f);
                    // Leaving the loop is the only way past it. The parse step below relies on
                    // every handle having completed by then.
                    break;
                }
                // Reports the fraction of finished loads before waiting again. For example, 47 of
                // 188 done gives 47 / 188 = 0.25. Because the equal case breaks out above, every
                // value sent from this line is below 1.
                progress.Invoke(done / total);
                // Awaits Awaiters.NextFrame before counting again, so each new count happens only
                // after that await resumes instead of in a tight loop.
                await Awaiters.NextFrame;
            }
            
            // Every handle has completed by now, so the loader can read each Result synchronously
            // inside the constructor. For a requested lowercase name, the loader returns the
            // parsed JSON of that asset's text. The loader captures opMap, so the handles must
            // stay unreleased until the constructor has returned.
            var ins = new Tables(tableName => SimpleJSON.JSON.Parse(opMap[tableName].Result.text));

            {
                // Each handle is released only after construction, because the loader above reads
                // each handle's Result. Moving this loop before the constructor call would leave
                // the loader reading released handles. The surrounding braces only form a block
                // and have no effect at run time.
                foreach (var op in opMap)
                {
                    // Each handle is released once, pairing with the single LoadAssetAsync call
                    // made for its key.
                    Addressables.Release(op.Value);
                }
            }
            
            // Sends 1 a second time, now after parsing and release. A caller therefore sees 1 both
            // when loading ends and when the instance is ready.
            progress.Invoke(1f);
            // Returns an instance whose tables are already built and resolved. TranslateText has
            // not been applied; calling it is left to the caller.
            return ins;
        }
        
        /// <summary>
        /// Overload without progress reporting that loads the same lowercase keys. Each load is
        /// awaited before the next one is started, so the loads run one at a time and never
        /// overlap.
        /// </summary>
        public static async Task<Tables> Init()
        {
            // The same name-to-handle map as in the progress overload, read later by the loader
            // passed to the constructor.
            var opMap = new Dictionary<string, AsyncOperationHandle<TextAsset>>();
            // The same reflection step as above: the 188 lowercased property names, each used as
            // both the Addressables key and the map key.
            List<string> tableNames = typeof(Tables).GetProperties(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public).Select(a => a.Name.ToLower()).ToList();
            
            // Unlike the progress overload, this loop starts each load and finishes it before
            // beginning the next.
            foreach (var p in tableNames)
            {
                var op = Addressables.LoadAssetAsync<TextAsset>(p);
                opMap.Add(p, op);
                // Because the await is inside the loop, the next LoadAssetAsync call is issued
                // only once this task has completed.
                await op.Task;
            }
            
            // Every task was already awaited in the loop, so all of them are complete here and
            // this await does not wait on any further loading.
            await System.Threading.Tasks.Task.WhenAll(opMap.Values.Select(a => a.Task));
            
            // The same loader as in the progress overload: it reads Result.text of the handle for
            // the requested lowercase name and parses it as JSON. The handles must still be held
            // while the constructor runs.
            var ins = new Tables(tableName => SimpleJSON.JSON.Parse(opMap[tableName].Result.text));

            {
                foreach (var op in opMap)
                {
                    // Each handle is released once, after the constructor has finished reading
                    // every result.
                    Addressables.Release(op.Value);
                }
            }
            
            // This overload reports no progress; the caller learns of completion only when the
            // returned task ends.
            return ins;
        }
        
        /// <summary>
        /// Each table property is get-only and is set only in the constructor. Its name,
        /// lowercased, must equal both the Addressables key Init loads and the string the
        /// constructor passes to the loader. For example, TbGlobalConfig maps to tbglobalconfig on
        /// both sides.
        /// </summary>
        public TbGlobalConfig TbGlobalConfig { get; }
        /// <summary>
        /// Declaration order here is also the order of the construction, Resolve and TranslateText
        /// calls below. Init's reflection step does not depend on this order, because it stores
        /// handles by name.
        /// </summary>
        public TbFixedFishList TbFixedFishList { get; }
        public TbText TbText { get; }
        public TbAccount TbAccount { get; }
        public TbUserAvatar TbUserAvatar { get; }
        public TbBenefits TbBenefits { get; }
        public TbStatistics TbStatistics { get; }
        public TbVibrationDef TbVibrationDef { get; }
        public TbMapData TbMapData { get; }
        public TbMapDownloadRes TbMapDownloadRes { get; }
        public TbFishData TbFishData { get; }
        /// <summary>
        /// ToLower turns every capital inside a name into lowercase, so TbFishHPEvent is loaded
        /// under tbfishhpevent. That is the same string the constructor passes to the loader for
        /// this table.
        /// </summary>
        public TbFishHPEvent TbFishHPEvent { get; }
        public TbFishMasteryReward TbFishMasteryReward { get; }
        public TbFishCard TbFishCard { get; }
        public TbFishEatFish TbFishEatFish { get; }
        public TbFishMutant TbFishMutant { get; }
        public TbFishJump TbFishJump { get; }
        public TbFishDash TbFishDash { get; }
        public TbFishStruggle TbFishStruggle { get; }
        public TbFishSpSkill TbFishSpSkill { get; }
        public TbFishStatsConfig TbFishStatsConfig { get; }
        /// <summary>
        /// Auto-properties without a setter can be assigned only in a constructor of Tables. After
        /// construction, each table reference stays fixed for the life of the instance.
        /// </summary>
        public TbRodData TbRodData { get; }
        public TbRodSkinData TbRodSkinData { get; }
        public TbRodWaitingSequence TbRodWaitingSequence { get; }
        public TbRodWaitingZone TbRodWaitingZone { get; }
        public TbRodShakeParam TbRodShakeParam { get; }
        public TbRodLevelup TbRodLevelup { get; }
        public TbRodEnhancement TbRodEnhancement { get; }
        public TbRodLevelupStats TbRodLevelupStats { get; }
        public TbRodEnhancePerk TbRodEnhancePerk { get; }
        public TbRodBasicStats TbRodBasicStats { get; }
        public TbRodOperatingStats TbRodOperatingStats { get; }
        public TbRodFragmentExchange TbRodFragmentExchange { get; }
        public TbRodEarnPoints TbRodEarnPoints { get; }
        public TbGloveData TbGloveData { get; }
        public TbRodAccessoriesData TbRodAccessoriesData { get; }
        public TbEnergyDef TbEnergyDef { get; }
        public TbPicture TbPicture { get; }
        public TbAlbum TbAlbum { get; }
        public TbTheme TbTheme { get; }
        public TbAlbumExchange TbAlbumExchange { get; }
        /// <summary>
        /// Reading a property returns the same object that was stored in the constructor's
        /// dictionary under the property's exact name. Any reference another table took during
        /// Resolve therefore points at this instance.
        /// </summary>
        public TbItem TbItem { get; }
        public TbItemDropPackage TbItemDropPackage { get; }
        public TbItemShow TbItemShow { get; }
        public TbDrop TbDrop { get; }
        public TbConstruction TbConstruction { get; }
        public TbConstructionArea TbConstructionArea { get; }
        public TbConstructionStep TbConstructionStep { get; }
        public TbConstructionInfiniteConfig TbConstructionInfiniteConfig { get; }
        public TbConstructionInfiniteInit TbConstructionInfiniteInit { get; }
        public TbConstructionBasicUnits TbConstructionBasicUnits { get; }
        public TbConstructionUnits TbConstructionUnits { get; }
        public TbConstructionHeightEvent TbConstructionHeightEvent { get; }
        public TbConstructionSpEvent TbConstructionSpEvent { get; }
        public TbConstructionInfiniteReward TbConstructionInfiniteReward { get; }
        /// <summary>
        /// A run of capitals is lowercased letter by letter, so TbIAPItemList becomes
        /// tbiapitemlist. This matches the loader key the constructor uses for this table.
        /// </summary>
        public TbIAPItemList TbIAPItemList { get; }
        public TbShopToken TbShopToken { get; }
        public TbShopPackManager TbShopPackManager { get; }
        public TbTriggerPackManager TbTriggerPackManager { get; }
        public TbEventPackManager TbEventPackManager { get; }
        public TbPack TbPack { get; }
        public TbSpecialPack TbSpecialPack { get; }
        public TbFaceUI TbFaceUI { get; }
        public TbFishingEvent TbFishingEvent { get; }
        public TbFishingEventCycleItem TbFishingEventCycleItem { get; }
        /// <summary>
        /// Digits pass through ToLower unchanged, so this property is loaded under
        /// tbfishingeventcycleitem2. That key differs from the one for the property above only by
        /// the trailing 2.
        /// </summary>
        public TbFishingEventCycleItem2 TbFishingEventCycleItem2 { get; }
        public TbPvpEventCycleItem TbPvpEventCycleItem { get; }
        public TbCollectingTargetInit TbCollectingTargetInit { get; }
        public TbCollectingTargetReward TbCollectingTargetReward { get; }
        public TbCollectingPropScale TbCollectingPropScale { get; }
        public TbRankInit TbRankInit { get; }
        public TbRankTargets TbRankTargets { get; }
        public TbRankFormula TbRankFormula { get; }
        public TbRankReward TbRankReward { get; }
        public TbRankRobot TbRankRobot { get; }
        public TbDailySign TbDailySign { get; }
        public TbSystemMail TbSystemMail { get; }
        public TbAutoDeliveryMail TbAutoDeliveryMail { get; }
        public TbWheelInit TbWheelInit { get; }
        public TbWheelInitSeq TbWheelInitSeq { get; }
        public TbWheelLevel TbWheelLevel { get; }
        public TbWheelDrop TbWheelDrop { get; }
        public TbWheelMagnification TbWheelMagnification { get; }
        public TbWheelPack TbWheelPack { get; }
        public TbWheelAd TbWheelAd { get; }
        public TbHeistInit TbHeistInit { get; }
        public TbHeistGamePlay TbHeistGamePlay { get; }
        public TbHeistSequence TbHeistSequence { get; }
        public TbHeistItem TbHeistItem { get; }
        public TbCasino TbCasino { get; }
        public TbPokerNumberGamePlay TbPokerNumberGamePlay { get; }
        public TbPokerNumberProb TbPokerNumberProb { get; }
        public TbPokerMagnification TbPokerMagnification { get; }
        public TbPokerPack TbPokerPack { get; }
        public TbPokerPointReward TbPokerPointReward { get; }
        public TbPokerSpecialCard TbPokerSpecialCard { get; }
        public TbPokerPointConfig TbPokerPointConfig { get; }
        public TbBombInit TbBombInit { get; }
        public TbBombGamePlay TbBombGamePlay { get; }
        public TbRobot TbRobot { get; }
        public TbMonthlySign TbMonthlySign { get; }
        public TbSignInit TbSignInit { get; }
        public TbSignReward TbSignReward { get; }
        public TbClubAvatar TbClubAvatar { get; }
        public TbClubFrame TbClubFrame { get; }
        public TbClubEmoji TbClubEmoji { get; }
        /// <summary>
        /// TbABTestInit and the three properties after it lowercase to tbabtestinit,
        /// tbabtestmapdata, tbabtestevent and tbabtestrodpack. These are the same strings the
        /// constructor hands to its loader.
        /// </summary>
        public TbABTestInit TbABTestInit { get; }
        public TbABTestMapData TbABTestMapData { get; }
        public TbABTestEvent TbABTestEvent { get; }
        public TbABTestRodPack TbABTestRodPack { get; }
        public TbAdConfig TbAdConfig { get; }
        public TbFishCardDrop TbFishCardDrop { get; }
        public TbFishCardExchange TbFishCardExchange { get; }
        public TbGeneralCardWeight TbGeneralCardWeight { get; }
        public TbFishBuff TbFishBuff { get; }
        /// <summary>
        /// The name TbWeelyBuffInit is used exactly as spelled. Its load key is tbweelybuffinit and
        /// its dictionary name is TbWeelyBuffInit. Renaming the property changes the Addressables
        /// key Init requests, so the constructor's loader string must change with it.
        /// </summary>
        public TbWeelyBuffInit TbWeelyBuffInit { get; }
        public TbDailyBuffTrigger TbDailyBuffTrigger { get; }
        public TbBox TbBox { get; }
        public TbBoxLevel TbBoxLevel { get; }
        public TbBoxInit TbBoxInit { get; }
        public TbStoreConfig TbStoreConfig { get; }
        public TbItemStore TbItemStore { get; }
        public TbResourceStore TbResourceStore { get; }
        public TbPvpStore TbPvpStore { get; }
        public TbChallengeMatchMain TbChallengeMatchMain { get; }
        public TbChallengeMatchConfig TbChallengeMatchConfig { get; }
        public TbBattlePassMain TbBattlePassMain { get; }
        public TbBattlePassLevel TbBattlePassLevel { get; }
        public TbBattlePassTask TbBattlePassTask { get; }
        public TbNotification TbNotification { get; }
        /// <summary>
        /// Lowercased to tbcdkey for the Addressables load and the loader call. The constructor's
        /// tables dictionary keeps the exact property spelling, TbCDKey.
        /// </summary>
        public TbCDKey TbCDKey { get; }
        public TbDiggingItemList TbDiggingItemList { get; }
        public TbDiggingStageReward TbDiggingStageReward { get; }
        public TbDiggingActivityInit TbDiggingActivityInit { get; }
        public TbDiggingDisplayInit TbDiggingDisplayInit { get; }
        public TbDiggingCheckerBoardList TbDiggingCheckerBoardList { get; }
        /// <summary>
        /// The lowercase m in this name is kept as it stands. The load and loader key is
        /// tbeventsolomain, and the dictionary key passed to Resolve is TbEventSolomain, not a
        /// differently cased form.
        /// </summary>
        public TbEventSolomain TbEventSolomain { get; }
        public TbEventSoloRobot TbEventSoloRobot { get; }
        public TbEventSoloConfig TbEventSoloConfig { get; }
        public TbEventSoloMode TbEventSoloMode { get; }
        public TbEventSoloFishSequence TbEventSoloFishSequence { get; }
        public TbEventSoloMatchSequence TbEventSoloMatchSequence { get; }
        public TbEventPartnerMain TbEventPartnerMain { get; }
        public TbEventPartnerComponent TbEventPartnerComponent { get; }
        public TbEventPartnerConfig TbEventPartnerConfig { get; }
        public TbEventPartnerRobot TbEventPartnerRobot { get; }
        public TbEventWashing TbEventWashing { get; }
        public TbEventWashingStage TbEventWashingStage { get; }
        public TbEventWashingStep TbEventWashingStep { get; }
        public TbJoinUs TbJoinUs { get; }
        public TbPriceLevel TbPriceLevel { get; }
        public TbCountryPoints TbCountryPoints { get; }
        public TbVipLevel TbVipLevel { get; }
        public TbTask TbTask { get; }
        public TbDailyTask TbDailyTask { get; }
        public TbWeeklyTask TbWeeklyTask { get; }
        public TbVipDetails TbVipDetails { get; }
        public TbEventCoupon TbEventCoupon { get; }
        public TbEventShootingRangeMain TbEventShootingRangeMain { get; }
        public TbEventShootingRangeStage TbEventShootingRangeStage { get; }
        public TbAquariumInit TbAquariumInit { get; }
        public TbFishHuntInit TbFishHuntInit { get; }
        public TbAquariumConfig TbAquariumConfig { get; }
        public TbAquariumEgg TbAquariumEgg { get; }
        public TbAquariumFish TbAquariumFish { get; }
        public TbFishHurt TbFishHurt { get; }
        public TbInvite TbInvite { get; }
        public TbEventPotionMain TbEventPotionMain { get; }
        public TbEventPotionStage TbEventPotionStage { get; }
        public TbEventPotionBlock TbEventPotionBlock { get; }
        public TbEventPotionBottle TbEventPotionBottle { get; }
        public TbEventDrillMain TbEventDrillMain { get; }
        public TbEventDrillTunnel TbEventDrillTunnel { get; }
        public TbEventDrillReward TbEventDrillReward { get; }
        public TbEventPinballMain TbEventPinballMain { get; }
        public TbEventPinballReward TbEventPinballReward { get; }
        public TbEventPinballPoint TbEventPinballPoint { get; }
        public TbAirDrop TbAirDrop { get; }
        public TbAirDropFbx TbAirDropFbx { get; }
        public TbAirDropGameplay TbAirDropGameplay { get; }
        public TbEventCanMain TbEventCanMain { get; }
        public TbEventCanReward TbEventCanReward { get; }
        public TbEventCanGemReward TbEventCanGemReward { get; }
        public TbEventCanRange TbEventCanRange { get; }
        public TbEventScratchMain TbEventScratchMain { get; }
        public TbEventScratchCard TbEventScratchCard { get; }
        public TbEventScratchReward TbEventScratchReward { get; }
        /// <summary>
        /// This is the last of the 188 properties. A property added after it also needs a
        /// construction line, a dictionary entry, a Resolve call and a TranslateText call below,
        /// plus an asset stored under its lowercased name.
        /// </summary>
        public TbEventScratchConfig TbEventScratchConfig { get; }

        /// <summary>
        /// Builds the tables in two passes. First, each table is created from the JSON node the
        /// loader returns for its lowercase key and is stored in a local dictionary under its
        /// PascalCase property name. Then Resolve is called on every table with that complete
        /// dictionary. Because all tables exist before any Resolve runs, a table can refer to any
        /// other table regardless of construction order. The loader is called once per table, in
        /// declaration order. An exception from the loader or from a table's constructor ends
        /// construction.
        /// </summary>
        public Tables(Func<string, SimpleJSON.JSONNode> loader)
        {
            // Maps each exact property name, capitals included, to its table instance. The values
            // are typed object, so code reading them must cast to the concrete table type. The
            // dictionary is filled completely before the first Resolve call.
            var tables = new Dictionary<string, object>();
            // The loader is asked for the lowercase key, while the dictionary on the next line
            // uses the PascalCase name. The two spellings of one table must agree apart from
            // letter case.
            TbGlobalConfig = new TbGlobalConfig(loader("tbglobalconfig"));
            // Dictionary.Add throws ArgumentException on a repeated name, so each table must be
            // registered exactly once.
            tables.Add("TbGlobalConfig", TbGlobalConfig);
            TbFixedFishList = new TbFixedFishList(loader("tbfixedfishlist"));
            tables.Add("TbFixedFishList", TbFixedFishList);
            TbText = new TbText(loader("tbtext"));
            tables.Add("TbText", TbText);
            TbAccount = new TbAccount(loader("tbaccount"));
            tables.Add("TbAccount", TbAccount);
            TbUserAvatar = new TbUserAvatar(loader("tbuseravatar"));
            tables.Add("TbUserAvatar", TbUserAvatar);
            TbBenefits = new TbBenefits(loader("tbbenefits"));
            tables.Add("TbBenefits", TbBenefits);
            TbStatistics = new TbStatistics(loader("tbstatistics"));
            tables.Add("TbStatistics", TbStatistics);
            TbVibrationDef = new TbVibrationDef(loader("tbvibrationdef"));
            tables.Add("TbVibrationDef", TbVibrationDef);
            TbMapData = new TbMapData(loader("tbmapdata"));
            tables.Add("TbMapData", TbMapData);
            TbMapDownloadRes = new TbMapDownloadRes(loader("tbmapdownloadres"));
            tables.Add("TbMapDownloadRes", TbMapDownloadRes);
            TbFishData = new TbFishData(loader("tbfishdata"));
            tables.Add("TbFishData", TbFishData);
            TbFishHPEvent = new TbFishHPEvent(loader("tbfishhpevent"));
            tables.Add("TbFishHPEvent", TbFishHPEvent);
            TbFishMasteryReward = new TbFishMasteryReward(loader("tbfishmasteryreward"));
            tables.Add("TbFishMasteryReward", TbFishMasteryReward);
            TbFishCard = new TbFishCard(loader("tbfishcard"));
            tables.Add("TbFishCard", TbFishCard);
            TbFishEatFish = new TbFishEatFish(loader("tbfisheatfish"));
            tables.Add("TbFishEatFish", TbFishEatFish);
            TbFishMutant = new TbFishMutant(loader("tbfishmutant"));
            tables.Add("TbFishMutant", TbFishMutant);
            TbFishJump = new TbFishJump(loader("tbfishjump"));
            tables.Add("TbFishJump", TbFishJump);
            TbFishDash = new TbFishDash(loader("tbfishdash"));
            tables.Add("TbFishDash", TbFishDash);
            TbFishStruggle = new TbFishStruggle(loader("tbfishstruggle"));
            tables.Add("TbFishStruggle", TbFishStruggle);
            TbFishSpSkill = new TbFishSpSkill(loader("tbfishspskill"));
            tables.Add("TbFishSpSkill", TbFishSpSkill);
            TbFishStatsConfig = new TbFishStatsConfig(loader("tbfishstatsconfig"));
            tables.Add("TbFishStatsConfig", TbFishStatsConfig);
            TbRodData = new TbRodData(loader("tbroddata"));
            tables.Add("TbRodData", TbRodData);
            TbRodSkinData = new TbRodSkinData(loader("tbrodskindata"));
            tables.Add("TbRodSkinData", TbRodSkinData);
            TbRodWaitingSequence = new TbRodWaitingSequence(loader("tbrodwaitingsequence"));
            tables.Add("TbRodWaitingSequence", TbRodWaitingSequence);
            TbRodWaitingZone = new TbRodWaitingZone(loader("tbrodwaitingzone"));
            tables.Add("TbRodWaitingZone", TbRodWaitingZone);
            TbRodShakeParam = new TbRodShakeParam(loader("tbrodshakeparam"));
            tables.Add("TbRodShakeParam", TbRodShakeParam);
            TbRodLevelup = new TbRodLevelup(loader("tbrodlevelup"));
            tables.Add("TbRodLevelup", TbRodLevelup);
            TbRodEnhancement = new TbRodEnhancement(loader("tbrodenhancement"));
            tables.Add("TbRodEnhancement", TbRodEnhancement);
            TbRodLevelupStats = new TbRodLevelupStats(loader("tbrodlevelupstats"));
            tables.Add("TbRodLevelupStats", TbRodLevelupStats);
            TbRodEnhancePerk = new TbRodEnhancePerk(loader("tbrodenhanceperk"));
            tables.Add("TbRodEnhancePerk", TbRodEnhancePerk);
            TbRodBasicStats = new TbRodBasicStats(loader("tbrodbasicstats"));
            tables.Add("TbRodBasicStats", TbRodBasicStats);
            TbRodOperatingStats = new TbRodOperatingStats(loader("tbrodoperatingstats"));
            tables.Add("TbRodOperatingStats", TbRodOperatingStats);
            TbRodFragmentExchange = new TbRodFragmentExchange(loader("tbrodfragmentexchange"));
            tables.Add("TbRodFragmentExchange", TbRodFragmentExchange);
            TbRodEarnPoints = new TbRodEarnPoints(loader("tbrodearnpoints"));
            tables.Add("TbRodEarnPoints", TbRodEarnPoints);
            TbGloveData = new TbGloveData(loader("tbglovedata"));
            tables.Add("TbGloveData", TbGloveData);
            TbRodAccessoriesData = new TbRodAccessoriesData(loader("tbrodaccessoriesdata"));
            tables.Add("TbRodAccessoriesData", TbRodAccessoriesData);
            TbEnergyDef = new TbEnergyDef(loader("tbenergydef"));
            tables.Add("TbEnergyDef", TbEnergyDef);
            TbPicture = new TbPicture(loader("tbpicture"));
            tables.Add("TbPicture", TbPicture);
            TbAlbum = new TbAlbum(loader("tbalbum"));
            tables.Add("TbAlbum", TbAlbum);
            TbTheme = new TbTheme(loader("tbtheme"));
            tables.Add("TbTheme", TbTheme);
            TbAlbumExchange = new TbAlbumExchange(loader("tbalbumexchange"));
            tables.Add("TbAlbumExchange", TbAlbumExchange);
            TbItem = new TbItem(loader("tbitem"));
            tables.Add("TbItem", TbItem);
            TbItemDropPackage = new TbItemDropPackage(loader("tbitemdroppackage"));
            tables.Add("TbItemDropPackage", TbItemDropPackage);
            TbItemShow = new TbItemShow(loader("tbitemshow"));
            tables.Add("TbItemShow", TbItemShow);
            TbDrop = new TbDrop(loader("tbdrop"));
            tables.Add("TbDrop", TbDrop);
            TbConstruction = new TbConstruction(loader("tbconstruction"));
            tables.Add("TbConstruction", TbConstruction);
            TbConstructionArea = new TbConstructionArea(loader("tbconstructionarea"));
            tables.Add("TbConstructionArea", TbConstructionArea);
            TbConstructionStep = new TbConstructionStep(loader("tbconstructionstep"));
            tables.Add("TbConstructionStep", TbConstructionStep);
            TbConstructionInfiniteConfig = new TbConstructionInfiniteConfig(loader("tbconstructioninfiniteconfig"));
            tables.Add("TbConstructionInfiniteConfig", TbConstructionInfiniteConfig);
            TbConstructionInfiniteInit = new TbConstructionInfiniteInit(loader("tbconstructioninfiniteinit"));
            tables.Add("TbConstructionInfiniteInit", TbConstructionInfiniteInit);
            TbConstructionBasicUnits = new TbConstructionBasicUnits(loader("tbconstructionbasicunits"));
            tables.Add("TbConstructionBasicUnits", TbConstructionBasicUnits);
            TbConstructionUnits = new TbConstructionUnits(loader("tbconstructionunits"));
            tables.Add("TbConstructionUnits", TbConstructionUnits);
            TbConstructionHeightEvent = new TbConstructionHeightEvent(loader("tbconstructionheightevent"));
            tables.Add("TbConstructionHeightEvent", TbConstructionHeightEvent);
            TbConstructionSpEvent = new TbConstructionSpEvent(loader("tbconstructionspevent"));
            tables.Add("TbConstructionSpEvent", TbConstructionSpEvent);
            TbConstructionInfiniteReward = new TbConstructionInfiniteReward(loader("tbconstructioninfinitereward"));
            tables.Add("TbConstructionInfiniteReward", TbConstructionInfiniteReward);
            // TbIAPItemList pairs the loader key tbiapitemlist with the dictionary name
            // TbIAPItemList. The loader key must be the ToLower form of the property name, or
            // Init's map will not contain it.
            TbIAPItemList = new TbIAPItemList(loader("tbiapitemlist"));
            tables.Add("TbIAPItemList", TbIAPItemList);
            TbShopToken = new TbShopToken(loader("tbshoptoken"));
            tables.Add("TbShopToken", TbShopToken);
            TbShopPackManager = new TbShopPackManager(loader("tbshoppackmanager"));
            tables.Add("TbShopPackManager", TbShopPackManager);
            TbTriggerPackManager = new TbTriggerPackManager(loader("tbtriggerpackmanager"));
            tables.Add("TbTriggerPackManager", TbTriggerPackManager);
            TbEventPackManager = new TbEventPackManager(loader("tbeventpackmanager"));
            tables.Add("TbEventPackManager", TbEventPackManager);
            TbPack = new TbPack(loader("tbpack"));
            tables.Add("TbPack", TbPack);
            TbSpecialPack = new TbSpecialPack(loader("tbspecialpack"));
            tables.Add("TbSpecialPack", TbSpecialPack);
            TbFaceUI = new TbFaceUI(loader("tbfaceui"));
            tables.Add("TbFaceUI", TbFaceUI);
            TbFishingEvent = new TbFishingEvent(loader("tbfishingevent"));
            tables.Add("TbFishingEvent", TbFishingEvent);
            TbFishingEventCycleItem = new TbFishingEventCycleItem(loader("tbfishingeventcycleitem"));
            tables.Add("TbFishingEventCycleItem", TbFishingEventCycleItem);
            // Only the loader key and the dictionary name matter to each pair. Resolve sees the
            // same complete dictionary whatever order the pairs are in, because it runs only after
            // the last pair.
            TbFishingEventCycleItem2 = new TbFishingEventCycleItem2(loader("tbfishingeventcycleitem2"));
            tables.Add("TbFishingEventCycleItem2", TbFishingEventCycleItem2);
            TbPvpEventCycleItem = new TbPvpEventCycleItem(loader("tbpvpeventcycleitem"));
            tables.Add("TbPvpEventCycleItem", TbPvpEventCycleItem);
            TbCollectingTargetInit = new TbCollectingTargetInit(loader("tbcollectingtargetinit"));
            tables.Add("TbCollectingTargetInit", TbCollectingTargetInit);
            TbCollectingTargetReward = new TbCollectingTargetReward(loader("tbcollectingtargetreward"));
            tables.Add("TbCollectingTargetReward", TbCollectingTargetReward);
            TbCollectingPropScale = new TbCollectingPropScale(loader("tbcollectingpropscale"));
            tables.Add("TbCollectingPropScale", TbCollectingPropScale);
            TbRankInit = new TbRankInit(loader("tbrankinit"));
            tables.Add("TbRankInit", TbRankInit);
            TbRankTargets = new TbRankTargets(loader("tbranktargets"));
            tables.Add("TbRankTargets", TbRankTargets);
            TbRankFormula = new TbRankFormula(loader("tbrankformula"));
            tables.Add("TbRankFormula", TbRankFormula);
            TbRankReward = new TbRankReward(loader("tbrankreward"));
            tables.Add("TbRankReward", TbRankReward);
            TbRankRobot = new TbRankRobot(loader("tbrankrobot"));
            tables.Add("TbRankRobot", TbRankRobot);
            TbDailySign = new TbDailySign(loader("tbdailysign"));
            tables.Add("TbDailySign", TbDailySign);
            TbSystemMail = new TbSystemMail(loader("tbsystemmail"));
            tables.Add("TbSystemMail", TbSystemMail);
            TbAutoDeliveryMail = new TbAutoDeliveryMail(loader("tbautodeliverymail"));
            tables.Add("TbAutoDeliveryMail", TbAutoDeliveryMail);
            TbWheelInit = new TbWheelInit(loader("tbwheelinit"));
            tables.Add("TbWheelInit", TbWheelInit);
            TbWheelInitSeq = new TbWheelInitSeq(loader("tbwheelinitseq"));
            tables.Add("TbWheelInitSeq", TbWheelInitSeq);
            TbWheelLevel = new TbWheelLevel(loader("tbwheellevel"));
            tables.Add("TbWheelLevel", TbWheelLevel);
            TbWheelDrop = new TbWheelDrop(loader("tbwheeldrop"));
            tables.Add("TbWheelDrop", TbWheelDrop);
            TbWheelMagnification = new TbWheelMagnification(loader("tbwheelmagnification"));
            tables.Add("TbWheelMagnification", TbWheelMagnification);
            TbWheelPack = new TbWheelPack(loader("tbwheelpack"));
            tables.Add("TbWheelPack", TbWheelPack);
            TbWheelAd = new TbWheelAd(loader("tbwheelad"));
            tables.Add("TbWheelAd", TbWheelAd);
            TbHeistInit = new TbHeistInit(loader("tbheistinit"));
            tables.Add("TbHeistInit", TbHeistInit);
            TbHeistGamePlay = new TbHeistGamePlay(loader("tbheistgameplay"));
            tables.Add("TbHeistGamePlay", TbHeistGamePlay);
            TbHeistSequence = new TbHeistSequence(loader("tbheistsequence"));
            tables.Add("TbHeistSequence", TbHeistSequence);
            TbHeistItem = new TbHeistItem(loader("tbheistitem"));
            tables.Add("TbHeistItem", TbHeistItem);
            TbCasino = new TbCasino(loader("tbcasino"));
            tables.Add("TbCasino", TbCasino);
            TbPokerNumberGamePlay = new TbPokerNumberGamePlay(loader("tbpokernumbergameplay"));
            tables.Add("TbPokerNumberGamePlay", TbPokerNumberGamePlay);
            TbPokerNumberProb = new TbPokerNumberProb(loader("tbpokernumberprob"));
            tables.Add("TbPokerNumberProb", TbPokerNumberProb);
            TbPokerMagnification = new TbPokerMagnification(loader("tbpokermagnification"));
            tables.Add("TbPokerMagnification", TbPokerMagnification);
            TbPokerPack = new TbPokerPack(loader("tbpokerpack"));
            tables.Add("TbPokerPack", TbPokerPack);
            TbPokerPointReward = new TbPokerPointReward(loader("tbpokerpointreward"));
            tables.Add("TbPokerPointReward", TbPokerPointReward);
            TbPokerSpecialCard = new TbPokerSpecialCard(loader("tbpokerspecialcard"));
            tables.Add("TbPokerSpecialCard", TbPokerSpecialCard);
            TbPokerPointConfig = new TbPokerPointConfig(loader("tbpokerpointconfig"));
            tables.Add("TbPokerPointConfig", TbPokerPointConfig);
            TbBombInit = new TbBombInit(loader("tbbombinit"));
            tables.Add("TbBombInit", TbBombInit);
            TbBombGamePlay = new TbBombGamePlay(loader("tbbombgameplay"));
            tables.Add("TbBombGamePlay", TbBombGamePlay);
            // Every pair follows the same rule: the loader's result goes straight to the table
            // constructor, and the new object is stored both in the property and in the
            // dictionary, so the two always refer to the same instance.
            TbRobot = new TbRobot(loader("tbrobot"));
            tables.Add("TbRobot", TbRobot);
            TbMonthlySign = new TbMonthlySign(loader("tbmonthlysign"));
            tables.Add("TbMonthlySign", TbMonthlySign);
            TbSignInit = new TbSignInit(loader("tbsigninit"));
            tables.Add("TbSignInit", TbSignInit);
            TbSignReward = new TbSignReward(loader("tbsignreward"));
            tables.Add("TbSignReward", TbSignReward);
            TbClubAvatar = new TbClubAvatar(loader("tbclubavatar"));
            tables.Add("TbClubAvatar", TbClubAvatar);
            TbClubFrame = new TbClubFrame(loader("tbclubframe"));
            tables.Add("TbClubFrame", TbClubFrame);
            TbClubEmoji = new TbClubEmoji(loader("tbclubemoji"));
            tables.Add("TbClubEmoji", TbClubEmoji);
            TbABTestInit = new TbABTestInit(loader("tbabtestinit"));
            tables.Add("TbABTestInit", TbABTestInit);
            TbABTestMapData = new TbABTestMapData(loader("tbabtestmapdata"));
            tables.Add("TbABTestMapData", TbABTestMapData);
            TbABTestEvent = new TbABTestEvent(loader("tbabtestevent"));
            tables.Add("TbABTestEvent", TbABTestEvent);
            TbABTestRodPack = new TbABTestRodPack(loader("tbabtestrodpack"));
            tables.Add("TbABTestRodPack", TbABTestRodPack);
            TbAdConfig = new TbAdConfig(loader("tbadconfig"));
            tables.Add("TbAdConfig", TbAdConfig);
            TbFishCardDrop = new TbFishCardDrop(loader("tbfishcarddrop"));
            tables.Add("TbFishCardDrop", TbFishCardDrop);
            TbFishCardExchange = new TbFishCardExchange(loader("tbfishcardexchange"));
            tables.Add("TbFishCardExchange", TbFishCardExchange);
            TbGeneralCardWeight = new TbGeneralCardWeight(loader("tbgeneralcardweight"));
            tables.Add("TbGeneralCardWeight", TbGeneralCardWeight);
            TbFishBuff = new TbFishBuff(loader("tbfishbuff"));
            tables.Add("TbFishBuff", TbFishBuff);
            TbWeelyBuffInit = new TbWeelyBuffInit(loader("tbweelybuffinit"));
            tables.Add("TbWeelyBuffInit", TbWeelyBuffInit);
            TbDailyBuffTrigger = new TbDailyBuffTrigger(loader("tbdailybufftrigger"));
            tables.Add("TbDailyBuffTrigger", TbDailyBuffTrigger);
            TbBox = new TbBox(loader("tbbox"));
            tables.Add("TbBox", TbBox);
            TbBoxLevel = new TbBoxLevel(loader("tbboxlevel"));
            tables.Add("TbBoxLevel", TbBoxLevel);
            TbBoxInit = new TbBoxInit(loader("tbboxinit"));
            tables.Add("TbBoxInit", TbBoxInit);
            TbStoreConfig = new TbStoreConfig(loader("tbstoreconfig"));
            tables.Add("TbStoreConfig", TbStoreConfig);
            TbItemStore = new TbItemStore(loader("tbitemstore"));
            tables.Add("TbItemStore", TbItemStore);
            TbResourceStore = new TbResourceStore(loader("tbresourcestore"));
            tables.Add("TbResourceStore", TbResourceStore);
            TbPvpStore = new TbPvpStore(loader("tbpvpstore"));
            tables.Add("TbPvpStore", TbPvpStore);
            TbChallengeMatchMain = new TbChallengeMatchMain(loader("tbchallengematchmain"));
            tables.Add("TbChallengeMatchMain", TbChallengeMatchMain);
            TbChallengeMatchConfig = new TbChallengeMatchConfig(loader("tbchallengematchconfig"));
            tables.Add("TbChallengeMatchConfig", TbChallengeMatchConfig);
            TbBattlePassMain = new TbBattlePassMain(loader("tbbattlepassmain"));
            tables.Add("TbBattlePassMain", TbBattlePassMain);
            TbBattlePassLevel = new TbBattlePassLevel(loader("tbbattlepasslevel"));
            tables.Add("TbBattlePassLevel", TbBattlePassLevel);
            TbBattlePassTask = new TbBattlePassTask(loader("tbbattlepasstask"));
            tables.Add("TbBattlePassTask", TbBattlePassTask);
            TbNotification = new TbNotification(loader("tbnotification"));
            tables.Add("TbNotification", TbNotification);
            TbCDKey = new TbCDKey(loader("tbcdkey"));
            tables.Add("TbCDKey", TbCDKey);
            TbDiggingItemList = new TbDiggingItemList(loader("tbdiggingitemlist"));
            tables.Add("TbDiggingItemList", TbDiggingItemList);
            TbDiggingStageReward = new TbDiggingStageReward(loader("tbdiggingstagereward"));
            tables.Add("TbDiggingStageReward", TbDiggingStageReward);
            TbDiggingActivityInit = new TbDiggingActivityInit(loader("tbdiggingactivityinit"));
            tables.Add("TbDiggingActivityInit", TbDiggingActivityInit);
            TbDiggingDisplayInit = new TbDiggingDisplayInit(loader("tbdiggingdisplayinit"));
            tables.Add("TbDiggingDisplayInit", TbDiggingDisplayInit);
            TbDiggingCheckerBoardList = new TbDiggingCheckerBoardList(loader("tbdiggingcheckerboardlist"));
            tables.Add("TbDiggingCheckerBoardList", TbDiggingCheckerBoardList);
            // The loader key tbeventsolomain and the dictionary name TbEventSolomain keep the
            // property's own lowercase m. A table that resolves against this one must use that
            // exact dictionary spelling, because lookups with the default string comparer are
            // case-sensitive.
            TbEventSolomain = new TbEventSolomain(loader("tbeventsolomain"));
            tables.Add("TbEventSolomain", TbEventSolomain);
            TbEventSoloRobot = new TbEventSoloRobot(loader("tbeventsolorobot"));
            tables.Add("TbEventSoloRobot", TbEventSoloRobot);
            TbEventSoloConfig = new TbEventSoloConfig(loader("tbeventsoloconfig"));
            tables.Add("TbEventSoloConfig", TbEventSoloConfig);
            TbEventSoloMode = new TbEventSoloMode(loader("tbeventsolomode"));
            tables.Add("TbEventSoloMode", TbEventSoloMode);
            TbEventSoloFishSequence = new TbEventSoloFishSequence(loader("tbeventsolofishsequence"));
            tables.Add("TbEventSoloFishSequence", TbEventSoloFishSequence);
            TbEventSoloMatchSequence = new TbEventSoloMatchSequence(loader("tbeventsolomatchsequence"));
            tables.Add("TbEventSoloMatchSequence", TbEventSoloMatchSequence);
            TbEventPartnerMain = new TbEventPartnerMain(loader("tbeventpartnermain"));
            tables.Add("TbEventPartnerMain", TbEventPartnerMain);
            TbEventPartnerComponent = new TbEventPartnerComponent(loader("tbeventpartnercomponent"));
            tables.Add("TbEventPartnerComponent", TbEventPartnerComponent);
            TbEventPartnerConfig = new TbEventPartnerConfig(loader("tbeventpartnerconfig"));
            tables.Add("TbEventPartnerConfig", TbEventPartnerConfig);
            TbEventPartnerRobot = new TbEventPartnerRobot(loader("tbeventpartnerrobot"));
            tables.Add("TbEventPartnerRobot", TbEventPartnerRobot);
            TbEventWashing = new TbEventWashing(loader("tbeventwashing"));
            tables.Add("TbEventWashing", TbEventWashing);
            TbEventWashingStage = new TbEventWashingStage(loader("tbeventwashingstage"));
            tables.Add("TbEventWashingStage", TbEventWashingStage);
            TbEventWashingStep = new TbEventWashingStep(loader("tbeventwashingstep"));
            tables.Add("TbEventWashingStep", TbEventWashingStep);
            TbJoinUs = new TbJoinUs(loader("tbjoinus"));
            tables.Add("TbJoinUs", TbJoinUs);
            TbPriceLevel = new TbPriceLevel(loader("tbpricelevel"));
            tables.Add("TbPriceLevel", TbPriceLevel);
            TbCountryPoints = new TbCountryPoints(loader("tbcountrypoints"));
            tables.Add("TbCountryPoints", TbCountryPoints);
            TbVipLevel = new TbVipLevel(loader("tbviplevel"));
            tables.Add("TbVipLevel", TbVipLevel);
            TbTask = new TbTask(loader("tbtask"));
            tables.Add("TbTask", TbTask);
            TbDailyTask = new TbDailyTask(loader("tbdailytask"));
            tables.Add("TbDailyTask", TbDailyTask);
            TbWeeklyTask = new TbWeeklyTask(loader("tbweeklytask"));
            tables.Add("TbWeeklyTask", TbWeeklyTask);
            TbVipDetails = new TbVipDetails(loader("tbvipdetails"));
            tables.Add("TbVipDetails", TbVipDetails);
            TbEventCoupon = new TbEventCoupon(loader("tbeventcoupon"));
            tables.Add("TbEventCoupon", TbEventCoupon);
            TbEventShootingRangeMain = new TbEventShootingRangeMain(loader("tbeventshootingrangemain"));
            tables.Add("TbEventShootingRangeMain", TbEventShootingRangeMain);
            TbEventShootingRangeStage = new TbEventShootingRangeStage(loader("tbeventshootingrangestage"));
            tables.Add("TbEventShootingRangeStage", TbEventShootingRangeStage);
            TbAquariumInit = new TbAquariumInit(loader("tbaquariuminit"));
            tables.Add("TbAquariumInit", TbAquariumInit);
            TbFishHuntInit = new TbFishHuntInit(loader("tbfishhuntinit"));
            tables.Add("TbFishHuntInit", TbFishHuntInit);
            TbAquariumConfig = new TbAquariumConfig(loader("tbaquariumconfig"));
            tables.Add("TbAquariumConfig", TbAquariumConfig);
            TbAquariumEgg = new TbAquariumEgg(loader("tbaquariumegg"));
            tables.Add("TbAquariumEgg", TbAquariumEgg);
            TbAquariumFish = new TbAquariumFish(loader("tbaquariumfish"));
            tables.Add("TbAquariumFish", TbAquariumFish);
            TbFishHurt = new TbFishHurt(loader("tbfishhurt"));
            tables.Add("TbFishHurt", TbFishHurt);
            TbInvite = new TbInvite(loader("tbinvite"));
            tables.Add("TbInvite", TbInvite);
            TbEventPotionMain = new TbEventPotionMain(loader("tbeventpotionmain"));
            tables.Add("TbEventPotionMain", TbEventPotionMain);
            TbEventPotionStage = new TbEventPotionStage(loader("tbeventpotionstage"));
            tables.Add("TbEventPotionStage", TbEventPotionStage);
            TbEventPotionBlock = new TbEventPotionBlock(loader("tbeventpotionblock"));
            tables.Add("TbEventPotionBlock", TbEventPotionBlock);
            TbEventPotionBottle = new TbEventPotionBottle(loader("tbeventpotionbottle"));
            tables.Add("TbEventPotionBottle", TbEventPotionBottle);
            TbEventDrillMain = new TbEventDrillMain(loader("tbeventdrillmain"));
            tables.Add("TbEventDrillMain", TbEventDrillMain);
            TbEventDrillTunnel = new TbEventDrillTunnel(loader("tbeventdrilltunnel"));
            tables.Add("TbEventDrillTunnel", TbEventDrillTunnel);
            TbEventDrillReward = new TbEventDrillReward(loader("tbeventdrillreward"));
            tables.Add("TbEventDrillReward", TbEventDrillReward);
            TbEventPinballMain = new TbEventPinballMain(loader("tbeventpinballmain"));
            tables.Add("TbEventPinballMain", TbEventPinballMain);
            TbEventPinballReward = new TbEventPinballReward(loader("tbeventpinballreward"));
            tables.Add("TbEventPinballReward", TbEventPinballReward);
            TbEventPinballPoint = new TbEventPinballPoint(loader("tbeventpinballpoint"));
            tables.Add("TbEventPinballPoint", TbEventPinballPoint);
            TbAirDrop = new TbAirDrop(loader("tbairdrop"));
            tables.Add("TbAirDrop", TbAirDrop);
            TbAirDropFbx = new TbAirDropFbx(loader("tbairdropfbx"));
            tables.Add("TbAirDropFbx", TbAirDropFbx);
            TbAirDropGameplay = new TbAirDropGameplay(loader("tbairdropgameplay"));
            tables.Add("TbAirDropGameplay", TbAirDropGameplay);
            TbEventCanMain = new TbEventCanMain(loader("tbeventcanmain"));
            tables.Add("TbEventCanMain", TbEventCanMain);
            TbEventCanReward = new TbEventCanReward(loader("tbeventcanreward"));
            tables.Add("TbEventCanReward", TbEventCanReward);
            TbEventCanGemReward = new TbEventCanGemReward(loader("tbeventcangemreward"));
            tables.Add("TbEventCanGemReward", TbEventCanGemReward);
            TbEventCanRange = new TbEventCanRange(loader("tbeventcanrange"));
            tables.Add("TbEventCanRange", TbEventCanRange);
            TbEventScratchMain = new TbEventScratchMain(loader("tbeventscratchmain"));
            tables.Add("TbEventScratchMain", TbEventScratchMain);
            TbEventScratchCard = new TbEventScratchCard(loader("tbeventscratchcard"));
            tables.Add("TbEventScratchCard", TbEventScratchCard);
            TbEventScratchReward = new TbEventScratchReward(loader("tbeventscratchreward"));
            tables.Add("TbEventScratchReward", TbEventScratchReward);
            // This is the last construction pair. From here on the dictionary holds all 188
            // tables, which is the state every Resolve call below depends on.
            TbEventScratchConfig = new TbEventScratchConfig(loader("tbeventscratchconfig"));
            tables.Add("TbEventScratchConfig", TbEventScratchConfig);
            // Second pass: each table receives the same complete dictionary, so links to tables
            // that were constructed later are already available. The calls run in this fixed
            // order, and an exception from one Resolve leaves the tables after it unresolved.
            TbGlobalConfig.Resolve(tables);
            TbFixedFishList.Resolve(tables);
            TbText.Resolve(tables);
            TbAccount.Resolve(tables);
            TbUserAvatar.Resolve(tables);
            TbBenefits.Resolve(tables);
            TbStatistics.Resolve(tables);
            TbVibrationDef.Resolve(tables);
            TbMapData.Resolve(tables);
            TbMapDownloadRes.Resolve(tables);
            TbFishData.Resolve(tables);
            TbFishHPEvent.Resolve(tables);
            TbFishMasteryReward.Resolve(tables);
            TbFishCard.Resolve(tables);
            TbFishEatFish.Resolve(tables);
            TbFishMutant.Resolve(tables);
            TbFishJump.Resolve(tables);
            TbFishDash.Resolve(tables);
            TbFishStruggle.Resolve(tables);
            TbFishSpSkill.Resolve(tables);
            TbFishStatsConfig.Resolve(tables);
            // Resolve runs table by table in the same order as construction. A table missing from
            // this list would keep whatever state its own constructor left, because this class
            // calls Resolve nowhere else.
            TbRodData.Resolve(tables);
            TbRodSkinData.Resolve(tables);
            TbRodWaitingSequence.Resolve(tables);
            TbRodWaitingZone.Resolve(tables);
            TbRodShakeParam.Resolve(tables);
            TbRodLevelup.Resolve(tables);
            TbRodEnhancement.Resolve(tables);
            TbRodLevelupStats.Resolve(tables);
            TbRodEnhancePerk.Resolve(tables);
            TbRodBasicStats.Resolve(tables);
            TbRodOperatingStats.Resolve(tables);
            TbRodFragmentExchange.Resolve(tables);
            TbRodEarnPoints.Resolve(tables);
            TbGloveData.Resolve(tables);
            TbRodAccessoriesData.Resolve(tables);
            TbEnergyDef.Resolve(tables);
            TbPicture.Resolve(tables);
            TbAlbum.Resolve(tables);
            TbTheme.Resolve(tables);
            TbAlbumExchange.Resolve(tables);
            TbItem.Resolve(tables);
            TbItemDropPackage.Resolve(tables);
            TbItemShow.Resolve(tables);
            TbDrop.Resolve(tables);
            TbConstruction.Resolve(tables);
            TbConstructionArea.Resolve(tables);
            TbConstructionStep.Resolve(tables);
            TbConstructionInfiniteConfig.Resolve(tables);
            TbConstructionInfiniteInit.Resolve(tables);
            TbConstructionBasicUnits.Resolve(tables);
            TbConstructionUnits.Resolve(tables);
            TbConstructionHeightEvent.Resolve(tables);
            TbConstructionSpEvent.Resolve(tables);
            TbConstructionInfiniteReward.Resolve(tables);
            TbIAPItemList.Resolve(tables);
            TbShopToken.Resolve(tables);
            TbShopPackManager.Resolve(tables);
            TbTriggerPackManager.Resolve(tables);
            TbEventPackManager.Resolve(tables);
            TbPack.Resolve(tables);
            TbSpecialPack.Resolve(tables);
            TbFaceUI.Resolve(tables);
            TbFishingEvent.Resolve(tables);
            TbFishingEventCycleItem.Resolve(tables);
            TbFishingEventCycleItem2.Resolve(tables);
            TbPvpEventCycleItem.Resolve(tables);
            TbCollectingTargetInit.Resolve(tables);
            TbCollectingTargetReward.Resolve(tables);
            TbCollectingPropScale.Resolve(tables);
            TbRankInit.Resolve(tables);
            TbRankTargets.Resolve(tables);
            TbRankFormula.Resolve(tables);
            TbRankReward.Resolve(tables);
            TbRankRobot.Resolve(tables);
            TbDailySign.Resolve(tables);
            TbSystemMail.Resolve(tables);
            TbAutoDeliveryMail.Resolve(tables);
            TbWheelInit.Resolve(tables);
            TbWheelInitSeq.Resolve(tables);
            TbWheelLevel.Resolve(tables);
            TbWheelDrop.Resolve(tables);
            TbWheelMagnification.Resolve(tables);
            TbWheelPack.Resolve(tables);
            TbWheelAd.Resolve(tables);
            TbHeistInit.Resolve(tables);
            TbHeistGamePlay.Resolve(tables);
            TbHeistSequence.Resolve(tables);
            TbHeistItem.Resolve(tables);
            TbCasino.Resolve(tables);
            TbPokerNumberGamePlay.Resolve(tables);
            TbPokerNumberProb.Resolve(tables);
            TbPokerMagnification.Resolve(tables);
            TbPokerPack.Resolve(tables);
            TbPokerPointReward.Resolve(tables);
            TbPokerSpecialCard.Resolve(tables);
            TbPokerPointConfig.Resolve(tables);
            TbBombInit.Resolve(tables);
            TbBombGamePlay.Resolve(tables);
            TbRobot.Resolve(tables);
            TbMonthlySign.Resolve(tables);
            TbSignInit.Resolve(tables);
            TbSignReward.Resolve(tables);
            TbClubAvatar.Resolve(tables);
            TbClubFrame.Resolve(tables);
            TbClubEmoji.Resolve(tables);
            TbABTestInit.Resolve(tables);
            TbABTestMapData.Resolve(tables);
            TbABTestEvent.Resolve(tables);
            TbABTestRodPack.Resolve(tables);
            TbAdConfig.Resolve(tables);
            TbFishCardDrop.Resolve(tables);
            TbFishCardExchange.Resolve(tables);
            // Each Resolve call gets the full dictionary and no loader, so at this stage a table
            // can reach other tables only through their PascalCase names, not through the JSON
            // assets.
            TbGeneralCardWeight.Resolve(tables);
            TbFishBuff.Resolve(tables);
            TbWeelyBuffInit.Resolve(tables);
            TbDailyBuffTrigger.Resolve(tables);
            TbBox.Resolve(tables);
            TbBoxLevel.Resolve(tables);
            TbBoxInit.Resolve(tables);
            TbStoreConfig.Resolve(tables);
            TbItemStore.Resolve(tables);
            TbResourceStore.Resolve(tables);
            TbPvpStore.Resolve(tables);
            TbChallengeMatchMain.Resolve(tables);
            TbChallengeMatchConfig.Resolve(tables);
            TbBattlePassMain.Resolve(tables);
            TbBattlePassLevel.Resolve(tables);
            TbBattlePassTask.Resolve(tables);
            TbNotification.Resolve(tables);
            TbCDKey.Resolve(tables);
            TbDiggingItemList.Resolve(tables);
            TbDiggingStageReward.Resolve(tables);
            TbDiggingActivityInit.Resolve(tables);
            TbDiggingDisplayInit.Resolve(tables);
            TbDiggingCheckerBoardList.Resolve(tables);
            TbEventSolomain.Resolve(tables);
            TbEventSoloRobot.Resolve(tables);
            TbEventSoloConfig.Resolve(tables);
            TbEventSoloMode.Resolve(tables);
            TbEventSoloFishSequence.Resolve(tables);
            TbEventSoloMatchSequence.Resolve(tables);
            TbEventPartnerMain.Resolve(tables);
            TbEventPartnerComponent.Resolve(tables);
            TbEventPartnerConfig.Resolve(tables);
            TbEventPartnerRobot.Resolve(tables);
            TbEventWashing.Resolve(tables);
            TbEventWashingStage.Resolve(tables);
            TbEventWashingStep.Resolve(tables);
            TbJoinUs.Resolve(tables);
            TbPriceLevel.Resolve(tables);
            TbCountryPoints.Resolve(tables);
            TbVipLevel.Resolve(tables);
            TbTask.Resolve(tables);
            TbDailyTask.Resolve(tables);
            TbWeeklyTask.Resolve(tables);
            TbVipDetails.Resolve(tables);
            TbEventCoupon.Resolve(tables);
            TbEventShootingRangeMain.Resolve(tables);
            TbEventShootingRangeStage.Resolve(tables);
            TbAquariumInit.Resolve(tables);
            TbFishHuntInit.Resolve(tables);
            TbAquariumConfig.Resolve(tables);
            TbAquariumEgg.Resolve(tables);
            TbAquariumFish.Resolve(tables);
            TbFishHurt.Resolve(tables);
            TbInvite.Resolve(tables);
            TbEventPotionMain.Resolve(tables);
            TbEventPotionStage.Resolve(tables);
            TbEventPotionBlock.Resolve(tables);
            TbEventPotionBottle.Resolve(tables);
            TbEventDrillMain.Resolve(tables);
            TbEventDrillTunnel.Resolve(tables);
            TbEventDrillReward.Resolve(tables);
            TbEventPinballMain.Resolve(tables);
            TbEventPinballReward.Resolve(tables);
            TbEventPinballPoint.Resolve(tables);
            TbAirDrop.Resolve(tables);
            TbAirDropFbx.Resolve(tables);
            TbAirDropGameplay.Resolve(tables);
            TbEventCanMain.Resolve(tables);
            TbEventCanReward.Resolve(tables);
            TbEventCanGemReward.Resolve(tables);
            TbEventCanRange.Resolve(tables);
            TbEventScratchMain.Resolve(tables);
            TbEventScratchCard.Resolve(tables);
            TbEventScratchReward.Resolve(tables);
            // Final Resolve call. When it returns, the constructor ends and the local dictionary
            // variable goes out of scope; from then on, this class gives access to the tables only
            // through its properties.
            TbEventScratchConfig.Resolve(tables);
        }

        /// <summary>
        /// Passes one translator delegate to every table, in construction order. What each table
        /// does with it is left to that table's own TranslateText. Call this only on a constructed
        /// instance. If the translator throws inside one table, the tables listed after it are not
        /// visited.
        /// </summary>
        public void TranslateText(Func<string, string, string> translator)
        {
            // The delegate takes two strings and returns a string. The same instance goes to every
            // table, so any state it keeps is shared across all 188 calls.
            TbGlobalConfig.TranslateText(translator);
            TbFixedFishList.TranslateText(translator);
            TbText.TranslateText(translator);
            TbAccount.TranslateText(translator);
            TbUserAvatar.TranslateText(translator);
            TbBenefits.TranslateText(translator);
            TbStatistics.TranslateText(translator);
            TbVibrationDef.TranslateText(translator);
            TbMapData.TranslateText(translator);
            TbMapDownloadRes.TranslateText(translator);
            TbFishData.TranslateText(translator);
            TbFishHPEvent.TranslateText(translator);
            TbFishMasteryReward.TranslateText(translator);
            TbFishCard.TranslateText(translator);
            TbFishEatFish.TranslateText(translator);
            TbFishMutant.TranslateText(translator);
            TbFishJump.TranslateText(translator);
            TbFishDash.TranslateText(translator);
            TbFishStruggle.TranslateText(translator);
            TbFishSpSkill.TranslateText(translator);
            TbFishStatsConfig.TranslateText(translator);
            TbRodData.TranslateText(translator);
            TbRodSkinData.TranslateText(translator);
            TbRodWaitingSequence.TranslateText(translator);
            TbRodWaitingZone.TranslateText(translator);
            TbRodShakeParam.TranslateText(translator);
            TbRodLevelup.TranslateText(translator);
            TbRodEnhancement.TranslateText(translator);
            TbRodLevelupStats.TranslateText(translator);
            TbRodEnhancePerk.TranslateText(translator);
            TbRodBasicStats.TranslateText(translator);
            TbRodOperatingStats.TranslateText(translator);
            TbRodFragmentExchange.TranslateText(translator);
            TbRodEarnPoints.TranslateText(translator);
            TbGloveData.TranslateText(translator);
            TbRodAccessoriesData.TranslateText(translator);
            TbEnergyDef.TranslateText(translator);
            TbPicture.TranslateText(translator);
            TbAlbum.TranslateText(translator);
            TbTheme.TranslateText(translator);
            TbAlbumExchange.TranslateText(translator);
            // As with Resolve, these calls follow property order. A new table needs its own line
            // here, or this method will never call its TranslateText.
            TbItem.TranslateText(translator);
            TbItemDropPackage.TranslateText(translator);
            TbItemShow.TranslateText(translator);
            TbDrop.TranslateText(translator);
            TbConstruction.TranslateText(translator);
            TbConstructionArea.TranslateText(translator);
            TbConstructionStep.TranslateText(translator);
            TbConstructionInfiniteConfig.TranslateText(translator);
            TbConstructionInfiniteInit.TranslateText(translator);
            TbConstructionBasicUnits.TranslateText(translator);
            TbConstructionUnits.TranslateText(translator);
            TbConstructionHeightEvent.TranslateText(translator);
            TbConstructionSpEvent.TranslateText(translator);
            TbConstructionInfiniteReward.TranslateText(translator);
            TbIAPItemList.TranslateText(translator);
            TbShopToken.TranslateText(translator);
            TbShopPackManager.TranslateText(translator);
            TbTriggerPackManager.TranslateText(translator);
            TbEventPackManager.TranslateText(translator);
            TbPack.TranslateText(translator);
            TbSpecialPack.TranslateText(translator);
            TbFaceUI.TranslateText(translator);
            TbFishingEvent.TranslateText(translator);
            TbFishingEventCycleItem.TranslateText(translator);
            TbFishingEventCycleItem2.TranslateText(translator);
            TbPvpEventCycleItem.TranslateText(translator);
            TbCollectingTargetInit.TranslateText(translator);
            TbCollectingTargetReward.TranslateText(translator);
            TbCollectingPropScale.TranslateText(translator);
            TbRankInit.TranslateText(translator);
            TbRankTargets.TranslateText(translator);
            TbRankFormula.TranslateText(translator);
            TbRankReward.TranslateText(translator);
            TbRankRobot.TranslateText(translator);
            TbDailySign.TranslateText(translator);
            TbSystemMail.TranslateText(translator);
            TbAutoDeliveryMail.TranslateText(translator);
            TbWheelInit.TranslateText(translator);
            TbWheelInitSeq.TranslateText(translator);
            TbWheelLevel.TranslateText(translator);
            TbWheelDrop.TranslateText(translator);
            TbWheelMagnification.TranslateText(translator);
            TbWheelPack.TranslateText(translator);
            TbWheelAd.TranslateText(translator);
            TbHeistInit.TranslateText(translator);
            TbHeistGamePlay.TranslateText(translator);
            TbHeistSequence.TranslateText(translator);
            TbHeistItem.TranslateText(translator);
            TbCasino.TranslateText(translator);
            TbPokerNumberGamePlay.TranslateText(translator);
            TbPokerNumberProb.TranslateText(translator);
            TbPokerMagnification.TranslateText(translator);
            TbPokerPack.TranslateText(translator);
            TbPokerPointReward.TranslateText(translator);
            TbPokerSpecialCard.TranslateText(translator);
            TbPokerPointConfig.TranslateText(translator);
            TbBombInit.TranslateText(translator);
            TbBombGamePlay.TranslateText(translator);
            TbRobot.TranslateText(translator);
            TbMonthlySign.TranslateText(translator);
            TbSignInit.TranslateText(translator);
            TbSignReward.TranslateText(translator);
            TbClubAvatar.TranslateText(translator);
            TbClubFrame.TranslateText(translator);
            TbClubEmoji.TranslateText(translator);
            TbABTestInit.TranslateText(translator);
            TbABTestMapData.TranslateText(translator);
            TbABTestEvent.TranslateText(translator);
            TbABTestRodPack.TranslateText(translator);
            TbAdConfig.TranslateText(translator);
            TbFishCardDrop.TranslateText(translator);
            TbFishCardExchange.TranslateText(translator);
            TbGeneralCardWeight.TranslateText(translator);
            TbFishBuff.TranslateText(translator);
            TbWeelyBuffInit.TranslateText(translator);
            TbDailyBuffTrigger.TranslateText(translator);
            TbBox.TranslateText(translator);
            TbBoxLevel.TranslateText(translator);
            TbBoxInit.TranslateText(translator);
            TbStoreConfig.TranslateText(translator);
            TbItemStore.TranslateText(translator);
            TbResourceStore.TranslateText(translator);
            TbPvpStore.TranslateText(translator);
            TbChallengeMatchMain.TranslateText(translator);
            TbChallengeMatchConfig.TranslateText(translator);
            TbBattlePassMain.TranslateText(translator);
            TbBattlePassLevel.TranslateText(translator);
            TbBattlePassTask.TranslateText(translator);
            TbNotification.TranslateText(translator);
            TbCDKey.TranslateText(translator);
            TbDiggingItemList.TranslateText(translator);
            TbDiggingStageReward.TranslateText(translator);
            TbDiggingActivityInit.TranslateText(translator);
            TbDiggingDisplayInit.TranslateText(translator);
            TbDiggingCheckerBoardList.TranslateText(translator);
            TbEventSolomain.TranslateText(translator);
            TbEventSoloRobot.TranslateText(translator);
            TbEventSoloConfig.TranslateText(translator);
            TbEventSoloMode.TranslateText(translator);
            TbEventSoloFishSequence.TranslateText(translator);
            TbEventSoloMatchSequence.TranslateText(translator);
            TbEventPartnerMain.TranslateText(translator);
            TbEventPartnerComponent.TranslateText(translator);
            TbEventPartnerConfig.TranslateText(translator);
            TbEventPartnerRobot.TranslateText(translator);
            TbEventWashing.TranslateText(translator);
            TbEventWashingStage.TranslateText(translator);
            TbEventWashingStep.TranslateText(translator);
            TbJoinUs.TranslateText(translator);
            TbPriceLevel.TranslateText(translator);
            // Calling this method again runs the translator over every table a second time.
            // Nothing here records whether translation has already been applied.
            TbCountryPoints.TranslateText(translator);
            TbVipLevel.TranslateText(translator);
            TbTask.TranslateText(translator);
            TbDailyTask.TranslateText(translator);
            TbWeeklyTask.TranslateText(translator);
            TbVipDetails.TranslateText(translator);
            TbEventCoupon.TranslateText(translator);
            TbEventShootingRangeMain.TranslateText(translator);
            TbEventShootingRangeStage.TranslateText(translator);
            TbAquariumInit.TranslateText(translator);
            TbFishHuntInit.TranslateText(translator);
            TbAquariumConfig.TranslateText(translator);
            TbAquariumEgg.TranslateText(translator);
            TbAquariumFish.TranslateText(translator);
            TbFishHurt.TranslateText(translator);
            TbInvite.TranslateText(translator);
            TbEventPotionMain.TranslateText(translator);
            TbEventPotionStage.TranslateText(translator);
            TbEventPotionBlock.TranslateText(translator);
            TbEventPotionBottle.TranslateText(translator);
            TbEventDrillMain.TranslateText(translator);
            TbEventDrillTunnel.TranslateText(translator);
            TbEventDrillReward.TranslateText(translator);
            TbEventPinballMain.TranslateText(translator);
            TbEventPinballReward.TranslateText(translator);
            TbEventPinballPoint.TranslateText(translator);
            TbAirDrop.TranslateText(translator);
            TbAirDropFbx.TranslateText(translator);
            TbAirDropGameplay.TranslateText(translator);
            TbEventCanMain.TranslateText(translator);
            TbEventCanReward.TranslateText(translator);
            TbEventCanGemReward.TranslateText(translator);
            TbEventCanRange.TranslateText(translator);
            TbEventScratchMain.TranslateText(translator);
            TbEventScratchCard.TranslateText(translator);
            TbEventScratchReward.TranslateText(translator);
            // Last table; the method returns only after all 188 tables have been handed the
            // translator.
            TbEventScratchConfig.TranslateText(translator);
        }
    }
}
