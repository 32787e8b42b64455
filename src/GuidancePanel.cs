/*
 * Runs one step of an on-screen tutorial. When enabled it reads the current step definition from
 * GuideDataCenter and finds that step's panel under the UI canvas. It then starts timed coroutines
 * that place a hollowed mask, a text box, a pointing finger and an invisible click button over the
 * target node. Clicks, holds and timers all lead to AddIndex, which hands control back to
 * GuideDataCenter to advance the guide. Each coroutine compares a captured definition with
 * curDefine, so a late timer cannot advance a newer step, and everything added to other panels is
 * removed on disable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using asap.core;
using DG.Tweening;
using Game;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GuidancePanel : MonoBehaviour
{
    public Image mask;
    public Button maskBg;
    public Button btn_skip;
    public UIButtonDouble btn_next;
    public RectTransform Hollowed;
    public GameObject subCircleMask;
    public GameObject subRectMask;
    public Button btn_next_all;
    public Transform finger;
    private Animator animator;
    public GameObject npc_chat1;

    public GameObject npc_chat2;

    public GameObject chat;
    public TMP_Text text_chat1;
    public TMP_Text text_chat2; 
    public TMP_Text text_chat3;
    public RectTransform arrow_down;
    public RectTransform arrow_up;
    public RectTransform arrow_left;
    public RectTransform arrow_right;

    public Transform TargetNode; //目标节点
    public GameObject hideGo;
    /// <summary>
    /// Seconds before the click button appears; OnEnable sets it to 0.1, or to the largest of the
    /// step's delays.
    /// </summary>
    public float clickDelayed = 0;
    /// <summary>
    /// Tween length for the hollow resize, read once from the guide settings in Awake.
    /// </summary>
    private float duration; //动画时间
    /// <summary>
    /// Counts taps on maskBg for the current step; OnEnable resets it and AddClickCount compares it
    /// with MaxClickNum to show the skip button early.
    /// </summary>
    private int clickCount=0; //马赛克的点击次数
    /// <summary>
    /// Height of the UI root, used to size the full-screen mask and the no-mask click button as
    /// squares.
    /// </summary>
    private float height;
    /// <summary>
    /// Last voice clip published by SetTextBox, kept so AddIndex can fade it out.
    /// </summary>
    private AssetReferenceAudioVoiceClip data;

    /// <summary>
    /// Set in Start and cleared in OnDestroy, so it is null before the first Start.
    /// </summary>
    public static GuidancePanel Instance;
    private IDisposable disposable;
    private IDisposable disposable1;
    private GuidanceDefine curDefine;
    private IsShowGuidance isShowGuidance;
    /// <summary>
    /// True between pointer down and pointer up on btn_next; the hold coroutine only advances while
    /// it is still set.
    /// </summary>
    private bool isDown;
    private float startTimer;
    /// <summary>
    /// Length of the last press in seconds, written on pointer up and checked by Next for hold
    /// steps.
    /// </summary>
    private float endTimer;
    /// <summary>
    /// Reported through IsShowGuidance; OnEnable sets it false, and it turns true once the mask
    /// tween or the click button is in place.
    /// </summary>
    private bool isStop;
    private Canvas TopRoot;
    private GraphicRaycaster graphicRaycaster;
    /// <summary>
    /// The running hold timer, kept so a new press restarts it instead of stacking timers.
    /// </summary>
    private Coroutine coroutine;
    private GuideDataCenter guideDataCenter;
    private void Awake()
    {
        guideDataCenter=GContext.container.Resolve<GuideDataCenter>();
        
        Hollowed = transform.Find("Hollowed").GetComponent<RectTransform>();
        mask = transform.Find("mask").GetComponent<Image>();
        maskBg = transform.Find("TopRoot/maskBg").GetComponent<Button>();
        btn_skip = transform.Find("TopRoot/btn_skip").GetComponent<Button>();
        btn_next = transform.Find("TopRoot/btn_next").GetComponent<UIButtonDouble>();
        subCircleMask = Hollowed.transform.Find("Circle").gameObject;
        subRectMask = Hollowed.transform.Find("Rect").gameObject;
        btn_next_all = transform.Find("TopRoot/btn_next_all").GetComponent<Button>();
        btn_next.ExecuteCount = 2;
        TopRoot = transform.Find("TopRoot").GetComponent<Canvas>();
        graphicRaycaster = TopRoot.GetComponent<GraphicRaycaster>();
        
        finger = transform.Find("TopRoot/finger");
        animator = finger.GetComponent<Animator>();
        npc_chat1 = transform.Find("TopRoot/npc_chat1").gameObject;
        npc_chat2 = transform.Find("TopRoot/npc_chat2").gameObject;
        chat = transform.Find("TopRoot/chat").gameObject;
        text_chat1 = npc_chat1.transform.Find("bg/text_info").GetComponent<TMP_Text>();
        text_chat2 = npc_chat2.transform.Find("text_info").GetComponent<TMP_Text>();
        text_chat3 = chat.transform.Find("bg/text_info").GetComponent<TMP_Text>();
        arrow_down = chat.transform.Find("bg/arrow_down").GetComponent<RectTransform>();
        arrow_up = chat.transform.Find("bg/arrow_up").GetComponent<RectTransform>();
        arrow_left = chat.transform.Find("bg/arrow_left").GetComponent<RectTransform>();
        arrow_right = chat.transform.Find("bg/arrow_right").GetComponent<RectTransform>();
        // Sampled once here, so later changes to the UI root size are not picked up.
        height = GameCore.UIManager.Instance.RectTrans.sizeDelta.y;
        duration = guideDataCenter.guidanceDefineSetting.duration;
    }

    private void Start()
    {
        // Assigned in Start, which runs after the first OnEnable.
        Instance = this;
        
        // Listeners are added once here rather than in OnEnable, so re-enabling the panel does not
        // add them twice.
        btn_next.onUp.AddListener(OnUp);
        btn_next.onDown.AddListener(OnDown);
        btn_next.onClick.AddListener(Next);
        btn_next_all.onClick.AddListener(Next);
        maskBg.onClick.AddListener(AddClickCount);
        btn_skip.onClick.AddListener(SkipNext);
    }

    private void OnUp()
    {
        isDown = false;
        endTimer = Time.time - startTimer;
    }

    private void OnDown()
    {
        // For Down steps the press itself completes the step: the pointer is released at once and
        // the guide advances without waiting for a click.
        if (curDefine.completeType == CompleteType.Down)//戳地面完成类型
        {
            btn_next.OnPointerUp(btn_next.PointerEventData);
            AddIndex();
            return;
        }

        isDown = true;
        startTimer = Time.time;
        // The captured definition lets the coroutine tell whether the step changed during the
        // wait.
        GuidanceDefine gDef = curDefine;
        if (coroutine!= null)
        {
            StopCoroutine(coroutine);
        }
        coroutine=StartCoroutine(OnDownIng(gDef));
    }

    private IEnumerator<WaitForSeconds> OnDownIng(GuidanceDefine guidanceDefine)
    {
        // Example: holdTime 1.5 on a Hold step with the finger still down after 1.5 s releases and
        // advances; if the finger lifted earlier, isDown is false and Next judges the press
        // instead.
        yield return new WaitForSeconds(curDefine.holdTime);
        if (isDown && curDefine.fingerType==FingerType.Hold && guidanceDefine==curDefine)
        {
            OnUp();
            AddIndex();
        }
    }

    private void AddClickCount()
    {
        clickCount++;
        // Example: with MaxClickNum 3, the third tap on the background shows skip before
        // ShowSkip's timer would.
        if (clickCount>=guideDataCenter.guidanceDefineSetting.MaxClickNum)
        {
            btn_skip.gameObject.SetActive(true);
        }
    }
    
    public void OnEnable()
    {
        guideDataCenter = GContext.container.Resolve<GuideDataCenter>();
        // Every coroutine started below reads curDefine, so it is copied from the data center
        // before anything else runs.
        curDefine =guideDataCenter.curDefine; 
        // Moved to the top of its siblings so the mask and buttons cover the guided panel.
        transform.SetAsLastSibling();
        clickCount = 0;
        // All controls start hidden; the coroutines below reveal each one after its own delay.
        btn_skip.gameObject.SetActive(false);
        finger.gameObject.SetActive(false);
        btn_next.gameObject.SetActive(false);
        btn_next_all.gameObject.SetActive(false);
        arrow_down.gameObject.SetActive(false);
        arrow_up.gameObject.SetActive(false);
        arrow_left.gameObject.SetActive(false);
        arrow_right.gameObject.SetActive(false);
        
        //有弹窗类型的根节点(防止有些引导节点使用了不同的根节点)
        string panelName=guideDataCenter.CurPanelName;
        // The data center's current panel name wins; the step's own panelName is only the
        // fallback.
        if (string.IsNullOrEmpty(panelName))
        {
            panelName=curDefine.panelName;
        }
        var panel =GameCore.UIManager.Instance.UICanvas.transform.Find(panelName);
        if (panel==null)//路亚点秒钓的上钩动画导致带Clone
        {
           // Second lookup uses the instantiated-copy name, e.g. Panel becomes Panel(Clone).
           panel =GameCore.UIManager.Instance.UICanvas.transform.Find(panelName+"(Clone)");
        }
        if (panel!=null)
        {
            hideGo = null;
            string pathlastName;
            // Paths may begin with the panel name; the text up to the first '/' is then cut so
            // Find runs relative to the panel, e.g. "Panel/root/item" becomes "root/item".
            if (!string.IsNullOrEmpty(curDefine.hideRootPath))
            {
                pathlastName = curDefine.hideRootPath;
                if (pathlastName.Contains(curDefine.panelName+"/"))
                {
                    pathlastName = pathlastName.Substring(pathlastName.IndexOf('/') + 1);
                }
                // hideGo stays referenced so AddIndex can show it again when endAutoShow is set.
                hideGo = panel.transform.Find(pathlastName).gameObject;
            }
            if (hideGo!=null)
            {
                hideGo.SetActive(false);
            }
            if (!string.IsNullOrEmpty(curDefine.showRootPath))
            {
                pathlastName = curDefine.showRootPath;
                if (pathlastName.Contains(curDefine.panelName+"/"))
                {
                    pathlastName = pathlastName.Substring(pathlastName.IndexOf('/') + 1);
                }
                var showGo=panel.transform.Find(pathlastName)?.gameObject;
                if (showGo!=null)
                {
                    showGo.SetActive(true);
                }
            }
        }
        isStop = false;
        
        // Stops the previous step's coroutines, including a pending hold check or auto-advance,
        // before this step starts its own.
        StopAllCoroutines();
        StartCoroutine(SetMask(curDefine,panel));
        StartCoroutine(SetTextBox(curDefine,panel));
        if (curDefine.isFinger)
        {
            StartCoroutine(ShowFinger(panel));
        }

        // Example: delays of click 0.5, finger 1.0, mask 0.3 and text 0.8 give 1.0 s, so the
        // button never appears before the finger, mask or text. Without isDelayedClick the button
        // appears after 0.1 s.
        clickDelayed = 0.1f;
        if (curDefine.isDelayedClick)
        {
            clickDelayed = curDefine.clickDelayed;
            if (clickDelayed<curDefine.fingerDelayed)
            {
                clickDelayed = curDefine.fingerDelayed;
            }
            if (clickDelayed<curDefine.maskDelayed)
            {
                clickDelayed = curDefine.maskDelayed;
            }
            if (clickDelayed<curDefine.textDelayed)
            {
                clickDelayed = curDefine.textDelayed;
            }
        }
        StartCoroutine(ShowBtnNext(panel));
        StartCoroutine(ShowSkip());
        // Both subscriptions are disposed in OnDisable.
        disposable =GContext.OnEvent<IsShowGuidance>().Subscribe(IsShowGuidance);
        disposable1= GContext.OnEvent<GetUIAsyncEvent>().Subscribe(OnGetUIAsyncEvent);
    }

    /// <summary>
    /// Components added to highlighted nodes on other panels; they are tracked here so OnDisable
    /// can remove them.
    /// </summary>
    private List<Canvas> canvasList=new List<Canvas>();
    private List<GraphicRaycaster> raycastResults=new List<GraphicRaycaster>();

    private void ShowHighlightedNode(Transform panel)
    {
        if (curDefine.highlightedNode==null || curDefine.highlightedNode.Length == 0)
        {
            return;
        }
        for (int i = 0; i < curDefine.highlightedNode.Length; i++)
        {
            var path = curDefine.highlightedNode[i];
            if (path.Contains(curDefine.panelName+"/"))
            {
                path = path.Substring(path.IndexOf('/') + 1);
            }
            var node = panel.transform.Find(path);
            if (node == null)
            {
                continue;
            }
        
            // The node gets its own overriding canvas sorted one order below TopRoot, so the
            // finger and buttons still draw over it; the added raycaster lets the node take clicks
            // on that canvas.
            var taxCanvas= node.gameObject.AddComponent<Canvas>();
            taxCanvas.overrideSorting = true;
            taxCanvas.sortingOrder = TopRoot.sortingOrder - 1;
            taxCanvas.additionalShaderChannels = AdditionalCanvasShaderChannels.TexCoord1;
            canvasList.Add(taxCanvas);
            var taxGraphicRaycaster = node.gameObject.AddComponent<GraphicRaycaster>();
            raycastResults.Add(taxGraphicRaycaster);
        }
    }

    private void OnGetUIAsyncEvent(GetUIAsyncEvent data)
    {
        if (data.show && data.uIType!=UITypes.RewardPopupPanel)//避免挡住了新获得的畅销鱼类型图片
        {
            transform.SetAsLastSibling();
        }
    }

    private void IsShowGuidance(IsShowGuidance data)
    {
        // The event object is filled in place and kept, so OnDisable can complete its task source
        // when the step ends.
        isShowGuidance =data;
        isShowGuidance.isShow = true;
        isShowGuidance.isStop = isStop;
        isShowGuidance.curIndexDes = curDefine.Description;
        isShowGuidance.curIndex = guideDataCenter.curSaveData.guideSubIndex;
        isShowGuidance.curGroupName = guideDataCenter.curGroupDefine.groupName;
        isShowGuidance.fingerType = curDefine.fingerType;
    }

    private void OnDisable()
    {
        // DestroyImmediate removes the added components in the same frame, returning highlighted
        // nodes to their own canvas.
        foreach (var taxGraphicRaycaster in raycastResults)
        {
            DestroyImmediate(taxGraphicRaycaster);
        }
        raycastResults.Clear();
        for (int i = 0; i <  canvasList.Count; i++)
        {
            DestroyImmediate( canvasList[i]);
        }
        canvasList.Clear();
        if (isShowGuidance!=null)
        {
            isShowGuidance.tcs.SetResult(true);
            isShowGuidance = null;
        }

        if (disposable != null)
        {
            disposable.Dispose();
            disposable = null;
        }

        if (disposable1 != null)
        {
            disposable1.Dispose();
            disposable1 = null;
        }
    }

    private IEnumerator<WaitForSeconds> ShowSkip()
    {
        // Skip appears after the configured time whatever the tap count.
        yield return new WaitForSeconds(guideDataCenter.guidanceDefineSetting.ShowSkipTimer);
        btn_skip.gameObject.SetActive(true);
    }
    private IEnumerator<WaitForSeconds> ShowBtnNext(Transform panel)
    {
        GuidanceDefine gDef = curDefine;
        yield return new WaitForSeconds(clickDelayed);
        isStop = true;
        // With a mask, the click area follows the step: ClickSpace opens the full-screen button;
        // otherwise btn_next moves onto the target and takes its rect size. With no target it
        // becomes a centred maskRadius square, e.g. 200×200 for maskRadius 200.
        if (curDefine.maskType != MaskType.None)
        {
            if (curDefine.completeType == CompleteType.ClickSpace)//点击空白完成类型
            {
                btn_next_all.gameObject.SetActive(true);
            }
            else
            {
                Vector2 size1 =new Vector2(curDefine.maskRadius, curDefine.maskRadius);
                if (!string.IsNullOrEmpty(curDefine.buttonPath))
                {
                    var pathlastName = curDefine.buttonPath;
                    if (pathlastName.Contains(curDefine.panelName+"/"))
                    {
                        pathlastName = pathlastName.Substring(pathlastName.IndexOf('/') + 1);
                    }
                    TargetNode = panel.transform.Find(pathlastName);
                }
                else
                {
                    TargetNode = null;
                }
                if (TargetNode != null)
                {
                    btn_next.transform.position = TargetNode.position;
                    size1=TargetNode.GetComponent<RectTransform>().rect.size;
                }
                else
                {
                    btn_next.transform.localPosition = Vector3.zero;
                }
                btn_next.GetComponent<RectTransform>().sizeDelta = size1;
                btn_next.gameObject.SetActive(true);
            }
        }
        else
        {
            // Without a mask the button is a centred square with sides equal to the UI height.
            btn_next.transform.localPosition = Vector3.zero;
            btn_next.GetComponent<RectTransform>().sizeDelta =new Vector2(height,height);
            btn_next.gameObject.SetActive(true);
        }

        // Auto-advance: after outHideDelayed the step completes by itself, unless the captured
        // definition no longer matches because the step already advanced.
        if (gDef.isOutHide)
        {
            yield return new WaitForSeconds(gDef.outHideDelayed);
            if (gDef==curDefine)
            {
                OnUp();
                AddIndex();
            }
        }
    }

    private IEnumerator<WaitForSeconds> ShowFinger(Transform panel)
    {
        yield return new WaitForSeconds(curDefine.fingerDelayed);
        //此时需要判断节点，因为存在停顿，设置引导节点坐标时 引导节点还未展示到节点，会导致出现偏差
        if (!string.IsNullOrEmpty(curDefine.buttonPath))
        {
            var pathlastName = curDefine.buttonPath;
            if (pathlastName.Contains(curDefine.panelName+"/"))
            {
                pathlastName = pathlastName.Substring(pathlastName.IndexOf('/') + 1);
            }
            TargetNode = panel.transform.Find(pathlastName);
        }
        else
        {
            TargetNode = null;
        }
        // The finger sits on the target's position, or at the panel centre when no target is
        // found.
        if (TargetNode != null)
        {
            finger.position = TargetNode.position;
        }
        else
        {
            finger.localPosition  = Vector3.zero;
        }
        
        finger.gameObject.SetActive(true);
        // Hold and Slid steps play their own loop animation states; every other finger type plays
        // the default loop.
        switch (curDefine.fingerType)
        {
            case FingerType.Hold:
                animator.Play("finger_loop2");
                break;
            case FingerType.Slid:
                animator.Play("finger_loop3");
                break;
            default:
                animator.Play("finger_loop");
                break;
        }
        // Rotates the finger about the z axis by fingerRotate degrees.
        finger.localEulerAngles = Vector3.forward*curDefine.fingerRotate;
    }

    
    /// <summary>
    /// 遮罩动画
    /// </summary>
    /// <param name="guide"></param>
    /// <param name="panel"></param>
    /// <returns></returns>
    private IEnumerator<WaitForSeconds> SetMask(GuidanceDefine guide,Transform panel)
    {
        // Hollowed shows only for Black masks; the circle and rect children choose the hollow
        // shape.
        Hollowed.gameObject.SetActive(guide.maskType == MaskType.Black);//镂空遮罩界面的显示/隐藏
        subCircleMask.gameObject.SetActive(curDefine.hollowedType == HollowedType.Circle);//圆形遮罩(现实)
        subRectMask.gameObject.SetActive(curDefine.hollowedType == HollowedType.Rect);//方形遮罩(现实)
        if (guide.maskType == MaskType.Black)//黑色遮罩
        {
            Vector2 size1 =new Vector2(curDefine.maskRadius, curDefine.maskRadius);
            Hollowed.transform.localPosition = Vector3.zero;
            // Starts as a square twice the UI height, covering the screen, and shrinks onto the
            // target after maskDelayed.
            Hollowed.sizeDelta =new Vector2(height*2, height*2);//遮罩区域大小
            //控制遮罩显示，以及默认带有的动画时间
            yield return new WaitForSeconds(curDefine.maskDelayed);
            
            //此时需要判断节点，因为存在停顿，设置引导节点坐标时 引导节点还未展示到节点，会导致出现偏差
            if (!string.IsNullOrEmpty(curDefine.buttonPath))
            {
                var pathlastName = curDefine.buttonPath;
                if (pathlastName.Contains(curDefine.panelName+"/"))
                {
                    pathlastName = pathlastName.Substring(pathlastName.IndexOf('/') + 1);
                }
                TargetNode = panel.transform.Find(pathlastName);
            }
            else
            {
                TargetNode = null;
            }
            if (TargetNode != null)//修改引导挖空的大小位置
            {
                Vector2 size = TargetNode.GetComponent<RectTransform>().rect.size;
                if (guide.hollowedType == HollowedType.Circle)//圆形遮罩(计算现实)
                {
                    // Example: target 100×80 with maskRadius 50 gives 120×100; a large maskRadius
                    // that makes a side negative clamps it to 1. Rect hollows keep the maskRadius
                    // square as the tween size.
                    size1 = new Vector2(size.x+70, size.y+70)-size1;
                    if (size1.y<0)
                    {
                        size1.y = 1;
                    }

                    if (size1.x<0)
                    {
                        size1.x = 1;
                    }
                }
            }
            else
            {
                // With no target the hollow snaps to a centred height square and then tweens to
                // the maskRadius square.
                Hollowed.sizeDelta =new Vector2(height, height);//遮罩区域大小
            }
            if (TargetNode != null)
            {
                Hollowed.transform.position = TargetNode.position;
            }
            // The tween is not awaited, so isStop turns true as soon as it starts.
            Hollowed.DOSizeDelta(size1, duration);//镂空遮罩界面的放大缩小
            isStop = true;
        }
        // For Black steps the blur mask appears only after the delay above; for other steps it is
        // hidden at once.
        mask.gameObject.SetActive(guide.maskType == MaskType.Black);//模糊界面的显示/隐藏

        if (panel!=null)
        {
            // Highlights are added after the mask sequence, so they appear together with the
            // hollow.
            ShowHighlightedNode(panel);
        }
    }

    private IEnumerator<WaitForSeconds> SetTextBox(GuidanceDefine guide,Transform panel)
    {
        npc_chat1.SetActive(false);
        npc_chat2.SetActive(false);
        chat.SetActive(false);
        GameObject skip=null;
        yield return new WaitForSeconds(guide.textDelayed);
        // Example: a canvas height of 1170 gives a factor of 0.5, so pos (0,400) becomes (0,200).
        // Only the unanchored placement uses this scaled value; anchored placement adds the raw
        // guide.pos.
        var rect =transform.GetComponent<RectTransform>().rect;
        float canvasHeight = rect.height;
        var pos = guide.pos;
        pos.y *= (canvasHeight/2340);
        Transform anchorNode=null;
        if (!string.IsNullOrEmpty(guide.anchorPath) && panel!=null)
        {
            var pathlastName = guide.anchorPath;
            if (pathlastName.Contains(curDefine.panelName+"/"))
            {
                pathlastName = pathlastName.Substring(pathlastName.IndexOf('/') + 1);
            }
            anchorNode = panel.transform.Find(pathlastName);
        }
        if (guide.textBoxType == TextBoxType.Head)
        {
            text_chat1.text = LocalizationMgr.GetText(guide.textContent);
            if (anchorNode!=null)
            {
                // The box takes the anchor's world height but keeps its own x and z, then is
                // offset by guide.pos.
                var trans = anchorNode.position;
                trans.x = npc_chat1.transform.position.x;
                trans.z = npc_chat1.transform.position.z;
                npc_chat1.transform.position = trans;
                npc_chat1.GetComponent<RectTransform>().anchoredPosition += guide.pos;
            }
            else
            {
                npc_chat1.GetComponent<RectTransform>().anchoredPosition = pos;
            }

            npc_chat1.SetActive(true);
            skip= npc_chat1.transform.Find("bg/skip").gameObject;
        }
        else if (guide.textBoxType == TextBoxType.All)
        {
            text_chat2.text = LocalizationMgr.GetText(guide.textContent);
            npc_chat2.SetActive(true);
            skip= npc_chat2.transform.Find("skip").gameObject;
        }
        else if (guide.textBoxType == TextBoxType.NoHead || guide.textBoxType == TextBoxType.NoArrow)
        {
            text_chat3.text = LocalizationMgr.GetText(guide.textContent);
            //描述及引导文字
            if (anchorNode!=null)
            {
                var trans = anchorNode.position;

                // The chat box takes its x and z from npc_chat1, not from itself.
                trans.x = npc_chat1.transform.position.x;
                trans.z = npc_chat1.transform.position.z;
                chat.transform.position = trans;
                chat.GetComponent<RectTransform>().anchoredPosition += guide.pos;
            }
            else
            {
                chat.GetComponent<RectTransform>().anchoredPosition = pos;
            }
            chat.SetActive(true);
            skip= chat.transform.Find("skip").gameObject;
        }
        else if (guide.textBoxType == TextBoxType.Popup)
        {
            // Popup steps show no box here; GuideDataCenter opens the popup panel for popupNode.
            GContext.container.Resolve<GuideDataCenter>().ShowGuidancePopupPanel(guide.popupNode);
        }

        // Voice is published only for a valid asset key; the clip is kept in data for the fade in
        // AddIndex.
        if (guide.assetReference!=null && guide.assetReference.RuntimeKeyIsValid())
        {
            data = new AssetReferenceAudioVoiceClip(guide.assetReference);
            GContext.Publish(data);
        }
        // The skip child of whichever box was shown is always hidden.
        if (skip!=null)
        {
            skip.SetActive(false);
        }

    }

    private void SkipNext()
    {
        AddIndex(true);
    }

    private void Next()
    {
        // A hold step advances on click only if the last press lasted at least holdTime, with 1 ms
        // slack: holdTime 1 with a 0.8 s press is ignored, while a 1.2 s press advances. Slid and
        // Down steps ignore clicks; Down steps complete in OnDown.
        if (curDefine.fingerType == FingerType.Hold)
        {
            if (curDefine.holdTime > endTimer-0.001f)
            {
                return;
            }
        }
        else if (curDefine.fingerType == FingerType.Slid || curDefine.completeType == CompleteType.Down)
        {
            return;
        }
        
        AddIndex();
    }

    private void AddIndex(bool is_pass=false)
    {
        // Shows again the object hidden in OnEnable.
        if (hideGo != null && curDefine.endAutoShow)//关闭面板引导结束后显示
        {
            hideGo.SetActive(true);
        }
        
        if (data!=null && data.Sound!=null)
        {
            // The step's voice fades out over 0.5 s as the guide moves on.
            GContext.Publish(new FadeOutEvent(data.Sound, 0.5f));
        }
        // is_pass is true only when the step comes from the skip button.
        guideDataCenter.AddIndex(is_pass);
    }
    private void OnDestroy()
    {
        Instance = null;
    }   
}
