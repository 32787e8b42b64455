/*
 * Full-screen map window for hire buildings. OnShow reads every HireInfo, refreshes the level and
 * treasure bars, binds one pooled HireBuildingItem per info and sets the default zoom and focus. A
 * per-frame Update event drives mouse drag panning and wheel zoom unless SetUpdate paused it or a
 * forced guide is running. Wheel, slider and plus/minus buttons all end in ZoomMap(float), which
 * scales the map, re-clamps its position and shows or hides building details when targetZoom
 * crosses criticalValue. Server replies arrive as events that refresh the bars, the get-all button
 * or the buildings.
 */
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class HireWindow : Window
    {
        public HireComponent component;

        public RectTransform mapRect;  // 地图Image的RectTransform组件
        /// <summary>
        /// Pool kept across shows; LoadHireBuild only grows it and hides spare items instead of
        /// destroying them.
        /// </summary>
        private List<HireBuildingItem> buildingItems = new List<HireBuildingItem>();

        private SliderEX slider;

        private List<HireInfo> hireInfos;

        /// <summary>
        /// Template cloned for each new building item, taken from the map's "Building" child.
        /// </summary>
        private GameObject buildingItemObj;

        public ToggleGroupEX ToggleGroupEX { get; private set; }

        private Sequence HDSequence;

        /// <summary>
        /// True between a left-button press and release seen by MoveMap; SetUpdate clears it so a
        /// drag does not resume after a pause.
        /// </summary>
        private bool isMouseDown;

        /// <summary>
        /// Gate for OnUpdate; false while the slider handle is held or the prize popup is open.
        /// </summary>
        private bool isUpdate = true;
        private bool isSilderDown;
        private Vector3 lastPosition;

        // 定义地图平移和缩放的范围和速度
        private const float MOVE_SPEED = 40f;
        private const float ZOOM_SPEED = 1f;
        /// <summary>
        /// Current map scale and the base for wheel and button steps; SetDefultMap resets it to 0.8
        /// on each show.
        /// </summary>
        private float targetZoom = 1.1f;
        /// <summary>
        /// Scale above which building details are shown; at exactly 1.2 they stay hidden.
        /// </summary>
        private float criticalValue = 1.2f;
        private const float MIN_ZOOM = 0.7f;
        private const float MAX_ZOOM = 1.5f;

        /// <summary>
        /// Records whether details are shown, so ZoomMap calls DoShowBuilds or DoHideBuilds only
        /// when the threshold is crossed.
        /// </summary>
        private bool isShowBuild = false;

        public HireWindow()
        {
            LoadViewPrefab("Hire/Hire.prefab");
        }

        public void SetUpdate(bool isUpdate)
        {
            this.isUpdate = isUpdate;
            this.isMouseDown = false;
        }

        /// <summary>
        /// component must exist before the slider, map and buttons are looked up. The slider
        /// listener binds to ZoomMap(float), so a dragged value goes straight to the scale.
        /// </summary>
        protected override void OnInited()
        {
            base.OnInited();

            IsFullScreen = true;

            component = new HireComponent(Transform);

            mapRect = component.map.GetComponent<RectTransform>();

            slider = component.slider.GetComponent<SliderEX>();
            slider.onValueChanged.AddListener(ZoomMap);
            buildingItemObj = component.map.transform.Find("Building").gameObject;

            ToggleGroupEX = component.buildings.GetComponent<ToggleGroupEX>();

            InitBtnEvents();
        }

        /// <summary>
        /// hireInfos is loaded before LoadHireBuild uses it, and SetDefultMap runs last because it
        /// reads the bound items' hireInfo.
        /// </summary>
        protected override void OnShow()
        {
            base.OnShow();

            hireInfos = ManagedSingleton<HireData>.Ins.GetAllHireInfo();
            RefreshCom();
            LoadHireBuild();
            SetDefultMap();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();

            component.getAllTxt.text = Singleton<Lang>.Ins.Get("全部领取");
            component.treasureGetTxt.text = Singleton<Lang>.Ins.Get("领取");
        }

        protected override void OnRegister()
        {
            base.OnRegister();

            Singleton<EventModule>.Ins.WatchEvent(EventUnityType.Update, OnUpdate);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Hire_Prize_Get_Ok, HirePrizeGetOk);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Hire_Prize_All_Get_Ok, HirePrizeGetAllOk);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Hire_Treasure_Open_Ok, HireTreasureOpenOk);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Hire_Prize_Time_Put, HirePrizeTimePut);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Hire_Level_Change_Ok, HireRefresh);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();

            Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.Update, OnUpdate);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Hire_Prize_Get_Ok, HirePrizeGetOk);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Hire_Prize_All_Get_Ok, HirePrizeGetAllOk);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Hire_Treasure_Open_Ok, HireTreasureOpenOk);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Hire_Prize_Time_Put, HirePrizeTimePut);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Hire_Level_Change_Ok, HireRefresh);
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();

            // OnUnRegisterHD releases these same two IDs.
            Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID(54L, 0L, 0L, 1L), component.getAllHD.gameObject);
            Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID(54L, 0L, 0L, 0L), component.treasureGetHD.gameObject);
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();

            Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID(54L, 0L, 0L, 1L));
            Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID(54L, 0L, 0L, 0L));
        }

        /// <summary>
        /// Items are cleared but stay in buildingItems for reuse on the next OnShow.
        /// </summary>
        protected override void OnHide()
        {
            base.OnHide();

            foreach (var item in buildingItems)
            {
                item.OnClear();
            }

            if (HDSequence != null)
            {
                HDSequence.Kill();
                HDSequence = null;
            }
        }

        public void InitBtnEvents()
        {
            //监测缩放条状态
            slider.OnClickDownEvent = delegate ()
            {
                SetUpdate(false);
            };
            slider.OnClickUpEvent = delegate ()
            {
                SetUpdate(true);
            };

            component.quitBtn.OnClickEvent = Close;
            component.getAllBtn.OnClickEvent = OnBtnGetAll;
            component.addBtn.OnClickEvent = OnBtnAddMap;
            component.reduceBtn.OnClickEvent = OnBtnReduce;
            component.treasureInfoBtn.OnClickEvent = OnBtnInfo;
            component.treasureGetBtn.OnClickEvent = OnBtntreasureGet;
        }

        /// <summary>
        /// Below max level the exp bar is Exp over the next level's exp, e.g. 300 of 1200 gives
        /// 0.25. The treasure bar uses the current level's expCost, and the claim button shows only
        /// when progress is above 1, so 500 of 500 keeps it hidden.
        /// </summary>
        private void RefreshCom()
        {
            component.levelTxt.text = string.Format("{0}", ManagedSingleton<HireData>.Ins.Level);
            if (ManagedSingleton<HireData>.Ins.Level == ManagedSingleton<HireData>.Ins.MaxLevel)
            {
                component.expBarTxt.text = Singleton<Lang>.Ins.Get("满");
                component.expBarIma.fillAmount = 1f;
            }
            else
            {
                int targetExp = DB.Get<HireLevelDB>(ManagedSingleton<HireData>.Ins.Level + 1).exp;
                component.expBarTxt.text = BigInt.ToString(ManagedSingleton<HireData>.Ins.Exp, 0, 2, false) + "/" + BigInt.ToString(targetExp, 0, 2, false);
                component.expBarIma.fillAmount = (float)ManagedSingleton<HireData>.Ins.Exp / targetExp;
            }
            int targetExp2 = DB.Get<HireLevelDB>(ManagedSingleton<HireData>.Ins.Level).expCost;
            component.treasureBarTxt.text = BigInt.ToString(ManagedSingleton<HireData>.Ins.TreasureExp, 0, 2, false) + "/" + BigInt.ToString(targetExp2, 0, 2, false);
            float treasureProgress = (float)ManagedSingleton<HireData>.Ins.TreasureExp / targetExp2;
            component.treasureBarIma.fillAmount = treasureProgress;
            GameObjectUtil.SetActive(component.treasureGetBtn.gameObject, treasureProgress > 1);

            RefreshGetAllBtn();
        }

        /// <summary>
        /// The count label is updated only when the count is positive; at zero the button turns
        /// gray and the label is left as it was.
        /// </summary>
        private void RefreshGetAllBtn()
        {
            int count = ManagedSingleton<HireData>.Ins.GetHasPrizeCount();
            if (count > 0)
            {
                component.getAllBtn.SetDefault();
                component.count.text = string.Format("{0}", count);
            }
            else
            {
                component.getAllBtn.SetGray(true);
            }
        }

        /// <summary>
        /// All items are hidden first, then slot i reuses the pooled item or clones the template,
        /// and gets a 1-based index. Example: 3 pooled and 5 infos clone 2 items; 5 pooled and 3
        /// infos leave the last 2 hidden.
        /// </summary>
        private void LoadHireBuild()
        {
            for (int i = 0; i < buildingItems.Count; i++)
            {
                buildingItems[i].SetActive(false);
            }

            for (int i = 0; i < hireInfos.Count; i++)
            {
                if (buildingItems.Count < i + 1)
                {
                    GameObject obj = GameObject.Instantiate(buildingItemObj, component.buildings.transform);
                    buildingItems.Add(new HireBuildingItem(this, obj.transform));
                }
                buildingItems[i].SetData(hireInfos[i], i + 1);
            }
        }

        private void DoShowBuilds()
        {
            foreach (var item in buildingItems)
            {
                item.DoShow();
            }
            isShowBuild = true;
        }

        private void DoHideBuilds()
        {
            foreach (var item in buildingItems)
            {
                item.DoHide();
            }
            isShowBuild = false;
        }

        /// <summary>
        /// lastPosition moves every frame, so dis is the per-frame mouse delta. A 10-pixel move at
        /// a deltaTime of 0.02 shifts the map 10 × 40 × 0.02 = 8 units before clamping.
        /// </summary>
        private void MoveMap()
        {
            if (Input.GetMouseButtonDown(0))
            {
                isMouseDown = true;
                lastPosition = Input.mousePosition;
            }

            if (Input.GetMouseButtonUp(0))
            {
                isMouseDown = false;
            }

            if (isMouseDown)
            {
                Vector3 position = Input.mousePosition;
                Vector2 dis = position - lastPosition;
                lastPosition = position;

                Vector2 target = mapRect.anchoredPosition + dis * MOVE_SPEED * Time.deltaTime;
                mapRect.anchoredPosition = MoveClamp(target);
            }
        }

        /// <summary>
        /// Each wheel unit adds ZOOM_SPEED. Example: 1.1 plus a scroll of 0.1 gives 1.2, which is
        /// still not above criticalValue. The slider gets the unclamped target, and ZoomMap gets
        /// the clamped one.
        /// </summary>
        private void ZoomMap()
        {
            float scrollValue = Input.GetAxis("Mouse ScrollWheel");

            if (scrollValue != 0)
            {
                float target = this.targetZoom + scrollValue * ZOOM_SPEED;
                this.slider.value = target;
                ZoomMap(ZoomClamp(target));
            }
        }

        /// <summary>
        /// Position is re-clamped after scaling because the bounds in MoveClamp grow and shrink
        /// with localScale; zooming out would otherwise leave the map offset past its new limits.
        /// </summary>
        private void ZoomMap(float value)
        {
            this.targetZoom = value;
            if (targetZoom > criticalValue && !isShowBuild)
            {
                DoShowBuilds();
            }
            else if(targetZoom <= criticalValue && isShowBuild)
            {
                DoHideBuilds();
            }

            mapRect.localScale = Vector3.one * this.targetZoom;
            mapRect.anchoredPosition = MoveClamp(mapRect.anchoredPosition);
        }

        private float ZoomClamp(float value)
        {
            return Mathf.Clamp(value, MIN_ZOOM, MAX_ZOOM);
        }

        /// <summary>
        /// Each axis may move by half the scaled map size minus half the window size. Example: a
        /// map width of 2000, a scale of 1 and a window width of 1000 allow x in [-500, 500]. The
        /// vertical bound uses the map width times the window's height-to-width ratio as the map
        /// height.
        /// </summary>
        private Vector2 MoveClamp(Vector2 value)
        {
            value.x = Mathf.Clamp(value.x, -mapRect.localScale.x * mapRect.sizeDelta.x / 2 + RectTransform.rect.width / 2, mapRect.localScale.x * mapRect.sizeDelta.x / 2 - RectTransform.rect.width / 2);
            value.y = Mathf.Clamp(value.y, -mapRect.localScale.y * mapRect.sizeDelta.x * (RectTransform.rect.height / RectTransform.rect.width) / 2 + RectTransform.rect.height / 2, mapRect.localScale.y * mapRect.sizeDelta.x * (RectTransform.rect.height / RectTransform.rect.width) / 2 - RectTransform.rect.height / 2);
            return value;
        }


        /// <summary>
        /// Runs every frame through the Update event while the window is registered.
        /// </summary>
        private void OnUpdate()
        {
            if (isUpdate && !Singleton<GuideMgr>.Ins.IsForceGuideing)
            {
                MoveMap();
                ZoomMap();
            }
        }

        /// <summary>
        /// The level's treasure string is split on '_' into the popup's prize arguments. Map input
        /// is paused, and a View_Close handler resumes it when the closed view's Name is
        /// CommonPrizePopWindow.
        /// </summary>
        private void OnBtnInfo()
        {
            List<string> args = DB.Get<HireLevelDB>(ManagedSingleton<HireData>.Ins.Level).treasure.Split('_', System.StringSplitOptions.None).ToList();
            TipsUtils.OpenCommonPrizePopWindow(Singleton<Lang>.Ins.Get("收集礼物点数兑换奖励"), args);

            SetUpdate(false);

            Singleton<EventModule>.Ins.WatchEvent(CoreEventCode.View_Close, delegate (object data)
            {
                if ((data as BaseView).Name == typeof(CommonPrizePopWindow).Name)
                {
                    SetUpdate(true);
                }
            }, 1);
        }

        /// <summary>
        /// Starts at 0.8, below criticalValue, so details start hidden. The map tweens to the first
        /// building whose HD node State is true, using the negative config position times the x
        /// scale on both axes; the return skips the fallback position. The tween moves
        /// localPosition and does not pass through MoveClamp.
        /// </summary>
        private void SetDefultMap()
        {
            float value = 0.8f;
            targetZoom = value;
            this.slider.value = value;
            this.ZoomMap(ZoomClamp(value));
            foreach (var item in buildingItems)
            {
                var hd = Singleton<HDManager>.Ins.GetHDNode(HDManager.GetHDID(54L, item.hireInfo.id));
                if (hd.State)
                {
                    Vector2 position = new Vector2(-item.hireInfo.db.posX * mapRect.localScale.x, -item.hireInfo.db.posY * mapRect.localScale.x);
                    mapRect.transform.DOLocalMove(position, 0.3f);
                    return;
                }
            }

            {
                Vector2 position = new Vector2(-55f, -166f);
                mapRect.transform.DOLocalMove(position, 0.3f);
            }
        }

        public void OnBtnGetAll()
        {
            BaseRequester<HireRequester>.Ins.OnHirePrizeGetAll();
        }

        private void OnBtntreasureGet()
        {
            BaseRequester<HireRequester>.Ins.OnHireTreasureOpen();
        }

        /// <summary>
        /// Steps by 0.4: from 0.8 a press gives 1.2 with details still hidden, and the next press
        /// gives 1.6, clamped to 1.5, which shows them.
        /// </summary>
        private void OnBtnAddMap()
        {
            float value = this.targetZoom + 0.4f;
            this.slider.value = value;
            this.ZoomMap(ZoomClamp(value));
        }

        private void OnBtnReduce()
        {
            float value = this.targetZoom - 0.4f;
            this.slider.value = value;
            this.ZoomMap(ZoomClamp(value));
        }

        private void HirePrizeGetOk()
        {
            RefreshCom();
        }

        private void HirePrizeGetAllOk()
        {
            RefreshCom();
        }

        private void HireTreasureOpenOk()
        {
            RefreshCom();
        }

        /// <summary>
        /// Only the claimable count changes here, so only the get-all button is refreshed.
        /// </summary>
        private void HirePrizeTimePut()
        {
            RefreshGetAllBtn();
        }

        /// <summary>
        /// A level change rebinds the buildings, cloning new items if the list grew.
        /// </summary>
        private void HireRefresh()
        {
            LoadHireBuild();
        }
    }
}
