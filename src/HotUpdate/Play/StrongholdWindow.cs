/*
 * Drives the full-screen stronghold map screen: a zoomable, scrollable grid of strongholds, a
 * minimap, animated walk lines for moving teams, a live situation feed, currency counters and a
 * one-line chat preview. OnInited wires components, pools and buttons once. OnShow binds
 * StrongholdGridMgr, centres the map and rebuilds every view from StrongholdData and BagData.
 * OnHide stops the countdown and returns pooled items. Between OnRegister and OnUnRegister, global
 * events add lines and situation entries incrementally, and the per-frame Update event advances
 * walk lines.
 */
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using LitJson;
using Proto;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static HotUpdate.Play.ChatEnums;
using static UnityEngine.EventSystems.EventTrigger;

namespace HotUpdate.Play
{
    /// <summary>
    /// Window subclass; IsFullScreen and CrossClose are set in OnInited, not in the constructor.
    /// </summary>
    public class StrongholdWindow : Window
    {
        /// <summary>
        /// Holds the prefab's child references. It is null until OnInited builds it from Transform,
        /// so nothing that reads it may run earlier.
        /// </summary>
        public StrongholdComponent component;

        private ScrollRect scrollRect;
        private GameObject linePrefab;
        private MiniMapDrag miniMap;
        private SliderEX slider;
        /// <summary>
        /// Last zoom applied to the content's localScale. The add and reduce buttons step it by 0.2
        /// and clamp it to MIN_ZOOM..MAX_ZOOM, while the slider listener passes its value through
        /// unclamped.
        /// </summary>
        private float targetZoom = 1f;
        private const float ZOOM_SPEED = 1f;
        private const float MIN_ZOOM = 0.4f;
        private const float MAX_ZOOM = 1f;
        /// <summary>
        /// True while the side panels are folded away. OnBtnFold flips it after starting the
        /// matching tween.
        /// </summary>
        private bool isFold = false;
        /// <summary>
        /// Each sequence is non-null only while its tween is playing. Its final callback kills it
        /// and nulls it, and starting the opposite animation kills it early.
        /// </summary>
        private Sequence foldSequence;
        private Sequence unfoldSequence;

        /// <summary>
        /// Walk lines currently drawn. Each one comes from walkLinePool and goes back to it in
        /// OnUpdate once it ends or stops moving, or in OnHide.
        /// </summary>
        private List<StrongholdLine> lines = new List<StrongholdLine>();
        /// <summary>
        /// Situation entries shown in the live feed, kept in display order with the newest at index
        /// 0 (see SetSiblingIndex).
        /// </summary>
        private List<StrongholdSituationItem> situationItemList = new List<StrongholdSituationItem>();
        /// <summary>
        /// Minimap markers are reused across shows. The list only grows, and LoadMiniStronghold
        /// hides the surplus instead of destroying it.
        /// </summary>
        private List<StrongholdMiniMapItem> mapStronghold = new List<StrongholdMiniMapItem>();

        /// <summary>
        /// Belongs to this window instance. It is built in OnInited with this window's prefab
        /// and cleared in Destroy.
        /// </summary>
        private ObjectPool<StrongholdSituationItem> situationItemPool;
        /// <summary>
        /// Hidden template found under liveViewport. CreateSituationItem clones it and activates
        /// each clone.
        /// </summary>
        private GameObject situationItemPrefab;
        /// <summary>
        /// Pool for walk lines. On return, only the line's triangles are reset.
        /// </summary>
        private ObjectPool<StrongholdLine> walkLinePool;

        /// <summary>
        /// Most recent chat message received through Chat_Ok. The chat bar text itself is set by
        /// RefreshChat.
        /// </summary>
        private ChatItemData curChatData;
        private TextOutline chatOutLine;
        private EmojiText chatEmojiTxt;

        public StrongholdWindow()
        {
            // Only the prefab path is queued here. Components and listeners are created later in
            // OnInited.
            LoadViewPrefab("Stronghold/Stronghold.prefab");
        }

        /// <summary>
        /// Runs once per window instance. It builds the component wrapper, pools and listeners that
        /// OnShow and the event handlers depend on.
        /// </summary>
        protected override void OnInited()
        {
            base.OnInited();

            IsFullScreen = true;
            CrossClose = false;
            // Must come before every line below, because each of them reads a child reference from
            // component.
            component = new StrongholdComponent(Transform);

            // The WalkLine child under the map is used only as a template that CreateWalkLine
            // clones for each pooled line.
            linePrefab = component.map.transform.Find("WalkLine").gameObject;

            scrollRect = component.cellGrid.GetComponent<ScrollRect>();
            // Any scroll movement refreshes grid visibility and the minimap through
            // OnGridPositionChange.
            scrollRect.onValueChanged.AddListener(OnGridPositionChange);

            miniMap = component.mapIma.GetComponent<MiniMapDrag>();
            slider = component.slider.GetComponent<SliderEX>();
            slider.onValueChanged.AddListener(ZoomMap);

            situationItemPrefab = component.liveViewport.transform.Find("SituationItem").gameObject;
            // The pool creates items from the prefab clone and calls each item's own Take, Restore
            // and Destroy as items move in and out. This keeps item lifecycle logic inside
            // StrongholdSituationItem.
            situationItemPool = new ObjectPool<StrongholdSituationItem>(CreateSituationItem, onDestroy: (item) => item.Destroy(), onTake: (item) => item.Take(), onRestore: (item) => item.Restore());


            chatEmojiTxt = component.emojiText.GetComponent<EmojiText>();
            walkLinePool = new ObjectPool<StrongholdLine>(CreateWalkLine, onRestore: x => x.RestoreTriangles());
            InitBtnEvents();
        }

        /// <summary>
        /// Order matters here. Hero info is requested first. The grid manager is bound before
        /// SetStrongholdPos calls GetCell on it. Visible items and minimap scale are refreshed only
        /// after the content has been positioned on the current stronghold.
        /// </summary>
        protected override void OnShow()
        {
            base.OnShow();
            ManagedSingleton<StrongholdData>.Ins.GetAllHeroInfo();
            Singleton<StrongholdGridMgr>.Ins.SetBind(this, component);
            SetStrongholdPos(ManagedSingleton<StrongholdData>.Ins.CurStrongholdId);
            Singleton<StrongholdGridMgr>.Ins.UpdateVisibleItems();
            miniMap.UpdateContentScale();

            // Passing null hides the channel icon and empties both chat texts until a Chat_Ok
            // event arrives.
            RefreshChat(null);

            // Countdown runs once immediately and then every second until OnHide clears it.
            StartCountdown();
            RefreshState();
            LoadWalkLine();
            LoadCurrency();
            LoadSituationItem();
            LoadMiniStronghold();
        }

        /// <summary>
        /// Undoes what OnShow built. It stops the timer, unbinds the grid, unregisters minimap
        /// markers and returns every pooled situation item and walk line, so the next OnShow can
        /// rebuild from empty lists.
        /// </summary>
        protected override void OnHide()
        {
            // Removes the one-second loop added in StartCountdown, so Countdown does not keep
            // writing to a hidden window.
            Timer.Clear(Countdown);
            Singleton<StrongholdGridMgr>.Ins.Clear();
            // Markers stay in mapStronghold for reuse. Only their registration is dropped, and
            // LoadMiniStronghold re-registers the ones it uses.
            foreach (var cell in mapStronghold)
            {
                cell.OnUnRegister();
            }
            foreach (var item in situationItemList)
            {
                situationItemPool.Restore(item);
            }
            situationItemList.Clear();
            foreach (var line in lines)
            {
                walkLinePool.Restore(line);
            }
            lines.Clear();
            base.OnHide();
        }

        /// <summary>
        /// The null-conditional calls cover a window destroyed before OnInited created the pools.
        /// Pooled objects are cleared before base teardown.
        /// </summary>
        public override bool Destroy()
        {
            walkLinePool?.Clear();
            situationItemPool?.Clear();
            return base.Destroy();
        }

        /// <summary>
        /// Each watcher added here has a matching RemoveEvent in OnUnRegister. A handler added to
        /// one list and not the other would keep firing after close or be registered twice.
        /// </summary>
        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventUnityType.Update, OnUpdate);
            Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdTeamWalk, OnTeamWalk);
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_BagItemChange, OnBagItemChange);
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_CurrencyChange, OnCurrencyChange);
            Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdGoBackHome, OnGoBackHome);
            Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdActorHpChange, OnActorHpChange);
            Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdActorRevive, OnActorRevive);
            Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdActorDead, OnActorDead);
            Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdTeamSet, OnTeamSet);
            Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdTeamBack, OnTeamBack);
            Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdWalfEnd, OnWalfEnd);
            Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdFight, OnFightStart);
            Singleton<EventModule>.Ins.WatchEvent(EventId.StrongholdGuildTransfer, OnGuildTransfer);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Chat_Ok, OnChatOk);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.Update, OnUpdate);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdTeamWalk, OnTeamWalk);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_BagItemChange, OnBagItemChange);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_CurrencyChange, OnCurrencyChange);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdGoBackHome, OnGoBackHome);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdActorHpChange, OnActorHpChange);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdActorRevive, OnActorRevive);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdActorDead, OnActorDead);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdTeamSet, OnTeamSet);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdTeamBack, OnTeamBack);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdWalfEnd, OnWalfEnd);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdFight, OnFightStart);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.StrongholdGuildTransfer, OnGuildTransfer);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Chat_Ok, OnChatOk);

        }

        /// <summary>
        /// Fills static labels from localisation keys. Countdown later overwrites endTimeTxt and
        /// safeTimeTxt, not these labels.
        /// </summary>
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.mapTxt.text = Singleton<Lang>.Ins.Get("地图");
            component.reportLiveTxt.text = Singleton<Lang>.Ins.Get("实时战报");

            component.teamBtnTxt.text = Singleton<Lang>.Ins.Get("队伍");
            component.rankBtnTxt.text = Singleton<Lang>.Ins.Get("排行");
            component.situationBtnTxt.text = Singleton<Lang>.Ins.Get("战况");
            component.homeBtnTxt.text = Singleton<Lang>.Ins.Get("回城");
            component.localBtnTxt.text = Singleton<Lang>.Ins.Get("定位");
            component.ruleBtnTxt.text = Singleton<Lang>.Ins.Get("规则");
            component.watchingTxt.text = Singleton<Lang>.Ins.Get("观战中...");
            component.endTime.text = Singleton<Lang>.Ins.Get("剩余时间：");

            component.safeTime.text = Singleton<Lang>.Ins.Get("大本营保护时间：");

        }

        /// <summary>
        /// Button callbacks are assigned once, and assignment replaces any earlier handler. The
        /// quit button uses the base Close directly.
        /// </summary>
        private void InitBtnEvents()
        {
            component.addBtn.OnClickEvent = OnBtnAddMap;
            component.reduceBtn.OnClickEvent = OnBtnReduce;
            component.quitBtn.OnClickEvent = Close;
            component.foldBtn.OnClickEvent = OnBtnFold;
            component.localBtn.OnClickEvent = OnClickLocation;
            component.ruleBtn.OnClickEvent = OnClickRule;
            component.rankBtn.OnClickEvent = OnClickRank;
            component.situationBtn.OnClickEvent = OnClickSituation;
            component.teamBtn.OnClickEvent = OnClickTeam;
            component.homeBtn.OnClickEvent = OnClickHome;
            component.reviveBtn.OnClickEvent = OnClickRevive;
            component.energy.OnClickEvent = OnClickEnergy;
            component.currency1.OnClickEvent = OnClickCurrency1;
            component.currency2.OnClickEvent = OnClickCurrency2;
            component.chatBg_Btn.OnClickEvent = OnClickChat;
        }

        #region 实例化

        /// <summary>
        /// Factory for situationItemPool. The clone is activated because the template itself stays
        /// inactive in the prefab.
        /// </summary>
        private StrongholdSituationItem CreateSituationItem()
        {
            var go = GameObject.Instantiate(situationItemPrefab);
            go.SetActive(true);
            StrongholdSituationItem item = new StrongholdSituationItem(go);
            return item;
        }

        #endregion

        #region 刷新界面

        private void StartCountdown()
        {
            Countdown();
            Timer.Loop(1f, Countdown);
        }

        /// <summary>
        /// Remaining time is computed from the first entry of the activity's endTime and the server
        /// clock. For example, endTime[0]=1000 and server time 940 pass 60 to FormatTime3. Once the
        /// activity state is End, a fixed localised message is shown instead.
        /// </summary>
        private void Countdown()
        {
            if (ManagedSingleton<StrongholdData>.Ins.ActivityItem.State == EActivityState.End)
            {
                component.endTimeTxt.text = Singleton<Lang>.Ins.Get("活动已结束");
            }
            else
            {
                long tim = ManagedSingleton<StrongholdData>.Ins.ActivityItem.endTime[0] - Singleton<ServerTime>.Ins.Time;
                component.endTimeTxt.text = TimeUtil.FormatTime3(tim);
            }
            // The protection row is shown only while InSafeTime is true, and its timer counts down
            // to SafeEndTime.
            component.safeTime.gameObject.SetActive(ManagedSingleton<StrongholdData>.Ins.InSafeTime);
            if (ManagedSingleton<StrongholdData>.Ins.InSafeTime)
            {
                long time = ManagedSingleton<StrongholdData>.Ins.SafeEndTime - Singleton<ServerTime>.Ins.Time;
                component.safeTimeTxt.text = TimeUtil.FormatTime3(time);
            }
        }

        /// <summary>
        /// Sets the watching banner and revive button from current data. The actor events later
        /// refresh only the revive button.
        /// </summary>
        private void RefreshState()
        {
            component.watching.SetActive(ManagedSingleton<StrongholdData>.Ins.IsWatching);
            component.reviveBtn.SetActive(ManagedSingleton<StrongholdData>.Ins.HasReviveActor());
        }

        /// <summary>
        /// First hides every existing marker, then walks StrongholdDict and reuses marker i for the
        /// i-th stronghold, creating a new one only when the list is too short. With 5 markers and
        /// 3 strongholds, markers 0 to 2 are shown and 3 to 4 stay hidden.
        /// </summary>
        private void LoadMiniStronghold()
        {
            foreach (var item in mapStronghold)
            {
                item.SetActive(false);
            }
            int index = 0;
            foreach (var info in ManagedSingleton<StrongholdData>.Ins.StrongholdDict.Values)
            {
                // Count < index+1 means no marker exists yet at this index, so exactly one is
                // created and appended.
                if (mapStronghold.Count < index + 1)
                {
                    var go = new GameObject("Stronghold");
                    go.AddComponent<Image>();
                    go.transform.SetParent(component.mapIma.transform);
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                    mapStronghold.Add(new StrongholdMiniMapItem(this, go));
                }
                mapStronghold[index].SetActive(true);
                mapStronghold[index].OnRegister();
                // The stronghold's map position is converted into minimap coordinates by
                // MiniMapDrag.
                mapStronghold[index].SetData(info, (Vector3)miniMap.GetPosition(info.cell.GetMapPosition()));
                index++;
            }
        }

        /// <summary>
        /// Draws one line for each walk already in progress when the window opens. Walks that start
        /// later arrive through OnTeamWalk.
        /// </summary>
        private void LoadWalkLine()
        {
            foreach (var info in ManagedSingleton<StrongholdData>.Ins.WalkInfoList)
            {
                AddLine(info);
            }
        }

        /// <summary>
        /// Takes a pooled line, builds it for the walk and tracks it in lines so that OnUpdate can
        /// move it and later return it. OnTeamWalk passes loadMask as true, while the initial load
        /// uses the default false.
        /// </summary>
        private void AddLine(StrongholdWalkInfo walkInfo, bool loadMask = false)
        {
            StrongholdLine line = walkLinePool.Take();
            line.CreateLine(walkInfo, loadMask);
            lines.Add(line);
        }

        /// <summary>
        /// The energy bar fill is the current energy divided by strongpoint_energy. With 30 energy
        /// and a cap of 60, the fill is 0.5. Item id 26 supplies the energy icon, and
        /// OnCurrencyChange treats the same id as energy.
        /// </summary>
        private void LoadCurrency()
        {
            int energy = ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.StrongholdEnergy).ToInt();
            float progress = (float)energy / ManagedSingleton<StrongholdData>.Ins.Db.strongpoint_energy;
            component.progress.fillAmount = progress;
            component.energyCount.text = energy.ToString();
            // Icons are looked up by item id in BagData's item table and loaded from the item
            // atlas path.
            var dbBase = ManagedSingleton<BagData>.Ins.GetItemBaseDB(26);
            LoadTex2d(UIAssetDefine.AtLoadItem + dbBase.icon, component.energyIcon);

            component.currency1Count.text = ManagedSingleton<BagData>.Ins.GetValuesStr(CurrencyType.GoldBound);
            dbBase = ManagedSingleton<BagData>.Ins.GetItemBaseDB(1);
            LoadTex2d(UIAssetDefine.AtLoadItem + dbBase.icon, component.currency1Icon);

            // The third counter shows the bag count of costItemId, so it changes through
            // View_BagItemChange, not through currency events.
            component.currency2Count.text = ManagedSingleton<BagData>.Ins.GetBagItemCount(ManagedSingleton<StrongholdData>.Ins.costItemId).ToString();
            dbBase = ManagedSingleton<BagData>.Ins.GetItemBaseDB(ManagedSingleton<StrongholdData>.Ins.costItemId);
            LoadTex2d(UIAssetDefine.AtLoadItem + dbBase.icon, component.currency2Icon);
        }

        /// <summary>
        /// Rebuilds the feed on show. A stronghold of one's own can add a Garrison entry and an
        /// EnemyStrike entry. Any other stronghold adds an Attack entry when a fight lists this
        /// hero as attacker. No duplicate check is needed here because OnHide emptied
        /// situationItemList.
        /// </summary>
        private void LoadSituationItem()
        {
            foreach (var info in ManagedSingleton<StrongholdData>.Ins.StrongholdDict.Values)
            {
                if (info.IsSelf)
                {
                    //如果这是我的据点
                    //如果我被打去驻防了
                    if (info.garrisonList.Exists(x => Extensions.IsSame(GlobalModule.SelfData.HeroId, x.Id)))
                    {
                        CreateSituation(info, ESituationType.Garrison);
                    }
                    //如果有人打我
                    if (info.attackList.Count > 0 || info.fightList.Count > 0)
                    {
                        CreateSituation(info, ESituationType.EnemyStrike);
                    }
                }
                else
                {
                    //如果我打了人
                    if (info.fightList.Exists(x => Extensions.IsSame(GlobalModule.SelfData.HeroId, x.attackInfo.Id)))
                    {
                        CreateSituation(info, ESituationType.Attack);
                    }
                }
            }
        }

        /// <summary>
        /// Compares by reference with the StrongholdInfo object. The event handlers use this to
        /// avoid adding a second entry of the same type for the same stronghold.
        /// </summary>
        private bool CheckHasSituation(StrongholdInfo info, ESituationType type)
        {
            return situationItemList.Exists(x => x.info == info && x.type == type);
        }

        /// <summary>
        /// The item is parented under liveContent and filled before SetSiblingIndex places it both
        /// on screen and in situationItemList.
        /// </summary>
        private void CreateSituation(StrongholdInfo info, ESituationType type)
        {
            var item = situationItemPool.Take();
            item.SetParent(component.liveContent.transform);
            item.SetData(this, info, type);
            SetSiblingIndex(item);
        }

        /// <summary>
        /// Called from outside this class, by the item itself through the window reference given in
        /// SetData, to drop it from the feed and return it to the pool.
        /// </summary>
        public void RemoveSituation(StrongholdSituationItem item)
        {
            situationItemList.Remove(item);
            situationItemPool.Restore(item);
        }

        /// <summary>
        /// The loop exits on its first pass. A non-empty list therefore gets the new item at
        /// position 0 and sibling index 0, so it shows first, while an empty list simply appends
        /// it.
        /// </summary>
        private void SetSiblingIndex(StrongholdSituationItem item)
        {
            int index = -1;
            for (int i = 0; i < situationItemList.Count; i++)
            {
                index = i;
                item.SetSiblingIndex(i);
                break;
            }
            if (index != -1)
            {
                situationItemList.Insert(index, item);
            }
            else
            {
                situationItemList.Add(item);
            }
        }

        /// <summary>
        /// Centres the scroll content on a cell by negating its local position scaled by the
        /// content's current zoom. A cell at (200,-100) with scale 0.5 gives an anchoredPosition of
        /// (-100,50).
        /// </summary>
        public void SetStrongholdPos(int strongholdId)
        {
            Vector2 pos = Singleton<StrongholdGridMgr>.Ins.GetCell(strongholdId).GetLocalPosition();
            float scale = component.content.transform.localScale.x;
            Vector2 localPosition = new Vector2(-pos.x * scale, -pos.y * scale);
            scrollRect.content.anchoredPosition = localPosition;
        }

        /// <summary>
        /// Uses the same offset as SetStrongholdPos but tweens the content's localPosition over
        /// 0.1s instead of setting anchoredPosition directly.
        /// </summary>
        public void MoveToStronghold(int strongholdId)
        {
            Vector2 pos = Singleton<StrongholdGridMgr>.Ins.GetCell(strongholdId).GetLocalPosition();
            float scale = component.content.transform.localScale.x;
            Vector2 localPosition = new Vector2(-pos.x * scale, -pos.y * scale);

            component.content.transform.DOLocalMove(localPosition, 0.1f);
        }

        /// <summary>
        /// Factory for walkLinePool. Each line gets this window, the content RectTransform, the
        /// shared line parent and its own clone of the WalkLine template.
        /// </summary>
        private StrongholdLine CreateWalkLine()
        {
            StrongholdLine line = new StrongholdLine(this, component.content.GetComponent<RectTransform>(), 
                component.line, GameObject.Instantiate(linePrefab));
            return line;
        }

        #endregion

        #region Update
        /// <summary>
        /// Iterates backwards because finished lines are removed during the loop, so the indices
        /// still to be visited do not shift. A line that has ended, or whose walk is no longer
        /// moving, goes back to the pool. The others update their player position every frame.
        /// </summary>
        private void OnUpdate()
        {
            for (int i = lines.Count - 1; i >= 0; i--)
            {
                var line = lines[i];
                if (line.IsEnd)
                {
                    //结算完成
                    lines.Remove(line);
                    walkLinePool.Restore(line);
                    continue;
                }
                if (!line.walkInfo.isMoving)
                {
                    lines.Remove(line);
                    walkLinePool.Restore(line);
                    continue;
                }
                line.UpdatePlayerPosition();
            }
        }

        /// <summary>
        /// Scrolling changes which cells are in view, so the grid's visible set and the minimap
        /// frame are both recomputed.
        /// </summary>
        private void OnGridPositionChange(Vector2 v2)
        {
            Singleton<StrongholdGridMgr>.Ins.UpdateVisibleItems();
            miniMap.UpdateMiniMap();
        }
        #endregion

        #region 按钮事件

        /// <summary>
        /// Steps the zoom up by 0.2 and clamps it before applying. From 1.0, 1.2 is clamped to
        /// MAX_ZOOM (1.0), so the scale stays unchanged.
        /// </summary>
        private void OnBtnAddMap()
        {
            float value = targetZoom + 0.2f;
            slider.value = value;
            ZoomMap(ZoomClamp(value));
        }

        /// <summary>
        /// From 0.5, 0.3 is clamped to MIN_ZOOM (0.4).
        /// </summary>
        private void OnBtnReduce()
        {
            float value = targetZoom - 0.2f;
            slider.value = value;
            ZoomMap(ZoomClamp(value));
        }

        /// <summary>
        /// Slider listener and button target. It scales the content uniformly, then refreshes
        /// visible cells and the minimap so they match the new scale.
        /// </summary>
        private void ZoomMap(float value)
        {
            targetZoom = value;
            component.content.transform.localScale = Vector3.one * targetZoom;
            Singleton<StrongholdGridMgr>.Ins.UpdateVisibleItems();
            miniMap.UpdateContentScale();
        }

        private float ZoomClamp(float value)
        {
            return Mathf.Clamp(value, MIN_ZOOM, MAX_ZOOM);
        }

        /// <summary>
        /// Toggles the panels with 0.3s tweens. Folding moves group up and left, right and slider
        /// outward. Unfolding moves them back to fixed positions. Any animation still running in
        /// the other direction is killed first, so the two never fight over the same transforms.
        /// </summary>
        private void OnBtnFold()
        {
            if (!isFold)
            {
                //如果之前有展开动画正在播放
                if (unfoldSequence != null)
                {
                    unfoldSequence.Kill();
                    unfoldSequence = null;
                }

                // SetAutoKill(false) keeps the sequence alive after it completes. The appended
                // callback then kills it and clears the field, which lets the null checks tell
                // whether an animation is still running.
                foldSequence = DOTween.Sequence().SetAutoKill(false);
                foldSequence.Append(component.group.transform.DOLocalMoveY(150, 0.3f))
                    .Join(component.left.transform.DOLocalMoveX(-550, 0.3f))
                    .Join(component.right.transform.DOLocalMoveX(480, 0.3f))
                    .Join(component.slider.transform.DOLocalMoveX(310, 0.3f)).AppendCallback(() =>
                    {
                        foldSequence.Kill();
                        foldSequence = null;
                    });
            }
            else
            {
                // Unfolding resets the slider to full zoom.
                slider.value = MAX_ZOOM;


                //如果之前有折叠动画正在播放
                if (foldSequence != null)
                {
                    foldSequence.Kill();
                    foldSequence = null;
                }

                //展开动画
                unfoldSequence = DOTween.Sequence().SetAutoKill(false);
                unfoldSequence.Append(component.group.transform.DOLocalMoveY(0, 0.3f))
                    .Join(component.left.transform.DOLocalMoveX(-240, 0.3f))
                    .Join(component.right.transform.DOLocalMoveX(290, 0.3f))
                    .Join(component.slider.transform.DOLocalMoveX(450, 0.3f)).AppendCallback(() =>
                    {
                        unfoldSequence.Kill();
                        unfoldSequence = null;
                    });
            }
            // Flipped after the tween starts, so each click alternates fold and unfold even if the
            // previous animation has not finished.
            isFold = !isFold; //切换状态
        }

        /// <summary>
        /// While watching, only a tip is shown. Otherwise, if this hero has a walk line drawn, the
        /// map jumps to the line's current point. If not, it tweens to the current stronghold.
        /// </summary>
        private void OnClickLocation()
        {
            if (ManagedSingleton<StrongholdData>.Ins.IsWatching)
                TipsUtils.OpenLangTips("观战中...");
            else
            {
                foreach (var line in lines)
                {
                    if (Extensions.IsSame(GlobalModule.SelfData.HeroId, line.walkInfo.hero.Id))
                    {
                        // Negating the line's position centres it in the viewport, the same idea
                        // as SetStrongholdPos but without applying the zoom scale.
                        scrollRect.content.anchoredPosition = -line.GetCurPosition();
                        return;
                    }
                }
                MoveToStronghold(ManagedSingleton<StrongholdData>.Ins.CurStrongholdId);
            }
        }
        private void OnClickRule()
        {
            Singleton<WindowManager>.Ins.Open<StrongholdRuleWindow>(UIRootType.PopUI);
        }

        private void OnClickRank()
        {
            Singleton<WindowManager>.Ins.Open<StrongholdRankWindow>(UIRootType.UI, false);
        }

        private void OnClickSituation()
        {
            if (ManagedSingleton<StrongholdData>.Ins.ActivityItem.State == EActivityState.End)
            {
                TipsUtils.OpenLangTips("活动已结束");
            }
            else
            {
                Singleton<WindowManager>.Ins.Open<StrongholdSituationWindow>(UIRootType.UI);
            }
        }

        private void OnClickTeam()
        {
            if (ManagedSingleton<StrongholdData>.Ins.IsWatching)
            {
                TipsUtils.OpenLangTips("观战中...");
                return;
            }
            Singleton<WindowManager>.Ins.Open<StrongholdTeamManageWindow>(UIRootType.UI);
        }

        /// <summary>
        /// Checks in order: activity ended, watching, then already at base. A hero that is not
        /// walking and whose current stronghold is the original one is already home. Otherwise a
        /// confirmation popup sends the team-back request.
        /// </summary>
        private void OnClickHome()
        {
            if (ManagedSingleton<StrongholdData>.Ins.ActivityItem.State == EActivityState.End)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("活动已结束"));
            }
            else if (ManagedSingleton<StrongholdData>.Ins.IsWatching)
            {
                TipsUtils.OpenLangTips("观战中...");
            }
            else if (!ManagedSingleton<StrongholdData>.Ins.IsWalking && ManagedSingleton<StrongholdData>.Ins.CurStrongholdId == ManagedSingleton<StrongholdData>.Ins.OriginalStronghold.db.id)
            {
                TipsUtils.OpenLangTips("当前已在大本营");
            }
            else
            {
                TipsUtils.OpenPopView(Singleton<Lang>.Ins.Get("回城不消耗体力，是否现在回大本营"), () =>
                {
                    // While walking, the request targets the last node of this hero's walk path.
                    // When no walk is found for the hero, nothing is sent. When not walking, the
                    // current stronghold is used.
                    if (ManagedSingleton<StrongholdData>.Ins.IsWalking)
                    {
                        var line = ManagedSingleton<StrongholdData>.Ins.WalkInfoList.Find(x => Extensions.IsSame(GlobalModule.SelfData.HeroId, x.hero.Id));
                        if (line != null)
                        {
                            var path = line.path;
                            BaseRequester<StrongholdRequester>.Ins.OnStrongholdTeamBack(path[path.Count - 1].info.db.id, true);
                        }
                    }
                    else
                    {
                        BaseRequester<StrongholdRequester>.Ins.OnStrongholdTeamBack(ManagedSingleton<StrongholdData>.Ins.CurStrongholdId, true);
                    }
                }, null, Singleton<Lang>.Ins.Get("回大本营"), "取消", "提示", true);
            }
        }

        private void OnClickRevive()
        {
            if (ManagedSingleton<StrongholdData>.Ins.IsWatching)
                TipsUtils.OpenLangTips("观战中...");
            else
                Singleton<WindowManager>.Ins.Open<StrongholdReviveWindow>(UIRootType.PopUI);
        }

        private void OnClickEnergy()
        {
            TipsUtils.OpenCommonItemPop(26);
        }

        private void OnClickCurrency1()
        {
            TipsUtils.OpenCommonItemPop(1);
        }

        private void OnClickCurrency2()
        {
            TipsUtils.OpenCommonItemPop(ManagedSingleton<StrongholdData>.Ins.costItemId);
        }
        #endregion

        #region 事件回调

        /// <summary>
        /// The payload is expected to be a list of changed item ids. The counter is re-read only
        /// when costItemId is among them.
        /// </summary>
        private void OnBagItemChange(object data = null)
        {
            List<int> itemIdList = data as List<int>;
            if (itemIdList.Contains(ManagedSingleton<StrongholdData>.Ins.costItemId))
            {
                component.currency2Count.text = ManagedSingleton<BagData>.Ins.GetBagItemCount(ManagedSingleton<StrongholdData>.Ins.costItemId).ToString();
            }
        }
        /// <summary>
        /// The payload is a currency type id. 26 refreshes the energy bar and count using the same
        /// formula as LoadCurrency, and 1 refreshes the first currency text. Other ids are ignored.
        /// </summary>
        private void OnCurrencyChange(object data)
        {
            int type = (int)data;
            if (type == 26)
            {
                //体力
                int energy = ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.StrongholdEnergy).ToInt();
                float progress = (float)energy / ManagedSingleton<StrongholdData>.Ins.Db.strongpoint_energy;
                component.progress.fillAmount = progress;
                component.energyCount.text = energy.ToString();
            }
            else if (type == 1)
            {
                //金币
                component.currency1Count.text = ManagedSingleton<BagData>.Ins.GetValuesStr(CurrencyType.GoldBound);
            }

        }

        /// <summary>
        /// Hp change, revive and death all recompute whether any actor can be revived, which sets
        /// the revive button's visibility.
        /// </summary>
        private void OnActorHpChange()
        {
            component.reviveBtn.SetActive(ManagedSingleton<StrongholdData>.Ins.HasReviveActor());
        }

        private void OnActorRevive()
        {
            component.reviveBtn.SetActive(ManagedSingleton<StrongholdData>.Ins.HasReviveActor());
        }

        private void OnActorDead()
        {
            component.reviveBtn.SetActive(ManagedSingleton<StrongholdData>.Ins.HasReviveActor());
        }

        /// <summary>
        /// Tweens the map back to whatever CurStrongholdId holds when the event fires.
        /// </summary>
        private void OnGoBackHome()
        {
            MoveToStronghold(ManagedSingleton<StrongholdData>.Ins.CurStrongholdId);
        }

        /// <summary>
        /// A new walk is drawn with loadMask set to true, unlike walks loaded on show.
        /// </summary>
        private void OnTeamWalk(object data)
        {
            StrongholdWalkInfo info = data as StrongholdWalkInfo;
            AddLine(info, true);
        }

        /// <summary>
        /// The payload is a stronghold id. A Garrison entry is added only for one's own stronghold
        /// that lists this hero as garrison, and only if no such entry already exists.
        /// </summary>
        private void OnTeamSet(object data)
        {
            var stronghold = ManagedSingleton<StrongholdData>.Ins.GetStronghold((int)data);
            if (stronghold.IsSelf)
            {
                //如果我被打去驻防了
                if (stronghold.garrisonList.Exists(x => Extensions.IsSame(GlobalModule.SelfData.HeroId, x.Id)) && !CheckHasSituation(stronghold, ESituationType.Garrison))
                {
                    CreateSituation(stronghold, ESituationType.Garrison);
                }
            }
        }

        private void OnTeamBack(object data)
        {
        }

        /// <summary>
        /// When a walk ends at one's own stronghold that now has attackers or fights, an
        /// EnemyStrike entry is added once per stronghold.
        /// </summary>
        private void OnWalfEnd(object data)
        {
            var stronghold = ManagedSingleton<StrongholdData>.Ins.GetStronghold((int)data);
            //如果这是我的据点
            if (stronghold.IsSelf)
            {
                //如果有人打我
                if (stronghold.attackList.Count > 0 || stronghold.fightList.Count > 0)
                {
                    //如果已经存在这个item
                    if (!CheckHasSituation(stronghold, ESituationType.EnemyStrike))
                    {
                        CreateSituation(stronghold, ESituationType.EnemyStrike);
                    }
                }
            }
        }

        /// <summary>
        /// A fight at another side's stronghold adds an Attack entry when this hero is the attacker
        /// in one of its fights, with no duplicate entry allowed.
        /// </summary>
        private void OnFightStart(object data)
        {
            var stronghold = ManagedSingleton<StrongholdData>.Ins.GetStronghold((int)data);
            if (!stronghold.IsSelf)
            {
                //如果我打了人
                if (stronghold.fightList.Exists(x => Extensions.IsSame(GlobalModule.SelfData.HeroId, x.attackInfo.Id)) && !CheckHasSituation(stronghold, ESituationType.Attack))
                {
                    CreateSituation(stronghold, ESituationType.Attack);
                }
            }
        }

        /// <summary>
        /// The payload is a stronghold id. Only a transfer of the original stronghold while
        /// watching reacts: the watching banner is shown and this hero's walk, if one exists, is
        /// told to arrive.
        /// </summary>
        private void OnGuildTransfer(object data)
        {
            //移交
            if ((int)data == ManagedSingleton<StrongholdData>.Ins.OriginalStronghold.db.id && ManagedSingleton<StrongholdData>.Ins.IsWatching)
            {
                component.watching.SetActive(true);
                var line = ManagedSingleton<StrongholdData>.Ins.WalkInfoList.Find(x => Extensions.IsSame(GlobalModule.SelfData.HeroId, x.hero.Id));
                if (line != null)
                {
                    line.Arrive();
                }
            }
        }

        #endregion

        //打开聊天
        private void OnClickChat()
        {
            // Selects the channel and marks the request as coming from the main view before
            // opening ChatWindow, which reads these fields from ChatData.
            ManagedSingleton<ChatData>.Ins.slData.isMain = true;
            ManagedSingleton<ChatData>.Ins.selChannelType = ChatEnums.ChatChannelType.bangpai;
            Singleton<WindowManager>.Ins.Open<ChatWindow>(UIRootType.PopUI, true);
        }
        private void OnChatOk(object data)
        {
            var chatData = data as ChatItemData;
            curChatData = chatData;
            RefreshChat(chatData);
        }
        /// <summary>
        /// A null message clears the bar. Otherwise, the channel icon, name and colour come from
        /// ChatTypeImgPath for the message's channel. The text is the content, prefixed with
        /// "name:" when a player name exists.
        /// </summary>
        private void RefreshChat(ChatItemData info)
        {
            if (info == null)
            {
                component.channelIcon.SetActive(false);
                chatEmojiTxt.text = "";
                component.channelTxt.text = "";
                return;
            }

            component.channelIcon.SetActive(true);
            ChatUseKeys.MainViewChatStrc vo = ChatUseKeys.ChatTypeImgPath[info.channel];
            LoadTex2d(UIAssetDefine.AtLoadMainIcon + vo.icon, component.channelIcon);

            string content = info.content;

            if (info.itemType == ChatViewType.systemBroad || info.itemType == ChatViewType.systemBroadSelf)
            {
                // Broadcast-type content is a '='-separated list of ints. The first value selects
                // the broadcast table row, and ChatData builds the text from that row.
                int[] strArr = content.ToIntArr('=');
                ChatSystemBroadDB db = ManagedSingleton<ChatData>.Ins.GetchatSystemBroadDb(strArr[0]);
                content = ManagedSingleton<ChatData>.Ins.GetSystemBoardDes(info, db);
            }
            if (info.itemType == ChatViewType.itemTemplateZM || info.itemType == ChatViewType.itemTemplateZMSelf)
            {
                // For this template type, field 0 picks the broadcast row, field 1 the scene used
                // to look up the team stage, and field 3 is passed into the formatted description.
                int[] strArr = content.ToIntArr('=');
                ChatSystemBroadDB db = ManagedSingleton<ChatData>.Ins.GetchatSystemBroadDb(strArr[0]);
                TeamMountainDB teamDB = ManagedSingleton<TeamData>.Ins.GetLayerDBBySceneId(strArr[1]);
                content = string.Format(Singleton<Lang>.Ins.DBGet(db.desc), Singleton<Lang>.Ins.DBGet(teamDB.StageName), teamDB.stage, strArr[3], 3);
            }

            if (string.IsNullOrEmpty(info.playerName))
            {
                chatEmojiTxt.text = content;
            }
            else
            {
                chatEmojiTxt.text = info.playerName + ":" + content;
            }

            // The channel label is localised from the table entry's name key, and its colour is
            // parsed from the entry's hex string.
            component.channelTxt.text = Singleton<Lang>.Ins.Get(vo.name);
            component.channelTxt.color = ColorUtil.HexToColor(vo.color);
        }
    }
}
