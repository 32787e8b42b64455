/*
 * Drives the full-screen guide overlay: a mask, an optional tip panel with localized name and
 * content plus a Spine character, and an optional bouncing arrow with a next-step label. The
 * constructor loads the prefab asynchronously and Inited parks it under the hide layer, so
 * ShowView needs that load finished. ShowView moves the view onto the Top root canvas and shows
 * parts according to the current guide config. For anyPos steps, PlayArrowAnim subscribes Update,
 * which advances the guide on any press. Clear hides and parks the view, pauses the arrow, returns
 * the character unit to its factory and removes the Update handler.
 */
namespace HotUpdate.Play
{
    using AOT;
    using DG.Tweening;
    using HotUpdate.Asset;
    using HotUpdate.Event;
    using HotUpdate.UI;
    using UnityEngine;

    public class GuideView
    {
        public RectTransform RectTransform { get; protected set; }
        private GuideViewComponent component;
        private Material maskMaterial;
        /// <summary>
        /// Pooled character unit taken from UnitFactory; it is kept across steps and reloaded, and
        /// UnloadModel hands it back.
        /// </summary>
        private UIUnit unit;
        private Tweener arrowTween;
        private Vector4 hlRect;//高亮区域信息

        public GuideView()
        {
            Singleton<AssetModule>.Ins.LoadAsync<GameObject>("UI/Guide/GuideView.prefab", (ser, asset) => Inited(asset));
        }


        private void Inited(GameObject asset)
        {
            var go = Object.Instantiate(asset, Container.HideLayer, false);
            RectTransform = go.GetComponent<RectTransform>();

            component = new GuideViewComponent(RectTransform);
            // The next-step label is localized once when the prefab loads, not on every step.
            component.nextTxt.text = Singleton<Lang>.Ins.Get("下一步");
        }

        public void Clear()
        {
            if (RectTransform != null)
            {
                GameObjectUtil.SetActive(RectTransform, false);
                RectTransform.SetParent(Container.HideLayer);
            }
            arrowTween?.Pause();
            UnloadModel();
            Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.Update, Update);
        }

        public void ShowView()
        {
            if(Singleton<GuideMgr>.Ins.CurCfg.isCloseAll)
            {
                // With isCloseAll, queued windows are dropped as well as every open window being
                // closed before the guide shows.
                Singleton<QueueWindowModule>.Ins.Clear();
                Singleton<WindowManager>.Ins.CloseAll(true);
            }

            var tf = Container.GetCanvas(UIRootType.Top);
            RectTransform.SetParent(tf);
            GameObjectUtil.SetActive(RectTransform, true);
            var panelOrder = tf.GetComponent<Canvas>().sortingOrder;
            // The tip content sorts 5 above the Top root canvas, below the +15 that
            // GuideTargetArea uses in a forced guide, so that target frame draws over the tips.
            component.content.GetComponent<Canvas>().sortingOrder = panelOrder + 5;
            RectTransform.localPosition = Vector3.zero;
            // Resets the transform under the new parent; offsetMin zero and offsetMax (1,1) set
            // its edges relative to its anchors.
            RectTransform.localScale = Vector3.one;
            RectTransform.offsetMax = Vector3.one;
            RectTransform.offsetMin = Vector3.zero;
            RectTransform.localRotation = Quaternion.identity;
            GameObjectUtil.SetActive(component.mask, true);

            // The arrow and next-step label appear only for anyPos steps, where any press advances
            // the guide.
            GameObjectUtil.SetActive(component.arrow, Singleton<GuideMgr>.Ins.CurCfg.anyPos);
            GameObjectUtil.SetActive(component.nextTxt, Singleton<GuideMgr>.Ins.CurCfg.anyPos);
            if (Singleton<GuideMgr>.Ins.CurCfg.anyPos)
            {
                PlayArrowAnim();
            }

            // With showTips on, the panel is placed with a zero offset, which leaves it at the
            // config's tipsPos.
            GameObjectUtil.SetActive(component.content, Singleton<GuideMgr>.Ins.CurCfg.showTips);
            if (Singleton<GuideMgr>.Ins.CurCfg.showTips)
            {
                OnShowPlane(Vector2.zero);
            }
        }

        public void SetLeakageArea(Transform leakageArea)
        {
            var point = RectTransformUtility.WorldToScreenPoint(Singleton<UIController>.Ins.UiCamera, leakageArea.position);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(RectTransform, point, Singleton<UIController>.Ins.UiCamera, out var localPoint);
            var targetSize = leakageArea.GetComponent<RectTransform>();
            // xy holds the area's centre in the view's local space, and zw holds its rect width
            // and height without the padding GuideTargetArea adds.
            var area = new Vector4(localPoint.x, localPoint.y, targetSize.rect.width, targetSize.rect.height);

            maskMaterial.SetVector("_Origin", area);
        }

        public void OnShowPlane(Vector2 offset)
        {
            // The panel's y is the given offset plus the config's tipsPos, so an offset of (0, 10)
            // with tipsPos 200 puts it at (0, 210).
            component.content.GetComponent<RectTransform>().anchoredPosition = offset + new Vector2(0, Singleton<GuideMgr>.Ins.CurCfg.tipsPos);

            // The name block hides when contentName is empty; both texts are looked up through
            // Lang.DBGet using the config keys.
            GameObjectUtil.SetActive(component.name, !string.IsNullOrEmpty(Singleton<GuideMgr>.Ins.CurCfg.contentName));
            component.nameTxt.text = Singleton<Lang>.Ins.DBGet(Singleton<GuideMgr>.Ins.CurCfg.contentName);
            component.contentTxt.text = Singleton<Lang>.Ins.DBGet(Singleton<GuideMgr>.Ins.CurCfg.content);

            OnShowSpine();
        }

        private void OnShowSpine()
        {
            // A spineId of 0 means no character, so any unit already loaded is released.
            if(Singleton<GuideMgr>.Ins.CurCfg.spineId == 0)
            {
                UnloadModel();
                return;
            }

            // An existing unit only reloads the new model and keeps its parent and placement; only
            // the first load takes a unit, parents it and positions its body.
            if (unit != null)
            {
                unit.LoadUnitMode(Singleton<GuideMgr>.Ins.CurCfg.spineId);
            }
            else
            {
                unit = Singleton<UnitFactory>.Ins.Take<UIUnit>(1000);
                unit.SetParent(component.spain.transform);
                unit.LoadUnitMode(Singleton<GuideMgr>.Ins.CurCfg.spineId);
                unit.doShow = true;
                //人物方向，X轴为方向
                unit.Body.SetPostion(new Vector3(69, 0, 0));
                unit.Body.SetActive(true);
            }
        }

        private void PlayArrowAnim()
        {
            if (arrowTween == null)
            {
                var rect = component.arrow.GetComponent<RectTransform>();
                // Yoyos the arrow between its start position and (-55, startY - 5), 0.2 s each
                // way. The end point is captured once, when the tween is built.
                arrowTween = DOTween.To(() => rect.anchoredPosition, v => rect.anchoredPosition = v, new Vector2(-55f, rect.anchoredPosition.y - 5f), 0.2f)
                    .SetEase(Ease.InSine).SetLoops(-1, LoopType.Yoyo).SetAutoKill(false).SetUpdate(true);
            }
            else
            {
                arrowTween.Play();
            }

            // Subscribing here ties the press check to anyPos steps; Clear removes the handler.
            Singleton<EventModule>.Ins.WatchEvent(EventUnityType.Update, Update);
        }

        private void UnloadModel()
        {
            if (unit != null)
            {
                // The unit is released before it goes back to the factory, and the reference is
                // cleared so OnShowSpine takes a fresh unit next time.
                unit.Release();
                Singleton<UnitFactory>.Ins.Recover(unit);
                unit = null;
            }
        }

        private void Update()
        {
            // Reacts on the press, whereas GuideTargetArea reacts on the release.
            if (Input.GetMouseButtonDown(0))
            {
                if (Singleton<GuideMgr>.Ins.CurCfg != null)
                {
                    if (Singleton<GuideMgr>.Ins.CurCfg.anyPos)
                    {
                        Singleton<GuideMgr>.Ins.NextGuide();
                    }
                }
            }
        }
    }
}
