/*
 * Drives a full-screen map window: on show it fills a reusable pool of chapter items from the
 * chapter data, then tweens the map towards the current chapter. A per-frame Update handler pans
 * the map while the left mouse button is held, and MoveClamp limits how far it can go. The help
 * and element popups turn panning off while they are open and turn it back on from their close
 * callbacks. SavageLandWuxingPopWindow is that element popup: it shows fixed localized texts, and
 * clicking its mask closes it.
 */
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using SuperScrollView;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class SavageLandWindow : Window
    {
        public SavageLandComponent component;
        public RectTransform mapRect;
        public GameObject chapterItemObj;
        public ToggleGroupEX ToggleGroupEX { get; private set; }

        private List<SavageLandChapterItem> chapterItems = new();
        /// <summary>
        /// Gates OnUpdate. It is false while a popup opened from this window is up, and OnShow sets
        /// it back to true.
        /// </summary>
        private bool isUpdate = true;
        private bool isMouseDown;
        private bool isSilderDown;

        /// <summary>
        /// Mouse position from the previous handled frame, used to work out the drag delta between
        /// frames.
        /// </summary>
        private Vector3 lastPosition;
        private float targetZoom = 1.1f;

        /// <summary>
        /// Scales the per-frame mouse delta by Time.deltaTime. For example, a 10-pixel move at 60
        /// fps gives 10 * 40 * 0.0167 ≈ 6.7 units of map movement.
        /// </summary>
        private const float MOVE_SPEED = 40;
        private const float ZOOM_SPEED = 1f;
        private const float MIN_ZOOM = 0.7f;
        private const float MAX_ZOOM = 1.5f;

        public SavageLandWindow()
        {
            LoadViewPrefab("SavageLand/SavageLand.prefab");
            // chapterItemObj is only filled by this callback, and LoadChapter instantiates it, so
            // the asset must be loaded before the window is first shown.
            LoadItemPrefab<GameObject>("UI/SavageLand/Item/SavageLandChapterItem.prefab", (asset) =>
            chapterItemObj = asset);
        }
        public void SetUpdate(bool isUpdate)
        {
            this.isUpdate = isUpdate;
        }

        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;

            // The component wraps the view's Transform, so it can only be built after base
            // initialization; mapRect and the button bindings depend on it.
            component = new SavageLandComponent(Transform);
            mapRect = component.map.GetComponent<RectTransform>();
            InitBtnEvents();
        }

        protected override void OnShow()
        {
            base.OnShow();
            // Re-enables panning in case the window was hidden while a popup had paused it.
            isUpdate = true;
            // Chapter items are laid out before RefreshCom recenters the map on a chapter.
            LoadChapter();
            RefreshCom();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_txt.text = Lang.Ins.Get("蛮荒之地");
        }
        protected override void OnRegister()
        {
            base.OnRegister();
            // Paired with RemoveEvent in OnUnRegister, so the drag handler only runs while the
            // window is registered.
            EventModule.Ins.WatchEvent(EventUnityType.Update, OnUpdate);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventUnityType.Update, OnUpdate);
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Only detaches item events on hide; the pooled items are kept for the next
            // LoadChapter and destroyed in Destroy.
            foreach (var chapterItem in chapterItems)
            {
                chapterItem.RemoveEvent();
            }
        }

        public override bool Destroy()
        {
            foreach (var chapterItem in chapterItems)
            {
                chapterItem.Destroy();
            }
            return base.Destroy();
        }

        public void InitBtnEvents()
        {
            component.quitBtn.OnClickEvent = Close;
            component.wuxing_ima.OnClickEvent = OnClickWuxing;
            component.help_btn.OnClickEvent = OpenRulePop;
        }

        private void RefreshCom()
        {

            SavageLandChapterInfo curInfo = null;
            // Snaps the map back to the origin before the recentering tween starts.
            mapRect.anchoredPosition = Vector2.zero;
            // Inside a savage map, the chapter for the current scene is used; otherwise the loop
            // keeps overwriting curInfo, so the last open chapter in the dictionary's order wins.
            if (SceneModule.Ins.MapType == (int)MapTypeEnum.SAVAGE_MAP)
            {
                curInfo = SavageLandData.Ins.GetChapterBySceneId(SceneModule.Ins.MapId);
            }
            else
            {
                var allchapters = SavageLandData.Ins.GetAllChapter();
                foreach (var chapter in allchapters.Values)
                {
                    if (chapter.IsOpen)
                    {
                        curInfo = chapter;
                    }
                }
            }
            if (curInfo != null)
            {
                // Negates the chapter's map position and scales it by the map's x scale. For
                // example, posX 200, posY 100 and scale 1.2 give (-240, -120), reached over 0.3 s.
                var vec2 = new Vector2(-curInfo.db.posX * mapRect.transform.localScale.x, -curInfo.db.posY * mapRect.transform.localScale.x);
                mapRect.transform.DOLocalMove(vec2, 0.3f);
            }

        }

        private void LoadChapter()
        {
            // Hides every pooled item first, so items beyond the current chapter count stay
            // hidden.
            foreach (var item in chapterItems)
            {
                item.SetActive(false);
            }
            var chaptes = SavageLandData.Ins.GetAllChapter();
            for (int i = 0; i < chaptes.Count; i++)
            {
                // Grows the pool only when index i has no item yet. With 5 pooled items and 7
                // chapters, two are instantiated; with 3 chapters, items 3 and 4 stay hidden.
                if (chapterItems.Count < i + 1)
                {
                    var obj = GameObject.Instantiate(chapterItemObj, component.areas.transform);
                    chapterItems.Add(new SavageLandChapterItem(this, obj.transform));
                }
                chapterItems[i].SetActive(true);
                // Items are bound to chapters in the dictionary's enumeration order.
                chapterItems[i].SetData(chaptes.ElementAt(i).Value);
            }
        }

        private void OnUpdate()
        {
            // Dragging is ignored while panning is paused or a forced guide is running.
            if (!isUpdate || GuideMgr.Ins.IsForceGuideing)
                return;
            // The press is checked before the release, so a click that starts and ends in the same
            // frame leaves isMouseDown false.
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
                var currentPosition = Input.mousePosition;
                // Converting from Vector3 to Vector2 drops the z component of the mouse position.
                Vector2 delta = currentPosition - lastPosition;
                lastPosition = currentPosition;
                var vec2 = mapRect.anchoredPosition + delta * MOVE_SPEED * Time.deltaTime;
                mapRect.anchoredPosition = MoveClamp(vec2);
            }
        }

        /// <summary>
        /// Limits the map's anchored position. The x range is ±(scaled map width − window width +
        /// 300). With scale 1, map width 3000 and a 1920 window, x stays within ±1380. The y range
        /// uses the map width times the window's aspect ratio, halved: for a 1920×1080 window, 3000
        /// * 0.5625 / 2 − 540 + 1100 = 1403.75, so y stays within ±1403.75.
        /// </summary>
        private Vector2 MoveClamp(Vector2 value)
        {
            value.x = Mathf.Clamp(value.x, -mapRect.transform.localScale.x * mapRect.sizeDelta.x + RectTransform.rect.width - 300, mapRect.transform.localScale.x * mapRect.sizeDelta.x - RectTransform.rect.width + 300);
            value.y = Mathf.Clamp(value.y, -mapRect.transform.localScale.y * mapRect.sizeDelta.x * (RectTransform.rect.height / RectTransform.rect.width) / 2 + RectTransform.rect.height / 2 - 1100, mapRect.transform.localScale.y * mapRect.sizeDelta.x * (RectTransform.rect.height / RectTransform.rect.width) / 2 - RectTransform.rect.height / 2 + 1100);
            return value;
        }

        private void OnClickWuxing()
        {
            // Pauses panning so that drags inside the popup do not move the map; the close
            // callback resumes it.
            SetUpdate(false);
            WindowManager.Ins.Open<SavageLandWuxingPopWindow>(UIRootType.UI, null, null, () =>
            {
                SetUpdate(true);
            });
        }
        private void OpenRulePop()
        {
            // Same pause and resume pattern as the element popup, around the shared rule popup.
            SetUpdate(false);
            TipsUtils.OpenCommonRulePop(82, () =>
            {
                SetUpdate(true);
            }
            );
        }
    }
    public class SavageLandWuxingPopWindow : Window
    {
        public SavageLandWuxingPopComponent component;
        public SavageLandWuxingPopWindow()
        {
            LoadViewPrefab("SavageLand/SavageLandWuxingPop.prefab");
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new SavageLandWuxingPopComponent(Transform);
            // Clicking the mask is the popup's only close action bound here.
            component.mask.OnClickEvent = Close;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_txt.text = Lang.Ins.Get("五行元素");
            component.wuxing_txt1.text = Lang.Ins.Get("木克土");
            component.wuxing_txt2.text = Lang.Ins.Get("火克金");
            component.wuxing_txt3.text = Lang.Ins.Get("土克水");
            component.wuxing_txt4.text = Lang.Ins.Get("金克木");
            component.wuxing_txt5.text = Lang.Ins.Get("水克火");
            component.bot_txt.text = Lang.Ins.Get("克制效果");
            component.des_txt.text = Lang.Ins.Get("攻击被克制的目标时，将增加20%的最终伤害");
        }
    }
}
