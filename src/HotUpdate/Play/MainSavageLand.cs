/*
 * Runs the savage-land main HUD. It shows the current task with either its reward or its kill
 * progress, three party slots, a blinking pointer toward a nearby chest, and a segmented health
 * bar for the nearest boss-type monster in view. Events watched in OnRegister feed the handlers,
 * and the handlers write to the shared component widgets. OnUnRegister removes the same events,
 * plus the per-frame Update handlers that are added only while a chest is in view or a drag is
 * under way. Boss HP arrives as deltas in OnBossHpChange and accumulates in targetValue.
 * ChangeValue then moves currentValue toward it one tween at a time, crossing segments through
 * SubBar and AddBar.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using AOT;
using UnityEngine;
using HotUpdate.Event;
using HotUpdate.UI;

namespace HotUpdate.Play
{
    public class MainSavageLand : UIView
    {
        /// <summary>
        /// Widget references built from the view's Transform in OnInited; every handler reaches the
        /// UI through this object.
        /// </summary>
        private MainSavageLandComponent component;
        /// <summary>
        /// Three fixed slots. The index matches the child order under actor_group and the int sent
        /// with the add-member and remove-member events.
        /// </summary>
        private SavageLandActorItem[] actorItems;
        /// <summary>
        /// Boss-type monsters (Db.type 1 or 2) that were alive when they entered view. The boss bar
        /// shows the nearest of them.
        /// </summary>
        private List<MonsterData> enterMonters = new List<MonsterData>();
        /// <summary>
        /// The chest last reported in view. While it is null, OnUpdate returns at once.
        /// </summary>
        private ChestData chestData;
        private IHeadInfo arrowHead;
        private Effect taskEffect;
        /// <summary>
        /// Server time stamp of the last guide blink switch. Zero means the guide is shown on the
        /// next update.
        /// </summary>
        private long time;
        private bool showGuide;

        /// <summary>
        /// Created on the first press with auto-kill off and kept, so later presses restart them
        /// instead of building new tweens.
        /// </summary>
        private Tweener upTweener;
        private Tweener downTweener;
        
        public MainSavageLand()
        {
            LoadViewPrefab("Main/MainSavageLand.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new MainSavageLandComponent(Transform);
            actorItems = new SavageLandActorItem[3];
            // Segment images used in rotation by UpdateBarImgAndCountTxt for every segment above
            // the last one. The last segment uses its own separate image.
            configImgs = new string[] { "framebg_bossxuetiao_2.png", "framebg_bossxuetiao_3.png", "framebg_bossxuetiao_4.png", "framebg_bossxuetiao_5.png" };

            // Each slot wraps the matching child of actor_group, so the prefab must have at least
            // three children there.
            actorItems[0] = new SavageLandActorItem(component.actor_group.transform.GetChild(0), this, 0);
            actorItems[1] = new SavageLandActorItem(component.actor_group.transform.GetChild(1), this, 1);
            actorItems[2] = new SavageLandActorItem(component.actor_group.transform.GetChild(2), this, 2);

            // task_btn takes both press/release and click handlers: press and release drive the
            // scale feedback, and click acts on the task.
            component.quit_btn.OnClickEvent = OnQuit;
            component.task_btn.OnClickEvent = OnClickTaskBtn;
            component.task_btn.OnClickUpEvent = OnClickUp;
            component.task_btn.OnClickDownEvent = OnClickDown;
            component.map_btn.OnClickUpEvent = OnClickMap;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.quit_btn_txt.text = Singleton<Lang>.Ins.Get("退出蛮荒");
            component.map_btn_txt.text = Singleton<Lang>.Ins.Get("地图");
            component.chest_txt.text = Singleton<Lang>.Ins.Get("附近有新宝箱啦！");
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Each watch here has a matching RemoveEvent in OnUnRegister. Keep the two lists in
            // step when adding events.
            Singleton<Event.EventModule>.Ins.WatchEvent(LoadEvent.Load_Start, OnLoadStart);
            Singleton<Event.EventModule>.Ins.WatchEvent(EventId.SavageLand_Task_Refresh_Count, OnRefreshTask);
            Singleton<Event.EventModule>.Ins.WatchEvent(EventId.SavageLand_Task_Switch, OnRefreshTask);
            Singleton<Event.EventModule>.Ins.WatchEvent(EventId.Actor_AddMember_Main, OnActorAddMemberMain);
            Singleton<Event.EventModule>.Ins.WatchEvent(EventId.Actor_RemoveMember_Main, OnActorRemoveMemberMain);
            Singleton<Event.EventModule>.Ins.WatchEvent(Events.Monster_Dead_Remove, OnMonsterDeadRemove);
            Singleton<Event.EventModule>.Ins.WatchEvent(Events.Scene_Monster_Enter_View, OnSceneMonsterEnterView);
            Singleton<Event.EventModule>.Ins.WatchEvent(Events.Scene_Monster_Leave_View, OnSceneMonsterLeaveView);
            Singleton<Event.EventModule>.Ins.WatchEvent(Events.Hero_Dead, OnHeroDead);
            Singleton<Event.EventModule>.Ins.WatchEvent(Events.Scene_Chest_Enter_View, OnChestEnterView);
            Singleton<Event.EventModule>.Ins.WatchEvent(Events.Scene_Chest_Leave_View, OnChestLeaveView);
            Singleton<Event.EventModule>.Ins.WatchEvent(EventId.SavageLand_Chest_Open, OnChestOpen);
            Singleton<Event.EventModule>.Ins.WatchEvent(Events.Self_EnterScene, OnSelfEnterScene);
            Singleton<Event.EventModule>.Ins.WatchEvent(Events.Monster_BossHpChange, OnBossHpChange);
            Singleton<Event.EventModule>.Ins.WatchEvent(EventId.SavageLand_Chest_Fight_Status_Check_Ok, OnChestFightStatusCheckOk);
            Singleton<Event.EventModule>.Ins.WatchEvent(EventId.Setting_LanguageSelected, OnChangeLanguage);
            // Drag start and drag end show and hide the arrow head and switch its per-frame
            // position check on and off.
            Singleton<SceneController>.Ins.InputDetection.DragStartDelegate += ShowDirection;
            Singleton<SceneController>.Ins.InputDetection.DragEndDelegate += HideDirection;

            for (int i = 0; i < actorItems.Length; i++)
            {
                actorItems[i].OnRegister();
            }
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<Event.EventModule>.Ins.RemoveEvent(LoadEvent.Load_Start, OnLoadStart);
            Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.SavageLand_Task_Refresh_Count, OnRefreshTask);
            Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.SavageLand_Task_Switch, OnRefreshTask);
            Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.Actor_AddMember_Main, OnActorAddMemberMain);
            Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.Actor_RemoveMember_Main, OnActorRemoveMemberMain);
            Singleton<Event.EventModule>.Ins.RemoveEvent(Events.Monster_Dead_Remove, OnMonsterDeadRemove);
            Singleton<Event.EventModule>.Ins.RemoveEvent(Events.Scene_Monster_Enter_View, OnSceneMonsterEnterView);
            Singleton<Event.EventModule>.Ins.RemoveEvent(Events.Scene_Monster_Leave_View, OnSceneMonsterLeaveView);
            Singleton<Event.EventModule>.Ins.RemoveEvent(Events.Hero_Dead, OnHeroDead);
            Singleton<Event.EventModule>.Ins.RemoveEvent(Events.Scene_Chest_Enter_View, OnChestEnterView);
            Singleton<Event.EventModule>.Ins.RemoveEvent(Events.Scene_Chest_Leave_View, OnChestLeaveView);
            Singleton<Event.EventModule>.Ins.RemoveEvent(Events.Monster_BossHpChange, OnBossHpChange);
            Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.SavageLand_Chest_Open, OnChestOpen);
            Singleton<Event.EventModule>.Ins.RemoveEvent(Events.Self_EnterScene, OnSelfEnterScene);
            Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.SavageLand_Chest_Fight_Status_Check_Ok, OnChestFightStatusCheckOk);
            // These two Update handlers are added elsewhere only on demand. Removing them here
            // also covers a view that is unregistered while a chest or a drag is still active.
            Singleton<Event.EventModule>.Ins.RemoveEvent(EventUnityType.Update, OnUpdate);
            Singleton<Event.EventModule>.Ins.RemoveEvent(EventUnityType.Update, ValidadeDirection);
            Singleton<Event.EventModule>.Ins.RemoveEvent(EventId.Setting_LanguageSelected, OnChangeLanguage);
            Singleton<SceneController>.Ins.InputDetection.DragStartDelegate -= ShowDirection;
            Singleton<SceneController>.Ins.InputDetection.DragEndDelegate -= HideDirection;

            for (int i = 0; i < actorItems.Length; i++)
            {
                actorItems[i].OnUnRegister();
            }
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
        }

        protected override void OnShow()
        {
            base.OnShow();
            // A pooled arrow head with no unit attached is taken on each show and released in
            // OnHide. ShowDirection, HideDirection and OnLoadStart dereference it in between.
            arrowHead = HeadInfo.Take<ArrowHead>();
            arrowHead.SetUnit(null);
            // Fill the task and the slots right away, because the events only report later
            // changes.
            OnRefreshTask();
            RefreshActor();
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // Chest tip and boss bar start hidden on a view switch. The chest and monster events
            // turn them on again when they apply.
            GameObjectUtil.SetActive(component.chest_tips, false);
            GameObjectUtil.SetActive(component.boss_bar, false);
        }

        protected override void OnHide()
        {
            // Null-conditional because the effect exists only while the task is finished.
            taskEffect?.Release();
            taskEffect = null;
            arrowHead.Release();
            enterMonters.Clear();
            // Dropping the selection makes the next UpdateMonsterBar treat any boss as new and
            // rebuild the bar from scratch.
            monsterData = null;
            arrowHead = null;
            base.OnHide();
        }

        public void RefreshActor()
        {
            for (int i = 0; i < actorItems.Length; i++)
            {
                actorItems[i].Refresh();
            }
        }

        void OnRefreshTask()
        {
            component.index_txt.text = string.Format("{0}", ManagedSingleton<SavageLandData>.Ins.TaskInfo.Db.index);
            component.task_title.text = Singleton<Lang>.Ins.DBGet(ManagedSingleton<SavageLandData>.Ins.TaskInfo.Db.des);
            ItemBaseDB taskReward = ManagedSingleton<BagData>.Ins.GetItemBaseDB(ManagedSingleton<SavageLandData>.Ins.TaskInfo.PrizeId);
            // The frame image comes from the reward item's quality, whatever state the task is in.
            LoadTex2d($"{UIAssetDefine.AtLoadCommon}{UIConfigure.GetQuaImg(taskReward.quality)}", component.task_prize);

            // A finished task shows the prize amount and icon. The effect starts only once,
            // because repeated refreshes find taskEffect already set.
            if (ManagedSingleton<SavageLandData>.Ins.TaskInfo.IsFinish)
            {
                component.task_reward.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(ManagedSingleton<SavageLandData>.Ins.TaskInfo.PrizeId, ManagedSingleton<SavageLandData>.Ins.TaskInfo.PrizeCount);
                LoadTex2d($"{UIAssetDefine.AtLoadItem}{taskReward.icon}", component.task_icon);
                if (taskEffect == null)
                {
                    taskEffect = EffectUtils.PlayEffecting(2100012, component.effect_point.transform);
                }
            }
            else
            {
                // An unfinished task of type 6 with a nonzero targetID shows progress as text such
                // as "3/10" with that monster template's head icon. Every other unfinished task
                // shows its prize.
                if(ManagedSingleton<SavageLandData>.Ins.TaskInfo.Db.type == 6 && ManagedSingleton<SavageLandData>.Ins.TaskInfo.Db.targetID != 0)
                {
                    component.task_reward.text = string.Format("{0}/{1}", ManagedSingleton<SavageLandData>.Ins.TaskInfo.progress, ManagedSingleton<SavageLandData>.Ins.TaskInfo.TargetCount);
                    MonsterTemplateDB img = DB.Get<MonsterTemplateDB>(ManagedSingleton<SavageLandData>.Ins.TaskInfo.Db.targetID);
                    LoadTex2d($"{UIAssetDefine.AtLoadMonaterHead}{img.icon}", component.task_icon);
                }
                else
                {
                    LoadTex2d($"{UIAssetDefine.AtLoadItem}{taskReward.icon}", component.task_icon);
                    component.task_reward.text = ManagedSingleton<BagData>.Ins.GetItemValueStr(ManagedSingleton<SavageLandData>.Ins.TaskInfo.PrizeId, ManagedSingleton<SavageLandData>.Ins.TaskInfo.PrizeCount);
                }
                // Leaving the finished state releases the effect, so the next time the task
                // finishes the effect plays again.
                taskEffect?.Release();
                taskEffect = null;
            }
        }

        void OnClickTaskBtn()
        {
            // One button does both jobs: a finished task is submitted to the server, and an
            // unfinished one hands control to the module's DoTaskTarget.
            if (ManagedSingleton<SavageLandData>.Ins.TaskInfo.IsFinish)
            {
                OnSubmitTask();
            }
            else
            {
                OnGuideTask();
            }
        }

        void OnGuideTask()
        {
            ManagedSingleton<SavageLandModule>.Ins.DoTaskTarget();
        }

        void OnSubmitTask()
        {
            BaseRequester<SavageLandRequester>.Ins.SavageLandTaskSubmit();
        }

        void OnClickDown()
        {
            // Pause the opposite tween first so that a fast press and release don't fight over the
            // scale.
            upTweener?.Pause();
            if (downTweener == null)
            {
                // Squashes task_info to (0.92, 1.07, 1) over 0.1 s. OnClickUp brings it back to
                // (1, 1, 1) over the same time.
                downTweener = component.task_info.transform.DOScale(new Vector3(0.92f, 1.07f, 1f), 0.1f);
                downTweener.SetEase(Ease.OutSine).SetAutoKill(false);
            }
            else
            {
                downTweener.Restart();
            }
        }

        void OnClickUp()
        {
            downTweener?.Pause();
            if (upTweener == null)
            {
                upTweener = component.task_info.transform.DOScale(Vector3.one, 0.1f);
                upTweener.SetEase(Ease.InSine).SetAutoKill(false);
            }
            else
            {
                upTweener.Restart();
            }
        }

        void OnClickMap()
        {
            Singleton<WindowManager>.Ins.Open<AreaMapWindow>(UIRootType.UI);
        }

        void OnLoadStart()
        {
            // Per-scene reset before a load: the in-view boss list and the current selection are
            // cleared, the bar and the arrow are hidden, and arrow tracking stops.
            enterMonters.Clear();
            monsterData = null;
            GameObjectUtil.SetActive(component.boss_bar, false);
            arrowHead.SetActive(false);
            Singleton<Event.EventModule>.Ins.RemoveEvent(EventUnityType.Update, ValidadeDirection);
        }

        void OnSelfEnterScene()
        {
            RefreshActor();
        }

        void OnChestFightStatusCheckOk(object data)
        {
            Singleton<WindowManager>.Ins.Open<SavageLandChestPopWindow>(UIRootType.UI, data);
        }

        void OnChestEnterView(object data)
        {
            // The 'as' cast leaves chestData null for any other payload type, and OnUpdate then
            // does nothing. Resetting time to 0 shows the guide on the next frame.
            chestData = data as ChestData;
            time = 0;
            GameObjectUtil.SetActive(component.chest_tips, true);
            component.chest_txt.text = Singleton<Lang>.Ins.Get("附近有新宝箱啦！");
            Singleton<Event.EventModule>.Ins.WatchEvent(EventUnityType.Update, OnUpdate);
        }

        void OnChestLeaveView()
        {
            chestData = null;
            GameObjectUtil.SetActive(component.chest_tips, false);
            Singleton<Event.EventModule>.Ins.RemoveEvent(EventUnityType.Update, OnUpdate);
        }

        void OnChestOpen()
        {
            // Opening the chest is handled like the chest leaving: the tip is hidden and the
            // per-frame update stops.
            OnChestLeaveView();
        }

        void OnUpdate()
        {
            if (chestData == null)
            {
                return;
            }
            // Blink cycle. The hidden phase ends after 5 s, or at once when time is 0. The visible
            // phase ends after 3 s. The millisecond difference is scaled by 0.001. Example: a
            // chest entering at T shows the guide at T, hides it just after T+3 s, and shows it
            // again just after T+8 s.
            if (!showGuide)
            {
                if (time == 0 || (Singleton<ServerTime>.Ins.Time - time) * 0.001f > 5f)
                {
                    time = Singleton<ServerTime>.Ins.Time;
                    showGuide = true;
                    component.chest_guide.SetActive(true);
                }
            }
            if (showGuide)
            {
                if ((Singleton<ServerTime>.Ins.Time - time) * 0.001f > 3)
                {
                    time = Singleton<ServerTime>.Ins.Time;
                    showGuide = false;
                    component.chest_guide.SetActive(false);
                }
            }
            if (showGuide && chestData.Unit != null)
            {
                // The chest's 3D position is projected to the screen with the scene camera, then
                // back into UI-camera world space. It is flattened to the guide background's z so
                // the direction vector lies in the UI plane.
                Vector3 screenPosition = Singleton<CameraManager>.Ins.Camera.WorldToScreenPoint(chestData.Unit.Body.Position3D);
                Vector3 worldPosition = Singleton<UIController>.Ins.UiCamera.ScreenToWorldPoint(screenPosition);
                worldPosition.z = component.chest_guide_bg.transform.position.z;
                Vector3 dir = component.chest_guide_bg.transform.position - worldPosition;
                // LookRotation with Vector3.forward as forward and dir as up turns the guide's up
                // axis along the line from the chest's projected point to the guide.
                Quaternion q = Quaternion.LookRotation(Vector3.forward, dir);
                component.chest_guide_bg.transform.rotation = q;
            }
        }

        void OnChangeLanguage()
        {
            component.task_title.text = Singleton<Lang>.Ins.DBGet(ManagedSingleton<SavageLandData>.Ins.TaskInfo.Db.des);
        }

        void OnActorAddMemberMain(object data)
        {
            // The payload is the slot index, unboxed directly. It must be 0 to 2, or the array
            // access throws.
            int index = (int)data;
            actorItems[index].Refresh();
        }

        void OnActorRemoveMemberMain(object data)
        {
            int index = (int)data;
            actorItems[index].Refresh();
        }

        void OnHeroDead(object data)
        {
            HeroData hero = (HeroData)data;
            bool noHeroInScene = true;
            // The test for remaining heroes runs after the matching slot's OnHeroDead. A slot
            // whose HeroData is null at that point counts as empty.
            for (int i = 0; i < actorItems.Length; i++)
            {
                if(actorItems[i].HeroData == hero)
                {
                    actorItems[i].OnHeroDead();
                }
                if(actorItems[i].HeroData != null)
                {
                    noHeroInScene = false;
                }
            }
            if (noHeroInScene)
            {
                // When no slot holds a hero, the chest popup is closed and the defeat window
                // opens. It gets the chapter name for the current map and ids split from
                // MapDB.BaseStrong on '='.
                SavageLandChapterInfo chapterInfo = ManagedSingleton<SavageLandData>.Ins.GetChapterBySceneId(Singleton<SceneModule>.Ins.MapId);
                Singleton<WindowManager>.Ins.Close<SavageLandChestPopWindow>();
                Singleton<WindowManager>.Ins.Open<DungeonDefeatWindow>(120,UIRootType.PopUI, new DungeonDefeatWindow.Data
                {
                    name = Singleton<Lang>.Ins.DBGet(chapterInfo.db.name),
                    type = MapType.SAVAGELAND_MOUNTAIN,
                    strongWayIds = Singleton<SceneModule>.Ins.MapDB.BaseStrong.ToIntArr('=')
                });
                // 隐藏技能栏
                Singleton<Event.EventModule>.Ins.TriggerEvent(EventId.MainView_FightEnable, null, false);
                // 清楚野外角色item跟随选择指向状态
                foreach (SavageLandActorItem item in actorItems)
                {
                    item.OnClear();
                }
            }
        }
        
        void OnMonsterDeadRemove(object data)
        {
            UnitMonster monster = data as UnitMonster;
            if (monster == null)
            {
                return;
            }
            MonsterData monsterData = monster.Data as MonsterData;
            if (monsterData == null || monsterData.Db == null)
            {
                return;
            }
            // Monsters of the types tracked for the boss bar leave a tombstone unit at their grid
            // cell. It carries their template, revive count and death time.
            if(monsterData.Db.type == 2 || monsterData.Db.type == 1)
            {
                TombstoneData tomb = UnitDataFactory.Take<TombstoneData>();
                tomb.Init(monsterData.Guid);
                tomb.asset = ManagedSingleton<SavageLandData>.Ins.TombstoneAsset;
                Point p = MapTools.PositionToCoord(monsterData.Unit.Body.Position2D);
                tomb.x = p.x;
                tomb.y = p.y;
                tomb.db = monsterData.Db;
                tomb.reviveCount = monsterData.reviveCount;
                tomb.deadTime = Singleton<ServerTime>.Ins.Time;
                Singleton<UnitManager>.Ins.CreateUnit(tomb);
            }
            // If the dead monster was on the list, remove it and pick the bar's monster again.
            if (enterMonters.Contains(monsterData))
            {
                enterMonters.Remove(monsterData);
                UpdateMonsterBar();
            }
        }

        void OnSceneMonsterEnterView(object data)
        {
            MonsterData monsterData = data as MonsterData;
            if (monsterData == null || monsterData.Db == null)
            {
                return;
            }
            // Only living type 1 or 2 monsters are tracked. Their guid is passed to RemoveUnit
            // with the argument 21, and then they are listed.
            if (monsterData.Db.type == 2 || monsterData.Db.type == 1)
            {
                if (!monsterData.IsDead)
                {
                    Singleton<UnitManager>.Ins.RemoveUnit(monsterData.Guid, 21);
                    enterMonters.Add(monsterData);
                    UpdateMonsterBar();
                }
            }
        }

        void OnSceneMonsterLeaveView(object data)
        {
            MonsterData monsterData = data as MonsterData;
            // Contains filters out both null payloads and monsters that were never tracked.
            if (enterMonters.Contains(monsterData))
            {
                enterMonters.Remove(monsterData);
                UpdateMonsterBar();
            }
        }

        void UpdateMonsterBar()//选出boss用于显示
        {
            if (enterMonters.Count > 0)
            {
                float distance = 0;
                MonsterData showMonsterData = null;
                // A single entry is shown even if it has no Unit. With several entries, only those
                // with a Unit compete, and the one nearest FocusedPosition wins.
                if (enterMonters.Count == 1)
                {
                    showMonsterData = enterMonters[0];
                }
                else
                {
                    Vector3 selfPos = Singleton<SceneController>.Ins.FocusedPosition;
                    for (int i = 0, len = enterMonters.Count; i < len; i++)
                    {
                        if (enterMonters[i] != null && enterMonters[i].Unit != null)
                        {
                            float d = Vector3.Distance(enterMonters[i].Unit.Body.Position3D, selfPos);
                            if (distance == 0 || d < distance)
                            {
                                distance = d;
                                showMonsterData = enterMonters[i];
                            }
                        }
                    }
                }
                // The bar is rebuilt only when the chosen monster changes, so a running HP
                // animation carries on while the same boss stays nearest. If no candidate had a
                // Unit, the choice is null and the bar is hidden.
                if (monsterData != showMonsterData)
                {
                    monsterData = showMonsterData;
                    if (monsterData != null && monsterData.Db != null)
                    {
                        InitMonsterBar();
                        GameObjectUtil.SetActive(component.boss_bar, true);
                    }
                    else
                    {
                        GameObjectUtil.SetActive(component.boss_bar, false);
                    }
                }
            }
            else
            {
                monsterData = null;
                GameObjectUtil.SetActive(component.boss_bar, false);
            }
        }

        void OnQuit()
        {
            BaseRequester<DungeonRequester>.Ins.LeaveDungeon();
        }

        /// <summary>
        /// The monster currently shown on the boss bar. OnBossHpChange compares incoming changes
        /// against its Db.id.
        /// </summary>
        MonsterData monsterData;
        void InitMonsterBar()
        {
            GameObjectUtil.SetActive(component.hp_bar_txt, true);
            maxValue = monsterData.Db.AttrMaxHp.Clone();
            maxBarCount = monsterData.Db.bossHpCount;
            remainBarCount = maxBarCount - 1;
            // Segment sizing with whole-number division, for example max 1000 and bossHpCount 3:
            // valueMore 1, oneBarValue 333, lastBarValue 334, remainBarCount 2. The final segment
            // absorbs the remainder.
            valueMore = maxValue % maxBarCount;
            oneBarValue = maxValue / maxBarCount;
            currentValueInOneBar = oneBarValue.Clone();
            // ImgIndex restarts so that the first segment always takes the first configImgs entry.
            // UpdateBarImgAndCountTxt then advances it.
            ImgIndex = 0;
            lastBarValue = oneBarValue + valueMore;

            currentValue = maxValue.Clone();
            targetValue = currentValue.Clone();

            component.name_txt.text = (Singleton<Lang>.Ins.DBGet(monsterData.Db.name));
            LoadTex2d($"{UIAssetDefine.AtLoadMonaterHead}{monsterData.Db.icon}", component.head_icon);
            UIConfigure.SetWuXingIcon(monsterData.Db.wuxing, this, component.wuxing_img);

            // The pending HP accumulator starts at zero for each newly shown boss.
            HpHurtTemp = new BigInt(0L);
            component.hp_txt.text = currentValue.ToString(2) + "/" + maxValue.ToString(2);

            component.now_bar.fillAmount = 1f;
            component.trans_bar.fillAmount = 1f;
            component.next_bar.fillAmount = 1f;

            GameObjectUtil.SetActive(component.now_bar, true);
            GameObjectUtil.SetActive(component.next_bar, true);
            GameObjectUtil.SetActive(component.trans_bar, true);
            GameObjectUtil.SetActive(component.white_bar, false);
            UpdateBarImgAndCountTxt();
        }

        void ChangeValue()
        {
            if (currentValue == targetValue)
            {
                return;
            }

            // Only one step animates at a time. While a step runs, new changes only move
            // targetValue. Each OnComplete calls ChangeValue again, which picks up the latest
            // target.
            if (isPlayingAnim)
            {
                return;
            }
            // Tweens have auto-kill off, so the finished tween from the previous step is still
            // alive. It is killed here before a new one replaces it.
            KillTween();
            if (currentValue < targetValue)
            {
                BigInt offset = targetValue - currentValue;
                // On the last segment, healing measures fill against maxValue / maxBarCount, while
                // damage (below) measures it against lastBarValue.
                if (remainBarCount == 0)
                {
                    oneBarValue = maxValue / maxBarCount;
                }
                // A heal larger than the room left in this segment fills the bar to the top. On
                // completion only that room is added, AddBar moves up a segment, and the recursion
                // handles the rest.
                if (offset > oneBarValue - currentValueInOneBar)
                {
                    component.now_bar.fillAmount = 1f;
                    isPlayingAnim = true;
                    // SetUpdate(true) runs the tween on unscaled time, so the bar still animates
                    // when Time.timeScale is slowed or zero.
                    tween = component.trans_bar.DOFillAmount(1f, tweenSpeed).SetAutoKill(false).SetUpdate(true).OnComplete(() =>
                    {
                        currentValue.Add(oneBarValue - currentValueInOneBar);
                        component.hp_txt.text = currentValue.ToString(2) + "/" + maxValue.ToString(2);
                        currentValueInOneBar.Set(0, 0);
                        AddBar();
                        isPlayingAnim = false;
                        ChangeValue();
                    });

                }
                else
                {
                    // New fill = (amount in segment + heal) / segment size. Example: 100 in a 333
                    // segment plus a 50 heal gives 0.300 + 0.150 ≈ 0.450.
                    float barBase = (float)BigInt.DividerToDouble(currentValueInOneBar , oneBarValue);
                    float offsetFill = (float)BigInt.DividerToDouble(offset , oneBarValue);
                    float result = barBase + offsetFill;
                    component.now_bar.fillAmount = result;
                    isPlayingAnim = true;
                    tween = component.trans_bar.DOFillAmount(result, tweenSpeed).SetAutoKill(false).SetUpdate(true).OnComplete(() =>
                    {
                        currentValue.Add(offset);
                        component.hp_txt.text = currentValue.ToString(2) + "/" + maxValue.ToString(2);
                        currentValueInOneBar.Add(offset);
                        if (currentValueInOneBar <= 0)
                        {
                            currentValueInOneBar = oneBarValue.Clone();
                            AddBar();
                        }
                        isPlayingAnim = false;
                        ChangeValue();
                    });
                }
            }
            else
            {
                BigInt offset = currentValue - targetValue;
                if (remainBarCount == 0)
                {
                    oneBarValue = lastBarValue.Clone();
                }
                // Damage larger than the segment's remainder empties the bar. Example: 500 damage
                // with 333 left subtracts 333, refills the counter, calls SubBar, and recurses
                // with 167 still to go.
                if (currentValueInOneBar < offset)
                {
                    component.now_bar.fillAmount = 0f;
                    isPlayingAnim = true;
                    tween = component.trans_bar.DOFillAmount(0f, tweenSpeed).SetAutoKill(false).SetUpdate(true).OnComplete(() =>
                    {
                        currentValue.Subtract(currentValueInOneBar);
                        component.hp_txt.text = currentValue.ToString(2) + "/" + maxValue.ToString(2);
                        currentValueInOneBar = oneBarValue.Clone();
                        SubBar();
                        isPlayingAnim = false;
                        ChangeValue();
                    });
                }
                else
                {
                    // Partial damage, for example 100 out of a full 333 segment: 1.0 - 0.300 ≈
                    // 0.700. now_bar jumps there at once while trans_bar trails over 0.25 s, which
                    // shows the chunk lost.
                    float barBase = (float)BigInt.DividerToDouble(currentValueInOneBar, oneBarValue);
                    float offsetFill = (float)BigInt.DividerToDouble(offset, oneBarValue);
                    float result = barBase - offsetFill;
                    component.now_bar.fillAmount = result;
                    isPlayingAnim = true;
                    tween = component.trans_bar.DOFillAmount(result, tweenSpeed).SetAutoKill(false).SetUpdate(true).OnComplete(() =>
                    {
                        currentValue.Subtract(offset);
                        component.hp_txt.text = currentValue.ToString(2) + "/" + maxValue.ToString(2);
                        currentValueInOneBar.Subtract(offset);
                        // A step that empties the segment exactly refills the counter and moves
                        // down to the next segment.
                        if (currentValueInOneBar <= 0)
                        {
                            currentValueInOneBar = oneBarValue.Clone();
                            SubBar();
                        }
                        isPlayingAnim = false;
                        ChangeValue();
                    });
                }
            }
        }

        public void SubBar()
        {
            // One segment fewer. Both fills reset to full because the segment now shown starts
            // full.
            remainBarCount--;
            UpdateBarImgAndCountTxt();
            component.now_bar.fillAmount = 1f;
            component.trans_bar.fillAmount = 1f;
        }

        public void AddBar()
        {
            // One segment more. Both fills reset to empty because healing fills the new top
            // segment from the bottom.
            remainBarCount++;
            UpdateBarImgAndCountTxt();
            component.now_bar.fillAmount = 0f;
            component.trans_bar.fillAmount = 0f;
        }

        void UpdateBarImgAndCountTxt()
        {
            // A count below zero means every segment is spent: all bars are hidden and the count
            // text is cleared.
            if (remainBarCount < 0)
            {
                GameObjectUtil.SetActive(component.now_bar, false);
                GameObjectUtil.SetActive(component.next_bar, false);
                GameObjectUtil.SetActive(component.trans_bar, false);
                component.hp_bar_txt.text = string.Empty;
                return;
            }
            else if (remainBarCount == 0)
            {
                // Last segment: there is no next bar, a fixed final image is used, and no count is
                // shown.
                GameObjectUtil.SetActive(component.next_bar, false);
                LoadTex2d(UIAssetDefine.AtLoadBoss + "framebg_bossxuetiao_1.png", component.now_bar);
                component.hp_bar_txt.text = string.Empty;
            }
            else
            {
                // The next image wraps to the first entry. When only one segment lies beneath, the
                // next bar shows the final-segment image instead. The count shows as text such as
                // "x2".
                string nowImg = configImgs[ImgIndex];
                string nextImg = ImgIndex + 1 >= configImgs.Length ? configImgs[0] : configImgs[ImgIndex + 1];
                GameObjectUtil.SetActive(component.next_bar, true);
                LoadTex2d(UIAssetDefine.AtLoadBoss + nowImg, component.now_bar);
                if (remainBarCount == 1)
                {
                    LoadTex2d(UIAssetDefine.AtLoadBoss + "framebg_bossxuetiao_1.png", component.next_bar);
                }
                else
                {
                    LoadTex2d(UIAssetDefine.AtLoadBoss + nextImg, component.next_bar);
                }
                component.hp_bar_txt.text = "x" + remainBarCount;
            }
            // ImgIndex advances on every call that doesn't return early, whether the count went up
            // or down. With four images it cycles 0, 1, 2, 3, 0.
            ImgIndex = ImgIndex + 1 >= configImgs.Length ? 0 : ImgIndex + 1;
        }

        void KillTween()
        {
            if (tween != null)
            {
                // Kill(false) stops the tween without completing it, so its OnComplete callback
                // and value update don't run.
                tween.Kill(false);
                tween = null;
                isPlayingAnim = false;
            }
        }
        string[] configImgs;
        int ImgIndex;
        List<BigInt> hpList;
        int hpIndex;
        BigInt maxValue;
        int maxBarCount;
        BigInt valueMore;
        BigInt oneBarValue;
        BigInt lastBarValue;
        BigInt currentValueInOneBar;
        int remainBarCount;
        BigInt HpHurtTemp;

        BigInt currentValue;
        BigInt targetValue;

        Tween tween;
        /// <summary>
        /// Duration in seconds of each bar step tween.
        /// </summary>
        const float tweenSpeed = 0.25f;
        bool isPlayingAnim = false;

        void OnBossHpChange(object data)
        {
            if (monsterData == null)
            {
                return;
            }
            var change = data as MonsterHpChangeInfo;
            if (change == null)
            {
                return;
            }

            var hp = change.hpChange;
            // The comparison is against the bar monster's template id.
            if (change != null && change.id == monsterData.Db.id)
            {
                // The change is added to HpHurtTemp, then to targetValue. The pending sum is
                // cleared only when it actually moved targetValue, so a change that leaves it
                // equal is kept and joins the next one. Positive values raise the bar and negative
                // values lower it.
                HpHurtTemp.Add(hp);
                var beforeValue = targetValue.Clone();
                targetValue.Add(HpHurtTemp);
                if (targetValue != beforeValue)
                {
                    HpHurtTemp.Set(0,0);
                }
                // Clamp the target to the range 0 to maxValue so the animation never runs past
                // full or empty.
                if(targetValue > maxValue)
                {
                    targetValue = maxValue.Clone();
                }
                else if(targetValue < 0)
                {
                    targetValue.Set(0,0);
                }
                
                ChangeValue();
            }
        }

        private void ShowDirection()
        {
            arrowHead.SetActive(true);
            Singleton<Event.EventModule>.Ins.WatchEvent(EventUnityType.Update, ValidadeDirection);
        }

        private void HideDirection()
        {
            arrowHead.SetActive(false);
            Singleton<Event.EventModule>.Ins.RemoveEvent(EventUnityType.Update, ValidadeDirection);
        }

        private void ValidadeDirection()
        {
            // Called every frame between drag start and drag end to keep the arrow head placed.
            arrowHead.ValidatePosition(false);
        }
    }
}
