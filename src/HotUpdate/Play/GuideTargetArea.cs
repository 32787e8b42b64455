/*
 * Shows a highlight frame with a bouncing finger over the UI element a guide step points at.
 * During a forced guide it also watches taps, which either advance the guide or pulse the frame.
 * The constructor loads the prefab asynchronously, and Inited parks the instance hidden under the
 * hide layer, so SetTarGo needs that load to have finished before it touches RectTransform or
 * component. SetTarGo reparents the frame onto the target, sizes and sorts it, records the target
 * box in canvas space in hlRect and starts the fade and finger tweens, and Update reads hlRect on
 * each mouse release. Clear removes the Update handler, parks and hides the frame, pauses the
 * finger sequence and passes both highlight tweens to DoTweenUtil.Complete, so the next SetTarGo
 * can restart them.
 */
namespace HotUpdate.Play
{
    using AOT;
    using DG.Tweening;
    using HotUpdate.Asset;
    using HotUpdate.Event;
    using HotUpdate.UI;
    using UnityEngine;

    public class GuideTargetArea
    {
        /// <summary>
        /// Assigned in Inited, so it stays null until the prefab load callback has run.
        /// </summary>
        public RectTransform RectTransform { get; protected set; }
        private GuideTargetAreaComponent component;
        private RectTransform canvas;
        private RectTransform fingerRect;
        /// <summary>
        /// Built once in PlayFingerAnim with auto-kill off, so it survives pauses and is resumed
        /// with Play instead of being rebuilt.
        /// </summary>
        private Sequence fingerTween;
        /// <summary>
        /// Scale-back pulse for a tap outside the highlight; created on the first outside tap in
        /// Update and restarted on later ones.
        /// </summary>
        private Tweener hlTween;
        /// <summary>
        /// Endless yoyo fade of the highlight sprite down to alpha 0.3; created on the first
        /// SetTarGo and restarted on later calls.
        /// </summary>
        private Tweener hlAlphaTweenHide;
        /// <summary>
        /// Stored in canvas space after SetTarGo; Update compares taps against it as a
        /// centred box.
        /// </summary>
        private Vector4 hlRect;//高亮区域信息(xy是位置, zw是大小)


        public GuideTargetArea()
        {
            // The callback runs later; SetTarGo uses RectTransform and component without null
            // checks, so it needs this load to have completed.
            Singleton<AssetModule>.Ins.LoadAsync<GameObject>("UI/Guide/GuideTargetArea.prefab", (ser, asset) => Inited(asset));
        }

        private void Inited(GameObject asset)
        {
            // With worldPositionStays false the prefab keeps its local layout, and it stays hidden
            // under the hide layer until SetTarGo shows it.
            var go = Object.Instantiate(asset, Container.HideLayer, false);
            RectTransform = go.GetComponent<RectTransform>();
            component = new GuideTargetAreaComponent(RectTransform);

            // This canvas rect is used twice: SetTarGo converts the target into its coordinates,
            // and Update scales tap positions by its size.
            canvas = GameObject.Find("UI/UI").GetComponent<RectTransform>();
            fingerRect = component.fingerIma.GetComponent<RectTransform>();
            GameObjectUtil.SetActive(RectTransform, false);
        }

        public void Clear()
        {
            // Unsubscribing first means no later tap is judged against the hlRect of a finished
            // step.
            Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.Update, Update);
            if (RectTransform!=null)
            {
                // Moving the frame back under the hide layer detaches it, so it no longer follows
                // the target's transform or lifetime.
                RectTransform.SetParent(Container.HideLayer);
                GameObjectUtil.SetActive(RectTransform, false);
            }
            fingerTween?.Pause();
            if(component != null)
            {
                // Blanking the sprite keeps the previous step's frame shape from showing before
                // the next async sprite load arrives.
                component.hlAnim.sprite = UIStaticTemplate.EmptySprite;
            }
            DoTweenUtil.Complete(hlAlphaTweenHide);
            DoTweenUtil.Complete(hlTween);
        }

        public void SetTarGo(Transform targetTF)
        {
            if (targetTF != null)
            {
                // Setting the target inactive and then active again runs its disable and enable
                // callbacks before the frame is attached.
                GameObjectUtil.SetActive(targetTF, false);
                GameObjectUtil.SetActive(targetTF, true);
                RectTransform.SetParent(targetTF.transform);
                // A target named ActorIcon gets a 1.6x frame with the highlight scaled to 0.7
                // inside it, which gives an effective highlight scale of 1.6 × 0.7 = 1.12 relative
                // to the target.
                if (targetTF.name.Equals("ActorIcon"))
                {
                    RectTransform.localScale = Vector3.one * 1.6f;
                    component.hlAnim.transform.localScale = Vector3.one * 0.7f;
                }
                else
                {
                    RectTransform.localScale = Vector3.one;
                    component.hlAnim.transform.localScale = Vector3.one;
                }
                RectTransform.localRotation = Quaternion.identity;

                // This size from the target's rect is provisional; it is replaced further down by
                // the target's sizeDelta plus a margin.
                var size = targetTF.GetComponent<RectTransform>().rect;
                RectTransform.localPosition = Vector3.zero;
                RectTransform.sizeDelta = new Vector3(size.width, size.height);

                // Setting eulerAngles fixes the finger's world rotation to the configured angle,
                // whatever the target's own rotation is.
                component.finger.transform.eulerAngles = new Vector3(0, 0, Singleton<GuideMgr>.Ins.CurCfg.fingerAngle);

                // In a forced guide the frame sorts 15 above the Top root canvas, hlAnim shows and
                // taps are watched. Otherwise it sorts 15 above the target's own canvas, hlAnim
                // hides and taps are not checked.
                if (Singleton<GuideMgr>.Ins.IsForceGuideing)
                {
                    Singleton<EventModule>.Ins.WatchEvent(EventUnityType.Update, Update);
                    var panelOrder = Container.GetCanvas(UIRootType.Top).GetComponent<Canvas>().sortingOrder;
                    RectTransform.GetComponent<Canvas>().sortingOrder = panelOrder + 15;
                    GameObjectUtil.SetActive(component.hlAnim, true);
                }
                else
                {
                    int panelOrder = targetTF.transform.GetComponentInParent<Canvas>().sortingOrder;
                    RectTransform.GetComponent<Canvas>().sortingOrder = panelOrder + 15;
                    GameObjectUtil.SetActive(component.hlAnim, false);
                }

                // Only for the GodMainWindow config is the frame's world z matched to the
                // target's; x and y stay as placed.
                if (!string.IsNullOrEmpty(Singleton<GuideMgr>.Ins.CurCfg.window) && Singleton<GuideMgr>.Ins.CurCfg.window == "GodMainWindow")
                {
                    var pos = RectTransform.position;
                    pos.z = targetTF.position.z;
                    RectTransform.position = pos;
                }
                GameObjectUtil.SetActive(RectTransform, true);

                // Shape 0 picks the first sprite name and any other value picks the second. The
                // load is async, so the sprite can arrive after the frame is already visible.
                var sprName = Singleton<GuideMgr>.Ins.CurCfg.shape == 0 ? "common_yindaofangkuang.png" : "common_yindaoyuankuang.png";
                Singleton<AssetModule>.Ins.LoadAsync<Sprite>(UIAssetDefine.AtLoadGuide + sprName, (ser, sprite)=>{
                    component.hlAnim.sprite = sprite;
                });

                // The target's world position is sent to screen space through the UI camera and
                // then mapped into two local spaces: the frame's own rect, used for placement, and
                // the canvas rect, used for hlRect.
                var point = RectTransformUtility.WorldToScreenPoint(Singleton<UIController>.Ins.UiCamera, targetTF.transform.position);
                RectTransformUtility.ScreenPointToLocalPointInRectangle(RectTransform, point, Singleton<UIController>.Ins.UiCamera, out var localPoint);
                RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas, point, Singleton<UIController>.Ins.UiCamera, out var canvasPoint);
                var targetSize = targetTF.GetComponent<RectTransform>().sizeDelta;
                // The target's sizeDelta is padded by 6 per axis. For a 100x40 target this gives
                // z=106 and w=46, so Update treats a release more than 53 or 23 units from the
                // centre as outside.
                hlRect = new Vector4(canvasPoint.x, canvasPoint.y, targetSize.x + 6f, targetSize.y + 6f);

                RectTransform.localPosition = new Vector2(localPoint.x, localPoint.y);
                RectTransform.sizeDelta = new Vector3(hlRect.z, hlRect.w);
                // The highlight sprite is 20 larger again, so in the 100x40 example the visible
                // ring is 126x66.
                component.hlAnim.GetComponent<RectTransform>().sizeDelta = new Vector2(hlRect.z + 20, hlRect.w + 20);
                component.hlAnim.color = Color.white;

                // Color was just set to white, so a later step completes the existing fade and
                // restarts it from full alpha instead of building a new tween.
                if (hlAlphaTweenHide == null)
                {
                    hlAlphaTweenHide = component.hlAnim.DOFade(0.3f, 0.6f).SetLoops(-1, LoopType.Yoyo).SetAutoKill(false).SetUpdate(true);
                }
                else
                {
                    DoTweenUtil.Complete(hlAlphaTweenHide);
                    hlAlphaTweenHide.Restart(true, -1);
                }
                // Rocker guides hide the finger entirely; all other steps show it and start or
                // resume its press animation.
                if (!Singleton<GuideMgr>.Ins.CurCfg.isRockerGuide)
                {
                    GameObjectUtil.SetActive(component.finger, true);
                    PlayFingerAnim();
                }
                else
                {
                    GameObjectUtil.SetActive(component.finger, false);
                }
            }
        }

        //点击时候会引导瞬间闪两下解决
        private void PlayFingerAnim()
        {
            // The finger is reset to 70 units above its anchor at unit scale before the sequence
            // is built or resumed.
            fingerRect.localScale = Vector3.one;
            fingerRect.anchoredPosition = new Vector2(0, 70f);
            if (fingerTween == null)
            {
                // Each loop has a 0.3 s press down to y 0 while squashing to 1.2x0.8, then a 0.5 s
                // rise back to y 70 at normal scale, so one cycle takes 0.8 s. SetUpdate(true)
                // keeps it running on unscaled time, and at 0.3 s, the bottom of the press, an
                // effect plays on the frame outside forced guides.
                fingerTween = DOTween.Sequence().SetAutoKill(false).SetUpdate(true);
                fingerTween.Append(fingerRect.DOLocalMoveY(0, 0.3f).SetEase(Ease.InSine))
                .Join(fingerRect.DOScale(new Vector2(1.2f, 0.8f), 0.3f).SetEase(Ease.InSine))
                .InsertCallback(0.3f, () => { if (!Singleton<GuideMgr>.Ins.IsForceGuideing) { EffectUtils.PlayEffect(2100084, RectTransform); } });
                fingerTween.Append(fingerRect.DOLocalMoveY(70f, 0.5f).SetEase(Ease.OutSine))
                .Join(fingerRect.DOScale(new Vector2(1f, 1f), 0.5f).SetEase(Ease.OutSine));
                fingerTween.SetLoops(-1);
            }
            else
            {
                // Play resumes the sequence from the point where Clear paused it, rather than
                // restarting it.
                fingerTween.Play();
            }
        }

        /// <summary>
        /// Runs each frame only while SetTarGo's forced-guide subscription is active, and reacts on
        /// the frame the left button is released.
        /// </summary>
        private void Update()
        {
            if (Input.GetMouseButtonUp(0))
            {
                if (Singleton<GuideMgr>.Ins.CurCfg != null)
                {
                    // For anyPos steps every release advances the guide, without checking hlRect.
                    if (Singleton<GuideMgr>.Ins.CurCfg.anyPos)
                    {
                        Singleton<GuideMgr>.Ins.NextGuide();
                    }
                    else
                    {
                        // Converts the pointer to canvas units with the origin at the screen
                        // centre. On a 1920x1080 screen with a 1280x720 canvas, a release at
                        // (1440, 540) becomes (480, 0) and then (320, 0).
                        var pos = new Vector2(Input.mousePosition.x - 0.5f * Screen.width, Input.mousePosition.y - 0.5f * Screen.height);
                        pos.x = pos.x * (canvas.sizeDelta.x) / Screen.width;
                        pos.y = pos.y * (canvas.sizeDelta.y) / Screen.height;

                        // The edge itself counts as outside. This assumes the canvas coordinates
                        // are centred on the screen.
                        if (Mathf.Abs(pos.x - hlRect.x) >= hlRect.z / 2 || Mathf.Abs(pos.y - hlRect.y) >= hlRect.w / 2)
                        {
                            // A tap outside jumps the highlight to 1.2x and tweens it back to 1
                            // over 0.6 s on unscaled time; a tap inside does nothing here.
                            component.hlAnim.transform.localScale = 1.2f * Vector3.one;

                            // The pulse tween is built once with auto-kill off; later misses
                            // complete it and restart it from its start.
                            if (hlTween == null)
                            {
                                hlTween = component.hlAnim.transform.DOScale(1, 0.6f).SetAutoKill(false).SetUpdate(true);
                            }
                            else
                            {
                                DoTweenUtil.Complete(hlTween);
                                hlTween.Restart(true, -1);
                            }                            
                        }
                    }
                }
            }
        }
    }
}
