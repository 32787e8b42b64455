/*
 * Keeps one persistent UI root canvas, loaded through Addressables, and manages UI panels keyed by
 * UIType. A panel's prefab is loaded, instantiated under the root or the alert container, and
 * cached in two dictionaries: the live instance and the prefab. The show, hide and destroy methods
 * work on those dictionaries and publish a GetUIAsyncEvent one frame later. A waiting-block system
 * lets callers register message ids. Registering an id disables the EventSystem at once, Update
 * reveals the waiting panel after the shortest requested delay, and the WaitingUI timeout runs the
 * registered callbacks. Init must run before the static entry points do any work. Sprite atlases
 * and textures are cached by name, and a coroutine swaps the canvas between portrait and
 * landscape.
 */
using System;
using System.Collections;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.AddressableAssets;
using UnityEngine.U2D;
namespace GameCore
{
    /// <summary>
    /// Added at runtime by Init to the instantiated root. Awake then reads the Canvas, the
    /// GraphicRaycaster and the RectTransform from that same GameObject, so the root prefab must
    /// carry all three.
    /// </summary>
    public class UIManager : MonoBehaviour
    {
        /// <summary>
        /// Default waiting timeout in milliseconds. Across all pending waiting entries, only the
        /// largest timeout is passed to WaitingUI.
        /// </summary>
        public const int TIME_OUT_MS = 10000;
        /// <summary>
        /// Default delay in milliseconds before the waiting panel appears. Update compares the
        /// elapsed realtime seconds against this value times 0.001.
        /// </summary>
        public const int BLOCK_DELAY_MS = 1500;
        /// <summary>
        /// Fade time in seconds, used by both ShowTransitionPanel and HideTransitionPanel.
        /// </summary>
        public const float TRANSITION_TIMER = 0.3f;

        /// <summary>
        /// Set by Awake and again by Init, and cleared by Destroy. The static methods check it and
        /// silently do nothing while it is null.
        /// </summary>
        public static UIManager Instance { get; private set; }
        public Canvas UICanvas { get; private set; }
        public Camera UICamera => UICanvas.worldCamera;
        /// <summary>
        /// Disabled while a UI asset loads, so clicks on the canvas are ignored until the instance
        /// exists.
        /// </summary>
        UnityEngine.UI.GraphicRaycaster graphicRaycaster { get; set; }
        public RectTransform RectTrans { get; private set; }
        /// <summary>
        /// Set at Init and updated by ChangeScreenOrientation. On a device that coroutine compares
        /// against it to refuse switching to the orientation it already has.
        /// </summary>
        public ScreenType screenType { get; private set; }
        /// <summary>
        /// Assigned either in the inspector or from the "WaitingBlock" child in Init. Each hide
        /// path expects a CanvasGroup on it and resets its alpha to 1.
        /// </summary>
        public RectTransform WaitingPanel;
        public Image TransitionPanel;
        /// <summary>
        /// Runs from OnWaitingTimeOut only when none of the pending entries had a non-null
        /// callback.
        /// </summary>
        public System.Action WaitingTimeOutDefaultCallback;

        /// <summary>
        /// Types listed in alertUIList are instantiated under this container instead of under the
        /// root.
        /// </summary>
        private RectTransform alertContainer;     //防止被 floating或其他ui覆盖
        /// <summary>
        /// Holds one type, and only when an "Alert" child exists. While it is null, every UI is
        /// parented to the root.
        /// </summary>
        private UIType[] alertUIList;
        /// <summary>
        /// Re-sent to the last sibling position after every new instantiation and every PutOnTop,
        /// so it keeps drawing above other panels. Cleared when its own UI is hidden or destroyed.
        /// </summary>
        private Transform _topSibling;
        /// <summary>
        /// Live instances per type. An entry can still hold a destroyed object, which Unity's null
        /// comparison reports as null. The getters remove such entries before reloading.
        /// </summary>
        private Dictionary<UIType, GameObject> _UIDict = new Dictionary<UIType, GameObject>();
        /// <summary>
        /// The loaded prefab for each type. RestartShowUI re-instantiates from it without loading
        /// again, and DestroyUI releases it. Whenever a type has a live instance it is expected to
        /// have an entry here too, because DestroyUI reads it with the indexer.
        /// </summary>
        private Dictionary<UIType, GameObject> _UIDictABB = new Dictionary<UIType, GameObject>(); //ABB 地址表

        #region Sprite Atlas
        /// <summary>
        /// Maps each atlas address to the loaded atlas plus a per-sprite lookup. GetSprite fills it
        /// synchronously on first use.
        /// </summary>
        Dictionary<string, SpriteAtlasCache> _atlasDict = new Dictionary<string, SpriteAtlasCache>();
        #endregion

        #region 贴图管理

        /// <summary>
        /// 贴图管理
        /// </summary>
        private Dictionary<string, Dictionary<string, Texture>> _textureDict = new Dictionary<string, Dictionary<string, Texture>>();
        /// <summary>
        /// 图集管理
        /// </summary>
        private Dictionary<string, Dictionary<string, Sprite>> _spriteDict = new Dictionary<string, Dictionary<string, Sprite>>();

        #endregion

        #region Block and Waiting
        /// <summary>
        /// The EventSystem that BlockInput disabled. Non-null means input is blocked. Because it is
        /// static, this state is not reset by Destroy.
        /// </summary>
        static EventSystem _eventSystem;
        /// <summary>
        /// Seconds left before Update unblocks input automatically. Zero or less means the block
        /// lasts until UnblockInput. For example, BlockInput(2f) lifts itself after about two
        /// unscaled seconds.
        /// </summary>
        static float _inputBlockTimer = -1;
        static Action _onInputBlockTimeOut = null;
        /// <summary>
        /// Shortest delay in milliseconds among pending waiting entries. It is int.MaxValue when
        /// none are pending, so the check in Update never passes.
        /// </summary>
        private int _waitingAnimShowingTimer = int.MaxValue;
        /// <summary>
        /// Message id mapped to its timeout callback, which may be null. Any entry means a wait is
        /// pending and input stays blocked.
        /// </summary>
        private Dictionary<string, Action> _waitingBlockDict = new Dictionary<string, Action>();
        /// <summary>
        /// Longest timeout in milliseconds among pending entries. ShowWaitingBlock(int) hands it to
        /// WaitingUI.
        /// </summary>
        private int _waitingBlockTimeout;
        /// <summary>
        /// Realtime at which the first entry of the current batch was added. Entries added later
        /// share this same start time.
        /// </summary>
        private float _waitingBlockStartTime;
        private WaitingUI waitingUI;
        /// <summary>
        /// Instantiates the root prefab through Addressables. It returns without effect if an
        /// instance already exists or ui_type is null. AddComponent on the active root runs Awake
        /// immediately, so Instance, the canvas and RectTrans are ready for the lines below.
        /// WaitingPanel is still null at that point, which is why the waiting panel is wired here
        /// instead.
        /// </summary>
        public static async Task Init(UIType ui_type, ScreenType screen_type, Action default_waiting_timeout_callback=null)
        {
            if (Instance != null || ui_type == null) return;
            var root = await Addressables.InstantiateAsync(ui_type.Path, null, false, true).Task;
            if (root != null)
            {
                // Keeps the root, and every UI instantiated under it, alive across scene loads.
                DontDestroyOnLoad(root);
                root.name = ui_type.Name;
                Instance = root.AddComponent<UIManager>();
                Instance.screenType = screen_type;
                Instance.canvasScaler = root.GetComponent<UnityEngine.UI.CanvasScaler>();
                Instance.WaitingTimeOutDefaultCallback = default_waiting_timeout_callback;
                // If this child is missing, waiting entries still block input, but no panel is
                // shown and no WaitingUI timeout fires.
                var waiting_tr = root.FindChildGameObject("WaitingBlock");
                if (waiting_tr != null)
                {
                    var rt = waiting_tr.GetComponent<RectTransform>();
                    Instance.InitWaitingPanel(rt);
                    // Starts hidden; Update reveals it once a waiting entry outlives its delay.
                    waiting_tr.SetActiveAsNeed(false);
                }
                else
                {
                    Debug.LogError("[UIManager]Init: Fail to find WaitingBlock GameObject");
                }

                // Alert routing is enabled only when the root has this child.
                var alert_root = root.FindChildGameObject("Alert");
                if (alert_root != null)
                {
                    Instance.alertContainer = alert_root.GetComponent<RectTransform>();
                    Instance.alertUIList = new UIType[] {UITypes.NoticeConfirmPopupPanel};
                }
            }
        }

        /// <summary>
        /// Destroys each cached UI with no delay, which destroys the object and releases its
        /// prefab. It then destroys the root immediately and clears Instance. The static
        /// input-block fields are left as they are.
        /// </summary>
        public static void Destroy()
        {
            Debug.Log("[UIManager]Destroy");
            if (Instance != null)
            {
                // The keys are copied because DestroyUI removes its entries from _UIDict
                // synchronously, before its first await, and removing them while enumerating the
                // live collection would throw.
                var list = new List<UIType>(Instance._UIDict.Keys);
                for (int i = 0; i < list.Count; ++i)
                {
                    Instance.DestroyUI(list[i]);
                }

                UnityEngine.Object.DestroyImmediate(Instance.gameObject);
                Instance = null;
            }
        }

        #endregion

        #region Screen orientation

        CanvasScaler canvasScaler;
        /// <summary>
        /// The landscape orientation in use before the last switch to portrait. It is reused when
        /// switching back.
        /// </summary>
        ScreenOrientation prevLandscape;

        /// <summary>
        /// A coroutine, so the caller must start it with StartCoroutine. It swaps the reference
        /// resolution axes and sets matchWidthOrHeight to 0 (match width) for portrait or 1 (match
        /// height) for landscape. On a device it refuses a switch to the orientation already in
        /// use; in the editor it always proceeds.
        /// </summary>
        public static IEnumerator ChangeScreenOrientation(ScreenType screen_type)
        {
            Debug.Log($"[UIManager]ChangeScreenOrientation: {screen_type}");
            if (Instance == null || Instance.canvasScaler == null)
            {
                Debug.LogError("[UIManager]ChangeScreenOrientation: Not found canvasScaler!");
                yield break;
            }

            var width = Instance.RectTrans.rect.width;
            var height = Instance.RectTrans.rect.height;
            var target_width = height;
            var target_height = width;
            // Axes are swapped. For example, a reference resolution of 1920x1080 becomes
            // 1080x1920.
            var ref_res = Instance.canvasScaler.referenceResolution;
            var target_ref_res = new Vector2(ref_res.y, ref_res.x);
            if (screen_type == ScreenType.PORTRAIT)
            {
                // On a device the switch is rejected when either the stored screenType or the OS
                // already says portrait. In the editor this check is skipped.
                if (!Application.isEditor && (Instance.screenType == ScreenType.PORTRAIT || Screen.orientation == ScreenOrientation.Portrait))
                {
                    Debug.LogError($"[UIManager]ChangeScreenOrientation: Already in the screenType = {Instance.screenType}, or Orientation = {Screen.orientation}!");
                    yield break;
                }

                // Remembered so a later switch to landscape can return to the same side.
                Instance.prevLandscape = Screen.orientation;
                Screen.orientation = ScreenOrientation.Portrait;
                Instance.screenType = screen_type;
                // On device the canvas size only changes a frame later, so the coroutine waits one
                // frame and then waits until the rect is taller than wide before applying
                // the final reference resolution.
                if (!Application.isEditor) //iOS/Android editor always return previous width/height, need to wait next frame to get new width/height
                {
                    yield return null;
                    // Applied before the wait so the layout uses the new ratio as soon as the
                    // canvas resizes. The assignment after the block covers the editor path, which
                    // skips the wait.
                    Instance.canvasScaler.referenceResolution = target_ref_res;
                    yield return new WaitUntil(() => { return Instance.RectTrans.rect.height > Instance.RectTrans.rect.width; });
                }
                
                Instance.canvasScaler.referenceResolution = target_ref_res;
                if (Instance.canvasScaler.screenMatchMode == CanvasScaler.ScreenMatchMode.MatchWidthOrHeight)
                {
                    Instance.canvasScaler.matchWidthOrHeight = 0;
                } 
            }
            else if (screen_type == ScreenType.LANDSCAPE)
            {
                if (!Application.isEditor && (Instance.screenType == ScreenType.LANDSCAPE 
                    || Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight))
                {
                    Debug.LogError($"[UIManager]ChangeScreenOrientation: Already in the screenType = {Instance.screenType}, or Orientation = {Screen.orientation}!");
                    yield break;
                }
                // Picks the landscape side in this order: LandscapeLeft by default, then the
                // remembered side, then the physical device orientation if it is landscape. For
                // example, with a remembered LandscapeRight and the device lying flat, the result
                // is LandscapeRight.
                var prev_orient = ScreenOrientation.LandscapeLeft;
                if (Instance.prevLandscape == ScreenOrientation.LandscapeLeft || Instance.prevLandscape == ScreenOrientation.LandscapeRight)
                    prev_orient = Instance.prevLandscape;

                if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft) prev_orient = ScreenOrientation.LandscapeLeft;
                else if (Input.deviceOrientation == DeviceOrientation.LandscapeRight) prev_orient = ScreenOrientation.LandscapeRight;

                Screen.orientation = prev_orient;

                Instance.screenType = screen_type;
                
                if (!Application.isEditor) //iOS/Android editor always return previous width/height, need to wait next frame to get new width/height
                {
                    yield return null;
                    Instance.canvasScaler.referenceResolution = target_ref_res;
                    yield return new WaitUntil(() => { return Instance.RectTrans.rect.width > Instance.RectTrans.rect.height; });
                }

                Instance.canvasScaler.referenceResolution = target_ref_res;
                if (Instance.canvasScaler.screenMatchMode == CanvasScaler.ScreenMatchMode.MatchWidthOrHeight)
                {
                    Instance.canvasScaler.matchWidthOrHeight = 1;
                }                
                // Runs only after the canvas has settled. It then hands control to autorotation,
                // limited to the two landscape sides.
                Screen.autorotateToLandscapeLeft = true;
                Screen.autorotateToLandscapeRight = true;
                Screen.autorotateToPortrait = false;
                Screen.autorotateToPortraitUpsideDown = false;
                Screen.orientation = ScreenOrientation.AutoRotation;
            }
            else
            {
                // Any other ScreenType only logs, and the canvas is left unchanged.
                Debug.LogError($"[UIManager]ChangeScreenOrientation: Not handle ScreenType {screen_type}");
            }
        }

        #endregion

        #region Block & Waiting

        /// <summary>
        /// Disables the current EventSystem and does nothing when there is none. A block_timer of
        /// zero or less blocks until UnblockInput. A positive value counts down in Update on
        /// unscaled time, then runs on_time_out and unblocks. Each call replaces the stored timer
        /// and callback.
        /// </summary>
        public static void BlockInput(float block_timer = -1f, Action on_time_out = null)
        {
            if (EventSystem.current != null && EventSystem.current.gameObject != null)
            {
                Debug.Log("[UIManager]BlockInput");
                _eventSystem = EventSystem.current;
                _eventSystem.enabled = false;
                _inputBlockTimer = block_timer;
                _onInputBlockTimeOut = on_time_out;
            }
        }

        /// <summary>
        /// Not reference-counted. A single call re-enables input for every blocker at once,
        /// including waiting entries, the transition panel and timed blocks. It does nothing when
        /// input is not blocked.
        /// </summary>
        public static void UnblockInput()
        {
            if (_eventSystem != null)
            {
                Debug.Log("[UIManager]UnblockInput");
                _eventSystem.enabled = true;
                _eventSystem = null;
                _onInputBlockTimeOut = null;
                _inputBlockTimer = -1f;
            }
        }

        public static bool isInputBlocked()
        {
            return _eventSystem != null;
        }

        /// <summary>
        /// Blocks input again while waiting entries are still pending, for example after another
        /// path called UnblockInput. It reads Instance directly, so it must only be called after
        /// Init.
        /// </summary>
        public static void RestoreInputBlock()
        {
            if (Instance._waitingBlockDict.Count > 0)
            {
                BlockInput();
            }
        }

        /// <summary>
        /// Returns false while no instance exists.
        /// </summary>
        public static bool IsShowingWaitingBlock(string message_id)
        {
            var ret = false;
            if (Instance != null)
            {
                ret = Instance._IsShowingWaitingBlock(message_id);
            }
            return ret;
        }

        /// <summary>
        /// Drops every pending entry without running any callback, hides the panel and unblocks
        /// input. The shortest delay and longest timeout are kept and still bound the next batch.
        /// The start time is reset when the next entry arrives.
        /// </summary>
        public static void ClearWaitingBlock()
        {
            if (Instance != null)
            {
                UnblockInput();
                Debug.Log("[UIManager]ClearWaitingBlock");
                Instance._ClearWaitingBlock();
            }
        }

        bool _IsShowingWaitingBlock(string message_id)
        {
            var ret = false;
            if (Instance != null)
            {
                if (_waitingBlockDict.ContainsKey(message_id))
                {
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// An id that is already pending is ignored here, so its first callback and timing stay in
        /// place. Example: "a" with a 500 ms delay and 8000 ms timeout, then "b" with the defaults,
        /// shows the panel 500 ms after "a" and passes a 10000 ms timeout.
        /// </summary>
        public static void ShowWaitingBlock(string message_id, Action time_out_callback = null, int delay_time_ms = BLOCK_DELAY_MS, int timeout_ms = TIME_OUT_MS)
        {
            if (IsShowingWaitingBlock(message_id)) return;
            if (Instance != null)
            {
                Instance._ShowWaitingBlock(message_id, time_out_callback, delay_time_ms, timeout_ms);
            }
        }

        //因為設置了部分不受waiting timeout影响(kickout,maintenance),但又需要waiting畫面效果,因此有ShowForceWaitingBlock空參數方法,用於waiting黑底效果,而時間超時卻不走OnWaitingTimeOut流程
        private static void ShowForceWaitingBlock()
        {
            if (Instance != null)
            {
                // A timeout of -1 is handed to WaitingUI, and no entry is added, so Update and
                // _HideWaitingBlock do not track this panel.
                Instance.ShowWaitingBlock(-1);
            }
        }

        private static void HideForceWaitingBlock()
        {
            if (Instance != null)
            {
                Instance.HideWaitingBlock();
            }
        }

        /// <summary>
        /// Unknown ids are ignored, so hiding the same id twice is harmless.
        /// </summary>
        public static void HideWaitingBlock(string message_id)
        {
            if (!IsShowingWaitingBlock(message_id)) return;
            if (Instance != null)
            {
                Instance._HideWaitingBlock(message_id);
            }
        }

        /// <summary>
        /// Merges the request into the batch aggregates. A delay longer than the timeout is clamped
        /// to it: a 3000 ms delay with a 2000 ms timeout becomes a 2000 ms delay.
        /// </summary>
        void _ShowWaitingBlock(string message_id, Action time_out_callback = null, int delay_time_ms = BLOCK_DELAY_MS, int timeout_ms = TIME_OUT_MS)
        {
            if (Instance != null)
            {
                if (delay_time_ms > timeout_ms)
                {
                    Debug.LogError($"[UIManager]_ShowWaitingBlock: Delay timer {delay_time_ms} shouldn't bigger than timeout timer {timeout_ms}, will set it to timeout timer instead.");
                    delay_time_ms = timeout_ms;
                }

                // The shortest delay among pending entries decides when the panel appears.
                if (delay_time_ms < _waitingAnimShowingTimer)
                {
                    _waitingAnimShowingTimer = delay_time_ms;
                }

                // The longest timeout wins. It only shrinks when the batch empties through
                // _HideWaitingBlock.
                if (timeout_ms > _waitingBlockTimeout)
                {
                    _waitingBlockTimeout = timeout_ms;
                }

                // The clock starts only with the first entry, so ids joining later do not push the
                // panel further out.
                if (_waitingBlockDict.Count == 0)
                {
                    _waitingBlockStartTime = Time.realtimeSinceStartup;
                }

                // Re-registering an id only swaps its callback. A new id blocks input immediately,
                // well before the panel becomes visible.
                if (_waitingBlockDict.ContainsKey(message_id))
                {
                    _waitingBlockDict[message_id] = time_out_callback;
                }
                else
                {
                    BlockInput();
                    Debug.LogFormat("[UIManager]_ShowWaitingBlock: {0}, delay time {1}", message_id, delay_time_ms);
                    _waitingBlockDict.Add(message_id, time_out_callback);
                }
            }
        }

        /// <summary>
        /// Removing one of several ids keeps both the panel and the input block. Removing the last
        /// one hides the panel, resets the aggregates to their idle values and unblocks input.
        /// </summary>
        void _HideWaitingBlock(string message_id)
        {
            Debug.Log("[UIManager]_HideWaitingBlock: " + message_id);
            if (_waitingBlockDict.Count == 0)
            {
                return;
            }
            
            if (_waitingBlockDict.ContainsKey(message_id))
            {
                _waitingBlockDict.Remove(message_id);
            }

            if (_waitingBlockDict.Count == 0)
            {
                if (WaitingPanel != null)
                {
                    WaitingPanel.gameObject.SetActiveAsNeed(false);
                    // Restores full opacity for the next show. The panel must carry a CanvasGroup
                    // here.
                    WaitingPanel.GetComponent<CanvasGroup>().alpha = 1;
                }

                _waitingAnimShowingTimer = int.MaxValue;
                _waitingBlockTimeout = 0;
                _waitingBlockStartTime = 0;
                UnblockInput();
                Debug.Log("[UIManager]_HideWaitingBlock: No block any more!");
            }
            else
            {
                if (Application.isEditor)
                {
                    foreach (var v in _waitingBlockDict)
                    {
                        Debug.Log("[UIManager]_HideWaitingBlock: " + v.Key + " still waiting block");
                    }      
                }
            }
        }

        bool isWaitingBlockShowing()
        {
            return WaitingPanel != null && WaitingPanel.gameObject.activeSelf;
        }

        /// <summary>
        /// Moves the panel to the last sibling position so it covers the other UI, starts the
        /// WaitingUI countdown and blocks input. Update calls it on every frame where a batch is
        /// overdue and the panel is inactive.
        /// </summary>
        void ShowWaitingBlock(int timeout_ms)
        {
            if (WaitingPanel != null && !WaitingPanel.gameObject.activeSelf)
            {
                WaitingPanel.SetAsLastSibling();
                WaitingPanel.gameObject.SetActiveAsNeed(true);
            }
            if (waitingUI != null)
            {
                waitingUI.Show(timeout_ms);
            }

            BlockInput();
        }

        /// <summary>
        /// Hides the panel and unblocks input without touching the registered entries.
        /// </summary>
        void HideWaitingBlock()
        {
            if (WaitingPanel != null)
            {
                WaitingPanel.gameObject.SetActiveAsNeed(false);
                WaitingPanel.GetComponent<CanvasGroup>().alpha = 1;
            }

            UnblockInput();
        }

        /// <summary>
        /// Leaves input alone; callers unblock it themselves when needed.
        /// </summary>
        void _ClearWaitingBlock()
        {
            if (WaitingPanel != null)
            {
                WaitingPanel.gameObject.SetActiveAsNeed(false);
                WaitingPanel.GetComponent<CanvasGroup>().alpha = 1;
            }

            _waitingBlockDict.Clear();
        }

        /// <summary>
        /// Wired as the WaitingUI timeout handler by InitWaitingPanel. It runs each pending
        /// callback, then discards every entry and unblocks input.
        /// </summary>
        void OnWaitingTimeOut()
        {
            Debug.LogError($"[UIManager]OnWaitingTimeOut");
            var handled = false;
            // Each callback runs while a copy of the dictionary is being enumerated. If one clears
            // the dictionary the loop stops right away; a callback may add or remove single entries.
            foreach (var v in _waitingBlockDict.ToList())
            {
                Debug.LogError($"[UIManager]OnWaitingTimeOut: Handling waiting time out of {v.Key}");
                var cb = v.Value;
                if(cb != null)
                {
                    cb();
                    handled = true;
                }

                if(_waitingBlockDict.Count <= 0)
                {
                    break;
                }
            }
            Debug.Log("[UIManager]OnWaitingTimeOut: No waiting lock any more.");

            // Clearing happens after all callbacks have run, so any entry a callback registered
            // during the loop is discarded as well.
            UnblockInput();             
            _ClearWaitingBlock();            
            // Example: two pending ids that both have null callbacks leave handled false, so the
            // default callback runs once.
            if (!handled && WaitingTimeOutDefaultCallback != null)
            {
                WaitingTimeOutDefaultCallback();
            }           
        }

        /// <summary>
        /// Waits in real time through Task.Delay, not in frames, and then releases the Addressables
        /// handle. DestroyUI uses it to line the release up with a delayed Destroy.
        /// </summary>
        internal static async void DestroyAfterDelay(GameObject obj, int ms)
        {
            await Task.Delay(ms);
            Addressables.Release(obj);
        }

        #endregion 

        
        /// <summary>
        /// 黑幕置入
        /// </summary>
        public void ShowTransitionPanel(Action on_complete = null)
        {            
            // Activates the panel, fades it to opaque and blocks input with no timer. Only
            // HideTransitionPanel, or any other UnblockInput call, releases that block.
            if (TransitionPanel == null)
            {
                Debug.LogError($"[UIManager]ShowTransitionPanel: TransitionPanel not found under UIRoot");
                return;
            }
            Debug.Log("[UIManager]ShowTransitionPanel");
            TransitionPanel.gameObject.SetActiveAsNeed(true);
            StartCoroutine(CrossFadeAlpha(TransitionPanel, 1f, TRANSITION_TIMER, on_complete));
            BlockInput();
        }

        /// <summary>
        /// 黑幕移除
        /// </summary>
        public void HideTransitionPanel(Action on_complete = null)
        {
            if (TransitionPanel == null)
            {
                Debug.LogError($"[UIManager]HideTransitionPanel: TransitionPanel not found under UIRoot");
                return;
            }
            // An inactive panel means it is already hidden, so there is nothing to fade or
            // unblock.
            if (!TransitionPanel.gameObject.activeSelf)
            {
                Debug.Log($"[UIManager]HideTransitionPanel: TransitionPanel already hidden");
                return;
            }
            Debug.Log("[UIManager]HideTransitionPanel");
            // Input returns as the fade starts, not when it ends. The panel is deactivated only
            // after the fade.
            UnblockInput();
            StartCoroutine(CrossFadeAlpha(TransitionPanel, 0f, TRANSITION_TIMER, () => {
                TransitionPanel.gameObject.SetActiveAsNeed(false);
                on_complete?.Invoke();
            }));
        }

        /// <summary>
        /// 黑幕動畫
        /// </summary>
        IEnumerator CrossFadeAlpha(Image image, float alpha, float duration, Action on_complete = null)
        {
            // The fade ignores Time.timeScale, but WaitForSeconds follows it, so a slowed or
            // paused game delays on_complete.
            image.CrossFadeAlpha(alpha, duration, true);
            yield return new WaitForSeconds(duration);
            on_complete?.Invoke();
        }

        /// <summary>
        /// Also covers a UIManager that exists in a scene rather than one added by Init. The safe
        /// area and the top inset are read only once here, so later rotations do not update them.
        /// </summary>
        void Awake()
        {
            Instance = this;
            UICanvas = GetComponent<Canvas>();
            graphicRaycaster = GetComponent<UnityEngine.UI.GraphicRaycaster>();
            RectTrans = GetComponent<RectTransform>();
            var panel = this.gameObject.FindChildGameObject("TransitionPanel");
            if (panel != null)
            {
                TransitionPanel = panel.GetComponent<Image>();
            }
            if (WaitingPanel != null)
            {
                InitWaitingPanel();
            }

            safeArea = Screen.safeArea;
            var scale = RectTrans.sizeDelta.y / Screen.height;
            // Gives the space above the safe area in canvas units, since the safe area's origin is
            // the bottom left. Example: height 2400, safe area y 0 and height 2300, sizeDelta.y
            // 1920 gives scale 0.8 and anchorMax 80.
            anchorMax = (Screen.height - safeArea.size.y - safeArea.position.y) * scale;
        }

        Rect safeArea;
        float anchorMax;

        void Start()
        {
            if (EventSystem.current != null)
            {
                var thresh = EventSystem.current.pixelDragThreshold;   // Android预设是10，iPad转换后，通常是25，但直式模式下15足矣
                // Scales the threshold by dpi over 160 and never lowers it. For example, 10 at 320
                // dpi becomes 20. When Screen.dpi reports 0 the threshold stays at 10.
                EventSystem.current.pixelDragThreshold = Mathf.Max(thresh, (int)(thresh * Screen.dpi / 160f));
            }
        }

        /// <summary>
        /// An optional argument replaces the panel. Assigning OnTimeOut replaces any handler
        /// WaitingUI already had.
        /// </summary>
        void InitWaitingPanel(RectTransform trans = null)
        {
            if (trans != null)
            {
                WaitingPanel = trans;
            }

            if (WaitingPanel != null)
            {
                waitingUI = WaitingPanel.gameObject.GetComponentInChildren<WaitingUI>();
                if (waitingUI != null)
                {
                    waitingUI.OnTimeOut = OnWaitingTimeOut;
                }
            }
        }

        /// <summary>
        /// Does two independent jobs. The first reveals an overdue waiting batch: an entry added at
        /// t = 10.0 with a 1500 ms delay shows the panel on the first frame after t = 11.5. The
        /// second counts down a timed input block.
        /// </summary>
        void Update()
        {
            if (_waitingBlockDict.Count > 0 && !isWaitingBlockShowing() && Time.realtimeSinceStartup - _waitingBlockStartTime > _waitingAnimShowingTimer * 0.001f)
            {
                ShowWaitingBlock(_waitingBlockTimeout);
            }

            if (_eventSystem != null && _inputBlockTimer > 0)
            {
                _inputBlockTimer -= Time.unscaledDeltaTime;
                if (_inputBlockTimer < 0)
                {
                    if (_onInputBlockTimeOut != null)
                    {
                        _onInputBlockTimeOut();
                        _onInputBlockTimeOut = null;
                    }
                    // Runs after the callback, so a BlockInput call made from inside that callback
                    // is undone right here.
                    UnblockInput();
                }
            }
        }

        /// <summary>
        /// UI是否被打開顯示
        /// </summary>
        public bool IsShowingUI(UIType ui_type)
        {
            // A destroyed instance compares equal to null, so it reads as not shown.
            if (_UIDict.ContainsKey(ui_type) && null != _UIDict[ui_type] && _UIDict[ui_type].activeSelf) return true;
            return false;
        }

        /// <summary>
        /// UI是否有被穩住
        /// </summary>
        public bool ContainsUI(UIType ui_type)
        {
            // True even while the instance is inactive.
            if (_UIDict.ContainsKey(ui_type) && null != _UIDict[ui_type]) return true;
            return false;
        }

        /// <summary>
        /// 若UI在缓存中，则返回该UI
        /// </summary>
        public GameObject GetContainedUI(UIType ui_type)
        {
            // Never loads anything. It removes a destroyed entry so the next load can create a
            // fresh instance.
            GameObject ret = null;
            if (_UIDict.ContainsKey(ui_type))
            {
                ret = _UIDict[ui_type];
                if(ret == null)
                {
                    _UIDict.Remove(ui_type);
                }
            }
            return ret;
        }

        /// <summary>
        /// 預實例化 UI Obj
        /// </summary>
        public async void PreloadUI(UIType ui_type, Transform parent = null)
        {
            // Declared async void, so callers cannot await it. The instance is left inactive,
            // although GetUIAsync still publishes a show event for it one frame later.
            var ui_obj = await GetUIAsync(ui_type, parent);
            if (ui_obj != null)
            {
                ui_obj.SetActiveAsNeed(false);
            }
        }

        /// <summary>
        /// 异步取得対应UI实例
        /// </summary>
        /// <param name="ui_type">UI类型</param>
        public async Task<GameObject> GetUIAsync(UIType ui_type, Transform parent = null)
        {
            // Returns the cached instance or loads a new one, but never changes its active state.
            // If two calls load the same type at once, LoadUIAssetAsync hands the second call the
            // first call's instance.
            GameObject ui_obj = null;
            if (_UIDict.ContainsKey(ui_type))
            {
                ui_obj = _UIDict[ui_type];
                if (ui_obj == null)
                {
                    _UIDict.Remove(ui_type);
                }
            }
            if (ui_obj == null && !_UIDict.ContainsKey(ui_type))
            {
                graphicRaycaster.enabled = false;
                ui_obj = await LoadUIAssetAsync(ui_type);
                graphicRaycaster.enabled = true;
            }
            // common_tips is the one type excluded from event publishing here.
            if(ui_type != UITypes.common_tips) GetUIAsyncEvent(ui_type);
            return ui_obj;
        }

        /// <summary>
        /// Skips any path containing "_tips", as well as GuidancePanel and ToastPanel. Publishing
        /// waits one frame, so listeners see the activation or destruction already applied.
        /// </summary>
        private async void GetUIAsyncEvent(UIType ui_type, bool isShow = true)
        {
            if (!ui_type.Path.Contains("_tips") && ui_type != UITypes.GuidancePanel && ui_type != UITypes.ToastPanel)
            {
                await Awaiters.NextFrame;
                asap.core.GContext.Publish(new GetUIAsyncEvent() { uIType = ui_type, show = isShow });
            }
        }

        /// <summary>
        /// 刪除特定UI
        /// </summary>
        public async void DestroyUI(UIType ui_type, int delay_ms = 0)
        {
            // Unknown types return at once. With a delay, for example 500 ms, the object is
            // destroyed after 0.5 s and the prefab is released after 500 ms. Both dictionary
            // entries are removed immediately, and the hide event follows a frame later.
            if (!_UIDict.ContainsKey(ui_type)) return;
            if (_UIDict[ui_type] != null)
            {
                var ui_obj = _UIDict[ui_type];
                var ui_obj_abb = _UIDictABB[ui_type];
                if (ui_obj.transform == _topSibling)
                {
                    _topSibling = null;
                }
                if (delay_ms > 0)
                {
                    Destroy(ui_obj, delay_ms * 0.001f);
                    DestroyAfterDelay(ui_obj_abb, delay_ms);
                }
                else
                {
                    Destroy(ui_obj);
                    Addressables.Release(ui_obj_abb);
                }
            }
            _UIDict.Remove(ui_type);
            _UIDictABB.Remove(ui_type);
            await Awaiters.NextFrame; //等待一幀好讓Destroy確實執行
            GetUIAsyncEvent(ui_type, false);
        }

        /// <summary>
        /// 透過ui清除異步方法內聯調用, 以供退出方式Destroy ui
        /// 透過重新取ui讓上層類序列不會出錯
        /// 缺點是執行會慢
        /// 最佳化步驟就是多條序列避免同時刪除或整個退出流程不等待
        /// </summary>
        public async Task<GameObject> RestartShowUI(UIType ui_type)
        {
            // When the prefab is cached, it destroys the old instance, waits a frame, and
            // instantiates a fresh copy under the root, not the alert container. Unlike
            // GetUIAsync, that branch publishes no GetUIAsyncEvent. Otherwise it falls back to
            // GetUIAsync.
            GameObject ret = null;
            if (_UIDictABB.ContainsKey(ui_type))
            {
                if (_UIDict.ContainsKey(ui_type))
                {
                    Destroy(_UIDict[ui_type]);
                    _UIDict.Remove(ui_type);
                }
                await Awaiters.NextFrame; //等待一幀好讓Destroy確實執行
                var ui_obj = Instantiate(_UIDictABB[ui_type], transform);
                ui_obj.name = ui_type.Name;
                SetRectTransform(ui_obj.GetComponent<RectTransform>(), ui_type.UIOffset);
                if (_topSibling != null)
                {
                    _topSibling.SetAsLastSibling();
                }
                _UIDict[ui_type] = ui_obj;
                ret = ui_obj;
            }
            else
            {
                ret = await GetUIAsync(ui_type);
            }
            if(ret != null && !ret.activeSelf) ret.SetActive(true);
            return ret;
        }

        public async Task<GameObject> ShowUINotLoading(UIType ui_type)
        {
            // Loads through GetUIAsync when needed, but has no download check, unlike ShowUIPack
            // and ShowUILoad. Returns one frame after activation.
            var ui_obj = await GetUIAsync(ui_type);
            if (ui_obj != null && !ui_obj.activeSelf)
            {
                ui_obj.SetActive(true);
            }

            await Awaiters.NextFrame;
            return ui_obj;
        }

        /// <summary>
        /// 下載提示  ->  下載  ->  顯示
        /// </summary>
        public async Task<GameObject> ShowUIPack(UIType ui_type)
        {
            // When the UI is not cached, it first asks ILoadResourceService to load the resources
            // by UI name. On false it shows DownLoadPopupPanel and waits for one of its two
            // buttons. The cancel button makes the method return null without loading anything.
            GameObject ui_obj = null;
            if (_UIDict.ContainsKey(ui_type))
            {
                ui_obj = _UIDict[ui_type];
                if (ui_obj == null)
                {
                    _UIDict.Remove(ui_type);
                }
            }

            if (ui_obj == null)
            {
                graphicRaycaster.enabled = false;
                if(!await asap.core.ContainerExtensions.Resolve<ILoadResourceService>(asap.core.GContext.container).Load(ui_type.Name))
                {
                    var task = new TaskCompletionSource<bool>();
                    var Waiting = await ShowUINotLoading(UITypes.DownLoadPopupPanel);
                    Waiting.GetComponent<DownLoadPopupPanel>().SetBtn(() =>
                    {
                        task.SetResult(true);
                    }, () =>
                    {
                        task.SetResult(false);
                    });

                    // Re-enabled while waiting, so the popup itself can receive clicks. It is
                    // disabled again only when the user confirms.
                    graphicRaycaster.enabled = true;
                    if (!await task.Task)
                    {
                        return null;
                    }
                    else
                    {
                        graphicRaycaster.enabled = false;
                    }
                }
                ui_obj = await LoadUIAssetAsync(ui_type);
                graphicRaycaster.enabled = true;
            }

            if(ui_type != UITypes.common_tips) GetUIAsyncEvent(ui_type);
            if (ui_obj != null && !ui_obj.activeSelf)
            {
                ui_obj.SetActive(true);
            }
            
            await Awaiters.NextFrame;
            return ui_obj;
        }
        
        /// <summary>
        /// 下載提示  ->  等待下載  ->  顯示
        /// </summary>
        public async Task<GameObject> ShowUILoad(UIType ui_type)
        {
            // Follows the same flow as ShowUIPack, but prompts through CloudTransitionPanel
            // instead of DownLoadPopupPanel.
            GameObject ui_obj = null;
            if (_UIDict.ContainsKey(ui_type))
            {
                ui_obj = _UIDict[ui_type];
                if (ui_obj == null)
                {
                    _UIDict.Remove(ui_type);
                }
            }

            if (ui_obj == null)
            {
                graphicRaycaster.enabled = false;
                if(!await asap.core.ContainerExtensions.Resolve<ILoadResourceService>(asap.core.GContext.container).Load(ui_type.Name))
                {
                    var task = new TaskCompletionSource<bool>();
                    var Waiting = await ShowUINotLoading(UITypes.CloudTransitionPanel);
                    Waiting.GetComponent<CloudTransitionPanel>().SetBtn(false, () =>
                    {
                        task.SetResult(true);
                    }, () =>
                    {
                        task.SetResult(false);
                    }, "");

                    graphicRaycaster.enabled = true;
                    if (!await task.Task)
                    {
                        return null;
                    }
                    else
                    {
                        graphicRaycaster.enabled = false;
                    }
                }
                ui_obj = await LoadUIAssetAsync(ui_type);
                graphicRaycaster.enabled = true;
            }

            if(ui_type != UITypes.common_tips) GetUIAsyncEvent(ui_type);
            if (ui_obj != null && !ui_obj.activeSelf)
            {
                ui_obj.SetActive(true);
            }
            
            await Awaiters.NextFrame;
            return ui_obj;
        }

        public async Task<GameObject> ShowUI(UIType ui_type)
        {
            // Uses the cache or loads, activates the instance, publishes the show event and
            // returns one frame later. It returns null when the prefab fails to load.
            GameObject ui_obj = null;
            if (_UIDict.ContainsKey(ui_type))
            {
                ui_obj = _UIDict[ui_type];
                if (ui_obj == null)
                {
                    _UIDict.Remove(ui_type);
                }
            }

            if (ui_obj == null)
            {
                graphicRaycaster.enabled = false;
                ui_obj = await LoadUIAssetAsync(ui_type);
                graphicRaycaster.enabled = true;
            }

            if(ui_type != UITypes.common_tips) GetUIAsyncEvent(ui_type);
            if (ui_obj != null && !ui_obj.activeSelf)
            {
                ui_obj.SetActive(true);
            }
            
            await Awaiters.NextFrame;
            return ui_obj;
        }

        /// <summary>
        /// 透過UIOffset設置RectTransform的scale和Position
        /// </summary>
        private void SetRectTransform(RectTransform rect, float UIOffset)
        {
            // Any UIOffset of -1 or lower leaves the layout untouched. Larger values shrink the
            // panel from the bottom and the top. A fixed 20 units is always added at the bottom,
            // and at the top the larger of the safe-area inset and the scaled offset is used.
            if (UIOffset > -1)
            {
                //此區間後UIOffset作用較弱且正常，為調整易度先寫死
                float start = 1.777778f;   //舊版16:9後開始影響，目前引用我司數值1.777778
                float end = 2.16f;         //手機上畫面比例上限
                var val = System.Math.Clamp((float)Screen.height / (float)Screen.width, start, end);
                // The offset grows linearly from 0 at an aspect of 1.777778 up to the full
                // UIOffset at 2.16. Example: 1080x2160 gives an aspect of 2.0, t = 0.5814, and a
                // UIOffset of 100 becomes 58.1. Landscape aspects clamp to the start value and get
                // 0.
                var realOffset = (((val - start) / (end - start)) * UIOffset);
                rect.offsetMin = new Vector2(0, realOffset + 20);
                float offsetMax = anchorMax > realOffset ? anchorMax : realOffset;
                rect.offsetMax = new Vector2(0, -offsetMax);
            }
        }

        /// <summary>
        /// 异步加载对应大厅UI实例
        /// </summary>
        /// <param name="ui_type">UI类型</param>
        private async Task<GameObject> LoadUIAssetAsync(UIType ui_type)
        {
            // Every call loads the prefab, taking a new handle. If an instance appeared while this
            // call waited, the new handle is released and the existing instance is returned. A
            // null prefab returns null. A new instance keeps the prefab's own active state.
            var prefab = await Addressables.LoadAssetAsync<GameObject>(ui_type.Path).Task;
            var ui_obj = default(GameObject);
            if (prefab != null)
            {
                if (!_UIDict.ContainsKey(ui_type))
                {
                    var UIParent = alertUIList != null && alertUIList.Contains(ui_type) ? alertContainer : this.transform;
                    ui_obj = Instantiate(prefab, UIParent);
                    ui_obj.name = ui_type.Name;
                    var rect = ui_obj.GetComponent<RectTransform>();
                    SetRectTransform(rect, ui_type.UIOffset);
                    if (_topSibling != null)
                    {
                        // A new child lands in the last position, so the pinned transform is moved
                        // back above it.
                        _topSibling.SetAsLastSibling();
                    }
                    _UIDictABB[ui_type] = prefab;
                    _UIDict.Add(ui_type, ui_obj);
                }
                else
                {
                    ui_obj = _UIDict[ui_type];
                    Addressables.Release(prefab);
                }
            }
            return ui_obj;
        }

        /// <summary>
        /// 隱藏特定UI
        /// </summary>
        public async void HideUI(UIType ui_type)
        {
            // Keeps the cached instance. The hide event is published only when the instance was
            // active, one frame after deactivation.
            if (_UIDict.ContainsKey(ui_type) && _UIDict[ui_type] != null)
            {
                var ui_obj = _UIDict[ui_type];
                if (ui_obj.transform == _topSibling)
                {
                    _topSibling = null;
                }
                if (ui_obj.activeSelf)
                {
                    ui_obj.SetActive(false);
                    await Awaiters.NextFrame;
                    GetUIAsyncEvent(ui_type, false);
                }
            }
        }

        /// <summary>
        /// 设置此ui显示在最上方
        /// </summary>
        public void SetAlwaysTopSibling(Transform top_transform)
        {
            // Only records the transform. It moves to the top the next time a UI is instantiated
            // or PutOnTop runs.
            _topSibling = top_transform;
        }

        /// <summary>
        /// 将此ui显示在当前组件最上方
        /// </summary>
        public void PutOnTop(Transform ui_trans)
        {
            // Reparents under the root, keeping the world position, places it last, and then
            // restores the pinned transform above it.
            ui_trans.SetParent(RectTrans);
            ui_trans.SetAsLastSibling();
            if (_topSibling != null)
            {
                _topSibling.SetAsLastSibling();
            }
        }

        #region Cache and get sprite atlas
        /// <summary>
        /// 透過SpriteAtlasName和SpriteName取得Sprite
        /// 若Atlas查詢不到或取得不到Sprite則錯誤提醒
        /// </summary>
        public Sprite GetSprite(string atlas_name, string sprite_name)
        {
            // The first request for an atlas loads it synchronously with WaitForCompletion, which
            // blocks the main thread. A sprite result, including null, is cached, so a missing
            // name logs an error on every call without asking the atlas again. A failed atlas load
            // caches nothing, so the next call tries the load again.
            Sprite ret = null;
            if (_atlasDict.TryGetValue(atlas_name, out var atlas_cache))
            {
                if (atlas_cache.spriteDict.ContainsKey(sprite_name))
                {
                    ret = atlas_cache.spriteDict[sprite_name];
                }
                else
                {
                    ret = atlas_cache.atlas.GetSprite(sprite_name);
                    atlas_cache.spriteDict[sprite_name] = ret;
                }
            }
            else
            {
                var atlas = Addressables.LoadAssetAsync<SpriteAtlas>(atlas_name).WaitForCompletion();
                if (atlas != null)
                {
                    var cache = new SpriteAtlasCache();
                    cache.atlas = atlas;
                    ret = atlas.GetSprite(sprite_name);
                    cache.spriteDict[sprite_name] = ret;
                    _atlasDict[atlas_name] = cache;
                }
            }
            if (ret == null)
            {
                Debug.LogError("[UIManager]GetSprite: Not found sprite " + sprite_name + " in Atlas " + atlas_name);
            }

            return ret;
        }

        /// <summary>
        /// 釋放所有ui Atlas引用
        /// </summary>
        public void ClearAllUIAtlasRef()
        {
            // Only forgets the cached atlases and sprites. No Addressables handle is released, and
            // the next GetSprite loads the atlas again.
            _atlasDict.Clear();
        }
        #endregion

        #region 释放图集
        /// <summary>
        /// 释放图集
        /// 有些图集 如果用Image.Overrides设置 释放图集不释放Sprite
        /// </summary>
        public void ReleaseSpriteDic(string dicName)
        {
            // An empty or unknown group name does nothing. Otherwise each stored entry's handle is
            // released once and the group is removed.
            if (string.IsNullOrEmpty(dicName))
            {
                return;
            }

            if (_spriteDict.TryGetValue(dicName, out var dic))
            {
                foreach (var key in dic)
                {
                    Addressables.Release(key.Value);
                }

                _spriteDict.Remove(dicName);
            }
        }

        #endregion

        #region 贴图管理

        /// <summary>
        /// A cache hit assigns the texture synchronously. Otherwise the group is created before
        /// loading, so concurrent calls share it, and a texture stored by another call during the
        /// await wins. In that case the duplicate load is released. A null load leaves rawImage
        /// unchanged.
        /// </summary>
        public async Task SetTexture(RawImage rawImage, string textureName, string dicName = "dicName")
        {
            Dictionary<string, Texture> textures;
            if (this._textureDict.TryGetValue(dicName, out textures))
            {
                if (textures.TryGetValue(textureName, out var saveTexture))
                {
                    rawImage.texture = saveTexture;
                    return;
                }
            }
            else
            {
                textures = new Dictionary<string, Texture>();
                this._textureDict.Add(dicName, textures);
            }

            var texture = await Addressables.LoadAssetAsync<Texture>(textureName).Task;
            //加载完成后再次判断是否存在
            if (texture != null)
            {
                if (textures.ContainsKey(textureName))
                {
                    Addressables.Release(texture);
                    rawImage.texture = textures[textureName];
                }
                else
                {
                    rawImage.texture = texture;
                    textures[textureName] = texture;
                }
            }
        }

        /// <summary>
        /// Each name was stored once per group, so one Release per entry matches one load.
        /// RawImages still using these textures are not cleared.
        /// </summary>
        public void ReleaseTextureDic(string dicName)
        {
            if (string.IsNullOrEmpty(dicName))
            {
                return;
            }

            if (this._textureDict.TryGetValue(dicName, out var dic))
            {
                foreach (var key in dic)
                {
                    Addressables.Release(key.Value);
                }

                this._textureDict.Remove(dicName);
            }
        }

        #endregion
    }
}
