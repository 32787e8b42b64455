/*
 * Tracks tutorial progress for guide groups loaded from the addressable GuidanceDefineSetting
 * asset, keeping one GuideSaveData per group name and saving the whole dictionary as JSON through
 * PlayFabMgr. Init must finish before anything can trigger; until then the trigger methods return
 * false. Panels call InspectTriggerGuide or IsGuide when they open, and the first unfinished group
 * whose trigger condition passes has its first step shown. TriggerGuideNext, the finger and
 * panel-open subscriptions, and AddIndex then move through the steps and publish AddIndexEvent.
 * curGroupDefine, curDefine and curSaveData describe the active guide, and guideSubIndex is raised
 * right after a step is shown, so it points at the next step.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.core;
using cfg;
using game;
using Cysharp.Threading.Tasks;
using LitJson;
using UniRx;
using UnityEngine;
using UnityEngine.AddressableAssets;

namespace GameCore
{
    /// <summary>
    /// ShowPanel subscribes to this event while the current step has a finger type, and each one
    /// received completes that step through AddIndex.
    /// </summary>
    public class GuideNextEvent
    {
    }
    
    /// <summary>
    /// Published by AddIndex after every advance; CompleteGuide is set only when the whole group
    /// ended.
    /// </summary>
    public class AddIndexEvent
    {
        public bool isAutoNext;
        public bool CompleteGuide;
        /// <summary>
        /// The group's save index after the advance, which is the index of the next step to show.
        /// </summary>
        public int guideSubIndex;
    }

    /// <summary>
    /// Carries the name of an opened panel; Init subscribes TriggerGuideNext to it.
    /// </summary>
    public struct OnEventTriggerGuide
    {
        public string panelName;

        public OnEventTriggerGuide(string panelName)
        {
            this.panelName = panelName;
        }
    }
    
    /// <summary>
    /// Per-group progress record; the whole dictionary of these is what Save serializes.
    /// </summary>
    public class GuideSaveData
    {
        /// <summary>
        /// Index of the next step to show, so after step 0 is shown it reads 1, and a value equal
        /// to the step count means every step ran.
        /// </summary>
        public int guideSubIndex;
        public bool isFinish;

        public string groupName;
    }

    /// <summary>
    /// Dispose releases the three event subscriptions this class opens.
    /// </summary>
    public class GuideDataCenter: IDisposable
    {
        /// <summary>
        /// Used only to read the map list for the FirstClickMap_AtMap2 trigger.
        /// </summary>
        private Tables _tables;
        public GuideDataCenter(Tables tables)
        {
            _tables = tables;
        }

        /// <summary>
        /// Marks every configured group finished, creating missing records, publishes CompleteGuide
        /// with 0, drops the finger subscription and the active guide, then saves. It needs Init to
        /// have set guidanceGroupDefines, since a foreach over null throws.
        /// </summary>
        public void GMClearGuide()
        {
            foreach (var VARIABLE in guidanceGroupDefines)
            {
                GuideSaveData guideSaveData;
                if (!GuideSaveDataDic.TryGetValue(VARIABLE.groupName.ToString(), out guideSaveData))
                {
                    guideSaveData = new GuideSaveData();
                    guideSaveData.groupName = VARIABLE.groupName.ToString();
                    GuideSaveDataDic.Add(VARIABLE.groupName.ToString(), guideSaveData);
                }
                guideSaveData.isFinish = true;
            }
            GContext.Publish(new ConditionTypeEvent(ConditionType.CompleteGuide, 0));
            disposable3?.Dispose();
            disposable3 = null;
            curDefine = null;
            curGroupDefine = null;
            Save();
        }
        
        /// <summary>
        /// Panel name passed to the last ShowPanel; AddIndex reuses it when it auto-advances to a
        /// step on the same panel.
        /// </summary>
        public string CurPanelName;

        /// <summary>
        /// Keys are group names as strings, matching GroupName.ToString() for configured groups.
        /// </summary>
        public Dictionary<string, GuideSaveData> GuideSaveDataDic=new Dictionary<string, GuideSaveData>();
        /// <summary>
        /// Record of the active group; it is the same object stored in GuideSaveDataDic for that
        /// group.
        /// </summary>
        public GuideSaveData curSaveData;
        
        /// <summary>
        /// Kept in config order; InspectTriggerGuide scans in this order and starts only the first
        /// eligible group.
        /// </summary>
        public GuidanceGroupDefine[] guidanceGroupDefines;

        /// <summary>
        /// A null value means no guide is active, which IsGuide uses to decide whether to probe for
        /// a new one.
        /// </summary>
        public GuidanceDefine curDefine;

        /// <summary>
        /// Set by ShowGuidancePopupPanel, including when it is null or empty.
        /// </summary>
        public string popupPanelNode;
        public GuidanceGroupDefine curGroupDefine;

        /// <summary>
        /// Stays null until Init's load completes, and the trigger methods return false while it is
        /// null.
        /// </summary>
        public GuidanceDefineSetting guidanceDefineSetting;
        /// <summary>
        /// Being async void, callers cannot await it, so triggers that arrive before the asset
        /// loads are ignored. It also repairs loaded progress before subscribing to
        /// OnEventTriggerGuide.
        /// </summary>
        public async void Init()
        {
            // A hard cast: a loaded asset of some other type throws here instead of reaching the
            // null check.
            guidanceDefineSetting =
                (GuidanceDefineSetting) await Addressables.LoadAssetAsync<object>("GuidanceConfigAdvanced");

            if (guidanceDefineSetting != null)
            {
                guidanceGroupDefines = guidanceDefineSetting.guidanceGroupDefines;

                // With no loaded records there is nothing to repair, so an empty dictionary is
                // used and nothing is saved.
                if (GuideSaveDataDic == null)
                {
                    GuideSaveDataDic = new Dictionary<string, GuideSaveData>();
                }
                else
                {

                    // Only configured group names are copied into this, so records for groups no
                    // longer in the config are dropped.
                    Dictionary<string, GuideSaveData> dictionary = new Dictionary<string, GuideSaveData>();
                
                    foreach (var VARIABLE in guidanceGroupDefines)
                    {
                        GuideSaveData guideSaveData;
                        if (GuideSaveDataDic.TryGetValue(VARIABLE.groupName.ToString(), out guideSaveData))
                        {
                            //如果未完成
                            if (!guideSaveData.isFinish && guideSaveData.guideSubIndex > 0)
                            {
                                // Scans forward from the saved step, and each non-key step passed
                                // marks the group finished for now. The first key step decides the
                                // outcome: its JumpIndex becomes the resume point. Example: 5
                                // steps, saved index 2, step 2 non-key, step 3 key with JumpIndex
                                // 1; the scan sets finished, then resets it and resumes at step 1.
                                for (int i = guideSaveData.guideSubIndex; i < VARIABLE.guidanceDefines.Length; i++)
                                {
                                    GuidanceDefine guidanceDefine = VARIABLE.guidanceDefines[i];
                                    //如果遇到关键步骤，判断完成或者未完成
                                    if (guidanceDefine.isKey)
                                    {
                                        // JumpIndex can point backward, which lets a half-done
                                        // group restart from an earlier step.
                                        guideSaveData.guideSubIndex = guidanceDefine.JumpIndex;
                                        if (guideSaveData.guideSubIndex < VARIABLE.guidanceDefines.Length)
                                        {
                                            guideSaveData.isFinish = false;
                                            curSaveData = guideSaveData;
                                            // When several groups resume here, the last one in
                                            // config order stays active.
                                            curGroupDefine = VARIABLE;
                                            curDefine = curGroupDefine.guidanceDefines[guideSaveData.guideSubIndex];
                                            break;
                                        }
                                        else
                                        {
                                            // A JumpIndex at or past the step count ends the group
                                            // and publishes CompleteGuide with 1.
                                            guideSaveData.isFinish = true;
                                            GContext.Publish(new ConditionTypeEvent(ConditionType.CompleteGuide, 1));
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        guideSaveData.isFinish = true;
                                    }
                                }
                            }
                            // Finished records and records still at step 0 are copied unchanged.
                            dictionary[VARIABLE.groupName.ToString()] = guideSaveData;
                        }
                    }
                
                    GuideSaveDataDic = dictionary;
                    // The repaired dictionary replaces the loaded one and is written back at once.
                    Save();
                }

                // The null check keeps repeated Init calls from subscribing twice.
                if (disposable2 == null)
                {
                    disposable2 = GContext.OnEvent<OnEventTriggerGuide>().Subscribe(TriggerGuideNext);
                }
            }
        }

        /// <summary>
        /// Unknown group names count as not finished.
        /// </summary>
        public bool GetIsFinish(string groupName)
        {
            return GuideSaveDataDic.ContainsKey(groupName) && GuideSaveDataDic[groupName].isFinish;
        }
        /// <summary>
        /// Returns true when a guide step was shown for this panel. The active group is tried
        /// first. Otherwise groups are scanned: each case in the switch uses break to mean the
        /// condition passed and continue to move to the next group. Some cases mark a group
        /// finished without showing it when the player is already past the point it teaches.
        /// </summary>
        public bool InspectTriggerGuide(string panelName, string prePanelName = "", string curPanelName = "")
        {
            // Arriving from a panel whose name contains "FishingRodPanel" suppresses every guide;
            // with the default empty prePanelName this test is false.
            if (prePanelName.Contains("FishingRodPanel"))
            {
                return false;
            }

            if (guidanceDefineSetting == null)
            {
                return false;
            }

            GuideSaveData guideSaveData;
            // guideSaveData is reused later as the out variable of the Group_Finish case.
            if (curGroupDefine != null && GuideSaveDataDic.TryGetValue(curGroupDefine.groupName.ToString(), out guideSaveData))
            {
                if (curGroupDefine.guidanceDefines.Length > guideSaveData.guideSubIndex)
                {
                    // The next step of the active group is on this panel, so the group advances
                    // instead of starting another one.
                    if (panelName == curGroupDefine.guidanceDefines[guideSaveData.guideSubIndex].panelName)
                    {
                        TriggerGuideNext(new OnEventTriggerGuide(panelName));
                        return true;
                    }
                }
            }

            // Resolved once because several conditions below read it.
            var playerFishData = GContext.container.Resolve<PlayerFishData>();
            foreach (var VARIABLE in guidanceGroupDefines)
            {
                if (GetIsFinish(VARIABLE.groupName.ToString()))
                {
                    continue;
                }

                // Only a group whose first step belongs to this panel can start here.
                if (panelName != VARIABLE.guidanceDefines[0].panelName)
                {
                    continue;
                }

                switch (VARIABLE.TriggerConditionsType)
                {
                    // Passes once the shop is open.
                    case GuideTriggerConditions.OpenSystem_Shop:
                        if (GContext.container.Resolve<PlayerShopData>().IsShopOpen)
                        {
                            break;
                        }

                        continue;
                    // Passes once the album has a theme.
                    case GuideTriggerConditions.UnlockSystem_Album:
                        if (GContext.container.Resolve<AlbumData>().theme != null)
                        {
                            break;
                        }

                        continue;
                    // Passes at player level 2 or above.
                    case GuideTriggerConditions.Level_2:
                        if (GContext.container.Resolve<PlayerData>().lv < 2)
                        {
                            continue;
                        }
                        else
                        {
                            break;
                        }

                    // The parameter is another group's name, and that group's record must be saved
                    // as finished.
                    case GuideTriggerConditions.Group_Finish:
                        if (GuideSaveDataDic.TryGetValue(VARIABLE.TriggerConditionsParameter, out guideSaveData) &&
                            guideSaveData.isFinish)
                        {
                        }
                        else
                        {
                            continue;
                        }

                        break;
                    // The parameter is a target count. Example with 3: a distinct-fish count of 3
                    // starts the guide, 4 marks the group finished without showing it, and 2 or a
                    // non-numeric parameter skips it.
                    case GuideTriggerConditions.GetDiffFishCount:
                        int count2;
                        if (int.TryParse(VARIABLE.TriggerConditionsParameter, out count2) &&
                            playerFishData.GetDiffFishCount() >= count2)
                        {
                            if (playerFishData.GetDiffFishCount() > count2)
                            {
                                TriggerGuideFinish(VARIABLE);
                                continue;
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            continue;
                        }

                    case GuideTriggerConditions.GetFishCount:
                        int count;
                        // A non-numeric parameter fails TryParse and skips the group.
                        if (int.TryParse(VARIABLE.TriggerConditionsParameter, out count) &&
                            playerFishData.GetAnglingCount() >= count)
                        {
                            // Passes on the angling count and compares the same count to
                            // decide whether to finish silently.
                            if (playerFishData.GetAnglingCount() > count)
                            {
                                TriggerGuideFinish(VARIABLE);
                                continue;
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            continue;
                        }

                    case GuideTriggerConditions.FirstClickMap_AtMap2:
                        // Passes when the last map is the second row of TbMapData; the list needs
                        // at least two rows or the index throws.
                        if (GContext.container.Resolve<PlayerData>().lastMapId == _tables.TbMapData.DataList[1].ID)
                        {
                        }
                        else
                        {
                            continue;
                        }

                        break;
                    case GuideTriggerConditions.AccountLevel:
                        // Passes when player level is at least the numeric parameter.
                        if (int.TryParse(VARIABLE.TriggerConditionsParameter, out count) &&
                            GContext.container.Resolve<PlayerData>().lv >= count)
                        {
                        }
                        else
                        {
                            continue;
                        }

                        break;
                    case GuideTriggerConditions.FishMasteryLevel:
                        // Compares weightScore with the numeric parameter.
                        if (int.TryParse(VARIABLE.TriggerConditionsParameter, out count) &&
                            GContext.container.Resolve<PlayerData>().weightScore >= count)
                        {
                        }
                        else
                        {
                            continue;
                        }

                        break;
                    case GuideTriggerConditions.UnlockSystem:
                        // The parameter is a system id handed to GetSystemOpen.
                        if (int.TryParse(VARIABLE.TriggerConditionsParameter, out count) &&
                            GContext.container.Resolve<FishingEventData>().GetSystemOpen(count))
                        {
                        }
                        else
                        {
                            continue;
                        }

                        break;
                    case GuideTriggerConditions.UnlockEvent:
                        // Accepts "a-b", which passes when GetEvent(a, b) is positive, or "a-b-c",
                        // which passes when GetEventRedirectID(a, b, true) equals c. Example:
                        // "7-2" calls GetEvent(7, 2). Any other number of parts, or a non-numeric
                        // part, skips the group.
                        string[] strings = VARIABLE.TriggerConditionsParameter.Split('-');
                        if (strings.Length == 2)
                        {
                            int eventId;
                            int state;
                            if (int.TryParse(strings[0], out eventId) &&
                                int.TryParse(strings[1], out state) &&
                                GContext.container.Resolve<FishingEventData>().GetEvent(eventId, state) > 0)
                            {
                            }
                            else
                            {
                                continue;
                            }
                        }
                        else if (strings.Length == 3)
                        {
                            int eventId;
                            int state;
                            int redirectEventId;
                            if (int.TryParse(strings[0], out eventId) &&
                                int.TryParse(strings[1], out state) &&
                                int.TryParse(strings[2], out redirectEventId) &&
                                GContext.container.Resolve<FishingEventData>()
                                    .GetEventRedirectID(eventId, state, true)==redirectEventId)
                            {
                            }
                            else
                            {
                                continue;
                            }
                        }
                        else
                        {
                            continue;
                        }

                        break;
                    case GuideTriggerConditions.MaxMultiplierCount:
                        int ratio;
                        // Needs the multiplier open, a previous panel without "HomePanel" in its
                        // name, and a ratio at or above the parameter.
                        if (GContext.container.Resolve<PlayerData>().IsOpenMagnification &&
                            !(prePanelName.Contains("HomePanel")) &&
                            int.TryParse(VARIABLE.TriggerConditionsParameter, out ratio) &&
                            GContext.container.Resolve<PlayerData>().ContainsOrGreaterRatio(ratio))
                        {
                        }
                        else
                        {
                            continue;
                        }

                        break;
                    case GuideTriggerConditions.GetSecondRod:
                        // The three rod conditions share the rule that the previous panel must not
                        // contain "HomePanel" and rods must be open; here the player must also own
                        // more than one rod.
                        if (!(prePanelName.Contains("HomePanel")) &&
                            playerFishData.IsOpenRod &&
                            playerFishData.GetRodAllCount() > 1)
                        {
                        }
                        else
                        {
                            continue;
                        }
                        break;
                    
                    case GuideTriggerConditions.RodEnhanceAvailable:
                        // Passes when some rod can be enhanced.
                        if (!(prePanelName.Contains("HomePanel")) &&
                            playerFishData.IsOpenRod &&
                            playerFishData.GetRodCanUp())
                        {
                        }
                        else
                        {
                            continue;
                        }
                        break;
                    
                    case GuideTriggerConditions.RodUpgradeAvailable:
                        // Passes when some rod can gain a level.
                        if (!(prePanelName.Contains("HomePanel")) &&
                            playerFishData.IsOpenRod &&
                            playerFishData.GetRodCanUpLevel())
                        {
                        }
                        else
                        {
                            continue;
                        }
                        break;

                    case GuideTriggerConditions.BuyPack:
                        // Passes when the pack count for the numeric parameter is positive.
                        if (int.TryParse(VARIABLE.TriggerConditionsParameter, out count) &&
                            GContext.container.Resolve<PlayerShopData>().GetAllPackCount(count) > 0)
                        {
                        }
                        else
                        {
                            continue;
                        }
                        break;
                    case GuideTriggerConditions.BoxOpenCondition:
                        var fishingBoxDataProvier = GContext.container.Resolve<FishingBoxDataProvier>();
                        // Needs the box system unlocked and at least one box of the id returned
                        // for quality 3.
                        if (fishingBoxDataProvier.IsUnclocked &&
                            fishingBoxDataProvier.GetBoxCount(fishingBoxDataProvier.GetIDByQuality(3)) > 0)
                        {
                        }
                        else
                        {
                            continue;
                        }

                        break;
                    case GuideTriggerConditions.GoBuilding:
                        if (GContext.container.Resolve<CampData>().GoBuilding())
                        {
                        }
                        else
                        {
                            continue;
                        }

                        break;
                    case GuideTriggerConditions.GoBuilding02:
                        // At level 12 or above the group is marked finished without being shown;
                        // below that it starts only when GoBuilding02 passes.
                        if (GContext.container.Resolve<PlayerData>().lv >= 12)
                        {
                            TriggerGuideFinish(VARIABLE);
                            Debug.Log("TriggerGuideFinish(guidanceGroupDefine);");
                            continue;
                        }
                        else if (GContext.container.Resolve<CampData>().GoBuilding02(101012))
                        {
                            Debug.Log("TriggerGuideFinish();");
                        }
                        else
                        {
                            continue;
                        }

                        break;
                    
                    case GuideTriggerConditions.EventWashingStep:
                        // Passes when the washing event's current step id equals the parameter.
                        if(int.TryParse(VARIABLE.TriggerConditionsParameter, out count) &&
                           GContext.container.Resolve<game.EventWashingDataManager>().IsCurrentStepID(count))
                        {}
                        else
                        {
                            continue;
                        }

                        break;
                    // Next and First_login add no condition, so only the panel and finished checks
                    // apply to them.
                    case GuideTriggerConditions.Next:
                        break;
                    case GuideTriggerConditions.First_login:
                        break;
                    // Any other condition type never starts a group.
                    default:
                        continue;
                }

                // An eligible group that is already active stops the scan without being restarted.
                if (curGroupDefine == VARIABLE)
                {
                    return false;
                }

                if (panelName == VARIABLE.guidanceDefines[0].panelName)
                {
                    bool isFinish=false;

                    // The challenge group counts as done once the challenge center is no longer on
                    // its first open.
                    if (VARIABLE.groupName == GroupName.Chanllenge)
                    {
                        isFinish = !GContext.container.Resolve<FishingChallengeCenter>().IsFirstOpen;
                    }

                    if (isFinish)
                    {
                        TriggerGuideFinish(VARIABLE);
                        return false;
                    }

                    // Starts the group synchronously, so curDefine is set before this returns.
                    TriggerGuide(VARIABLE, curPanelName);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Removing the record makes the group unfinished again, so it can trigger anew; it saves
        /// only when a record was removed.
        /// </summary>
        public void ClearGuide(string groupName)
        {
            if (GuideSaveDataDic.ContainsKey(groupName))
            {
                GuideSaveDataDic.Remove(groupName);
                Save();
            }
        }

        /// <summary>
        /// Moves the group to its end (index equal to the step count), marks it finished and saves.
        /// It does not touch the active guide or publish any event.
        /// </summary>
        private void TriggerGuideFinish(GuidanceGroupDefine group)
        {
            string groupName = group.groupName.ToString();
            GuideSaveData guideSaveData;
            if (!GuideSaveDataDic.TryGetValue(groupName, out guideSaveData))
            {
                guideSaveData = new GuideSaveData();
                guideSaveData.groupName = groupName;
                GuideSaveDataDic.Add(groupName, guideSaveData);
            }

            guideSaveData.guideSubIndex = group.guidanceDefines.Length;
            guideSaveData.isFinish = true;
            Save();
        }

        /// <summary>
        /// Manual start by group name. With loop true a finished group can be replayed; with false
        /// it is refused. Returns false when the config is missing, the name is not configured, or
        /// the panel is not the first step's panel. A true result comes back before the delayed
        /// start has run.
        /// </summary>
        public bool TriggerGuide(string groupName, string panelName, bool loop = true)
        {
            if (guidanceDefineSetting == null)
            {
                return false;
            }

            if (!loop)
            {
                if (GetIsFinish(groupName.ToString()))
                {
                    return false;
                }
            }

            for (int i = 0; i < guidanceGroupDefines.Length; i++)
            {
                GuidanceGroupDefine guidanceGroupDefine = guidanceGroupDefines[i];
                if (guidanceGroupDefine.groupName.ToString() == groupName)
                {
                    if (panelName != guidanceGroupDefine.guidanceDefines[0].panelName)
                    {
                        return false;
                    }

                    TriggerGuide(groupName, guidanceGroupDefine);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Waits 200 ms, then replaces the group's record with a fresh one, so saved progress,
        /// including a finished flag, is discarded. It then shows step 0 with an empty panel name
        /// and leaves the index at 1.
        /// </summary>
        async void TriggerGuide(string groupName, GuidanceGroupDefine guidanceGroupDefine)
        {
            await Task.Delay(200);

            curSaveData = new GuideSaveData();
            curSaveData.groupName = groupName;
            GuideSaveDataDic[groupName] = curSaveData;
            curGroupDefine = guidanceGroupDefine;
            curDefine = curGroupDefine.guidanceDefines[0];
            ShowPanel("");
            curSaveData.guideSubIndex++;
        }

        /// <summary>
        /// Reuses or creates the record, and a finished group is left alone. Otherwise progress is
        /// reset to step 0 even if the group was partly done; step 0 is shown and the index ends at
        /// 1.
        /// </summary>
        private void TriggerGuide(GuidanceGroupDefine group, string curPanelName)
        {
            string groupName = group.groupName.ToString();
            GuideSaveData guideSaveData;
            if (!GuideSaveDataDic.TryGetValue(groupName, out guideSaveData))
            {
                guideSaveData = new GuideSaveData();
                guideSaveData.groupName = groupName;
                GuideSaveDataDic.Add(groupName, guideSaveData);
            }

            if (guideSaveData.isFinish)
            {
                return;
            }

            guideSaveData.guideSubIndex = 0;
            curSaveData = guideSaveData;
            curGroupDefine = group;
            curDefine = group.guidanceDefines[0];
            ShowPanel(curPanelName);
            curSaveData.guideSubIndex++;
        }

        /// <summary>
        /// With an active group, only an event for the panel of the next step does anything. A
        /// PanelOpen step completes when its target UI is shown, or at once if that UI is already
        /// open. Any other step is shown and the index moves past it. With no active group, the
        /// panel is checked for a new group to start.
        /// </summary>
        public void TriggerGuideNext(OnEventTriggerGuide eventTriggerGuide)
        {
            if (curGroupDefine != null &&
                GuideSaveDataDic.TryGetValue(curGroupDefine.groupName.ToString(), out GuideSaveData guideSaveData))
            {
                if (curGroupDefine.guidanceDefines.Length > curSaveData.guideSubIndex)
                {
                    if (eventTriggerGuide.panelName !=
                        curGroupDefine.guidanceDefines[guideSaveData.guideSubIndex].panelName)
                    {
                        return;
                    }

                    curDefine = curGroupDefine.guidanceDefines[guideSaveData.guideSubIndex];
                    if (curDefine.completeType == CompleteType.PanelOpen)
                    {
                        // completeTypeParameter names the UI whose opening completes this step.
                        UIType uiType = UITypes.GetUIType(curDefine.completeTypeParameter);
                        if (uiType != null)
                        {
                            if (UIManager.Instance.ContainsUI(uiType))
                            {
                                curSaveData.guideSubIndex++;
                                AddIndex();
                                return;
                            }
                        }
                        // Only one panel-open wait exists at a time; AddIndex disposes it as well.
                        disposable?.Dispose();
                        disposable = GContext.OnEvent<GetUIAsyncEvent>().Subscribe((data) =>
                        {
                            if (uiType == data.uIType && data.show)
                            {
                                // The index is raised before AddIndex, so AddIndex sees the step
                                // as done.
                                curSaveData.guideSubIndex++;
                                AddIndex();
                            }
                        });
                    }
                    else
                    {
                        ShowPanel("");
                        curSaveData.guideSubIndex++;
                    }
                }
            }
            else
            {
                InspectTriggerGuide(eventTriggerGuide.panelName);
            }
        }

        /// <summary>
        /// Completes the current step; is_pass ends the whole group at once. Both pending
        /// subscriptions are dropped and the guidance panel hidden before deciding between group
        /// completion and moving on. Example: with 3 steps, after step 2 is shown the index is 3,
        /// and 3 is at least 3, so the group completes.
        /// </summary>
        public void AddIndex(bool is_pass = false)
        {
            if (curDefine == null)
            {
                return;
            }
            if (disposable != null)
            {
                disposable.Dispose();
                disposable = null;
            }
            if (disposable3 != null)
            {
                disposable3.Dispose();
                disposable3 = null;
            }

            UIManager.Instance.HideUI(UITypes.GuidancePanel);
            bool isAutoNext = curDefine.isAutoNext;
            AddIndexEvent addIndexEvent = new AddIndexEvent()
            {
                isAutoNext = isAutoNext,
            };
            if (curGroupDefine.guidanceDefines.Length <= curSaveData.guideSubIndex || is_pass)
            {
                // The analytics message is built inside a using block, so it is disposed right
                // after its group id and pass flag are added.
                using (var gMsg = GEvent.GameEvent("guide_complete", false))
                {
                    gMsg.AddContent("guide_id", curGroupDefine.groupName.ToString())
                        .AddContent("is_pass", is_pass);
                }

                string panelName = curDefine.panelName;
                // The active guide is cleared before the auto-next check, so InspectTriggerGuide
                // scans for a new group instead of advancing this one.
                curDefine = null;
                curGroupDefine = null;
                curSaveData.isFinish = true;
                Save();
                if (isAutoNext)
                {
                    // Passes the finished step's panel as both the panel and the previous panel,
                    // so a follow-up group that starts on the same panel can begin at once.
                    InspectTriggerGuide(panelName, panelName);
                }

                GContext.Publish(new ConditionTypeEvent(ConditionType.CompleteGuide, 1));
                addIndexEvent.CompleteGuide = true;
                addIndexEvent.guideSubIndex = curSaveData.guideSubIndex;
            }
            else
            {
                // Progress is saved before the next step is looked up.
                Save();
                GuidanceGroupDefine guidanceGroupDefine = curGroupDefine;
                GuidanceDefine guidanceDefine = guidanceGroupDefine.guidanceDefines[curSaveData.guideSubIndex];
                // Auto-advance happens only when the next step is on the same panel; otherwise
                // nothing is shown until TriggerGuideNext reports that step's panel.
                if (isAutoNext && guidanceDefine.panelName == curDefine.panelName)
                {
                    curDefine = guidanceDefine;
                    ShowPanel(CurPanelName);
                    curSaveData.guideSubIndex++;
                }
                else if (!isAutoNext)
                {
                    // Scans the remaining steps for a key step: the group counts as finished only
                    // if none is left. This flag is set after the Save above, so it reaches
                    // storage with the next Save.
                    for (int i = curSaveData.guideSubIndex;
                        i < guidanceGroupDefine.guidanceDefines.Length;
                        i++)
                    {
                        GuidanceDefine guidanceDefineItor = guidanceGroupDefine.guidanceDefines[i];
                        if (guidanceDefineItor.isKey)
                        {
                            curSaveData.isFinish = false;
                            break;
                        }
                        else
                        {
                            curSaveData.isFinish = true;
                        }
                    }
                }
                addIndexEvent.guideSubIndex = curSaveData.guideSubIndex;
            }
            GContext.Publish(addIndexEvent);
        }
        
        /// <summary>
        /// Steps with a finger type renew the GuideNextEvent subscription, so that event completes
        /// them. The panel name is stored before the awaited show, so it is set by the time the
        /// method yields.
        /// </summary>
        private async void ShowPanel(string PanelName)
        {
            if (curDefine.fingerType != FingerType.None)
            {
                disposable3?.Dispose();
                disposable3 = GContext.OnEvent<GuideNextEvent>()
                    .Subscribe(GuideNextEvent);
            }

            CurPanelName = PanelName;
            await UIManager.Instance.ShowUI(UITypes.GuidancePanel);
        }

        /// <summary>
        /// A null or empty node name is still stored, but nothing is shown. Otherwise the guidance
        /// panel is hidden only after the popup's show completes.
        /// </summary>
        public async void ShowGuidancePopupPanel(string nodeName)
        {
            popupPanelNode = nodeName;
            if (!string.IsNullOrEmpty(popupPanelNode))
            {
                await UIManager.Instance.ShowUI(UITypes.GuidancePopupPanel);
                UIManager.Instance.HideUI(UITypes.GuidancePanel);
            }
        }

        /// <summary>
        /// Checks the current step again, because the subscription may outlive a step that has no
        /// finger type.
        /// </summary>
        private void GuideNextEvent(GuideNextEvent guideLongEvent)
        {
            if (curDefine.fingerType != FingerType.None)
            {
                AddIndex();
            }
        }

        /// <summary>
        /// With no active guide, it first tries to start one for this panel (see the existing
        /// note). Groups start synchronously, so a guide started here already counts for the return
        /// value.
        /// </summary>
        public bool IsGuide(string panelName)
        {
            if (curDefine == null)
            {
                //有可能当前正常模式。登录进游戏，并无引导
                InspectTriggerGuide(panelName);
            }

            return curDefine != null && curDefine.panelName == panelName;
        }

        /// <summary>
        /// index is compared with the save index, which sits one past the shown step: while step 0
        /// is shown the index is 1. On a match it re-checks the panel, which can advance the guide
        /// when the next step is on this panel.
        /// </summary>
        public bool IsGuide(string panelName, int index, GroupName groupName)
        {
            if (curDefine != null && curGroupDefine.groupName == groupName && curSaveData.guideSubIndex == index)
            {
                InspectTriggerGuide(panelName);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Writes the whole dictionary under the "GuideSaveData" key, so every change rewrites all
        /// groups.
        /// </summary>
        public void Save()
        {
            PlayFabMgr.Instance.UpdateUserDataValue("GuideSaveData", JsonMapper.ToJson(GuideSaveDataDic), true);
        }

        /// <summary>
        /// Wait for a PanelOpen step's UI to appear.
        /// </summary>
        private IDisposable disposable;
        /// <summary>
        /// OnEventTriggerGuide subscription made by Init.
        /// </summary>
        private IDisposable disposable2;
        /// <summary>
        /// GuideNextEvent subscription for steps with a finger type.
        /// </summary>
        private IDisposable disposable3;

        /// <summary>
        /// Nulling disposable2 lets a later Init subscribe again.
        /// </summary>
        public void Dispose()
        {
            disposable?.Dispose();
            disposable = null;
            disposable2?.Dispose();
            disposable2 = null;
            disposable3?.Dispose();
            disposable3 = null;
        }
    }
}
