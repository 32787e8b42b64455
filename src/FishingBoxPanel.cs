/*
 * Shows the selected fishing box as a Spine animation, lets the player step through box qualities
 * with buttons or a horizontal swipe, and opens every openable box of that kind at once.
 * Selection, counts and scores live in the shared data provider. Changes come back as GContext
 * events that call ReInit or RefreshOpenBtn to redraw the box and the open button. Opening grants
 * the items and deducts the boxes first, then plays the open animation, the effect and the reward
 * popup in timed steps. The open listener is attached again only after the popup closes, and boxes
 * flying in from the progress bar block the open button until they have all arrived.
 */
using asap.core;
using cfg;
using game;
using GameCore;
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class FishingBoxPanel : BasePanel
{
    [SerializeField] private Button btn_close;
    [SerializeField] private Button btn_open;
    [SerializeField] private Button btn_lastBox;
    [SerializeField] private Button btn_nextBox;

    /// <summary>
    /// One SkeletonGraphic per child of tran_boxAnimation, added in child order in Awake. It is
    /// indexed as QualityCount - 1 - quality, so the highest quality maps to the first child.
    /// </summary>
    List<SkeletonGraphic> boxAnimations = new List<SkeletonGraphic>();
    [Header("Selected UI")]
    [SerializeField] private Transform tran_boxAnimation;
    SkeletonGraphic curAnimation;
    int curAnimationIdx;

    [SerializeField] private GameObject go_cannotOpen;
    [SerializeField] private TMP_Text txt_cannotOpenBtn;
    [SerializeField] private TMP_Text txt_openBtn;

    [SerializeField] private FishingBoxRewardPanel _rewardPanel;

    CanvasGroup canvasGroup;

    [Header("OpenBox")]
    [SerializeField] private List<GameObject> go_toDisappear = new List<GameObject>();
    /// <summary>
    /// Count of FlyingFishingBox events whose arrival has not fired yet. The open button's parent
    /// stays unclickable while this is above zero.
    /// </summary>
    int flyingBox = 0;

    private FishingBoxDataProvier _dataProvider;

    Coroutine _boxShowAnimation;
    Coroutine _boxOpenFx;
    [SerializeField] private float _fxDelay;
    [SerializeField] private float _fxDisappearDelay;
    [SerializeField] private float _fxRewardPopupDelay;


    private void Awake()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        GContext.OnEvent<ChangeSelectedFishingBoxEvent>().Subscribe(x => { OnChangeSelectedBox(x); }).AddTo(disposables);
        GContext.OnEvent<ChangeFishingBoxCountEvent>().Subscribe(x => { OnChangeFishingBoxCount(x); }).AddTo(disposables);
        // Example: two boxes published gives a count of 2. The first arrival leaves 1 and the
        // button stays blocked; the second leaves 0 and unblocks it. Every arrival refreshes the
        // open button.
        GContext.OnEvent<FlyingFishingBox>().Subscribe(x =>
        {
            flyingBox++;
            btn_open.transform.parent.GetComponent<CanvasGroup>().blocksRaycasts = false;
            x.ArriveAction += () =>
            {
                flyingBox--;
                if (flyingBox == 0)
                {
                    btn_open.transform.parent.GetComponent<CanvasGroup>().blocksRaycasts = true;
                }
                RefreshOpenBtn();
            };
        }).AddTo(disposables);
        GContext.OnEvent<SetBtnInteractableEvent>().Subscribe(x =>
        {
            GetComponent<CanvasGroup>().blocksRaycasts = x.Activate;
        }).AddTo(disposables);
        btn_open.onClick.AddListener(OpenFishingBoxEvent);
        btn_lastBox.OnClickAsObservable().Subscribe(x => { SwitchSelectedFishingBox(-1); }).AddTo(disposables);
        btn_nextBox.OnClickAsObservable().Subscribe(x => { SwitchSelectedFishingBox(1); }).AddTo(disposables);
        btn_close.OnClickAsObservable().Subscribe(x => { OnClose(x); }).AddTo(disposables);

        // All children start hidden so that RefreshBox can show only the selected one.
        for (int i = 0; i < tran_boxAnimation.childCount; i++)
        {
            var t = tran_boxAnimation.GetChild(i);
            t.gameObject.SetActive(false);
            boxAnimations.Add(t.GetComponent<SkeletonGraphic>());
        }

        GContext.OnEvent<RewardPanelClose>().Subscribe(OnRewardPanelClose).AddTo(disposables);
        _dataProvider = GContext.container.Resolve<FishingBoxDataProvier>();
    }

    protected override void Start()
    {
        base.Start();
        ReInit();
    }

    private void OnEnable()
    {
        // When the guide for this panel triggers, swiping is turned off and the selection is
        // forced to quality 3.
        if (GContext.container.Resolve<GuideDataCenter>().InspectTriggerGuide("FishingBoxPanel"))
        {
            _dataProvider.CanSwitchBox = false;
            GContext.container.Resolve<FishingBoxDataProvier>().CurSelectedQuality = 3;
        }
    }
    private void OnRewardPanelClose(RewardPanelClose rewardPanelClose)
    {
        GContext.container.Resolve<GuideDataCenter>().InspectTriggerGuide("FishingBoxPanel");
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        btn_open.onClick.RemoveAllListeners();
        btn_nextBox.onClick.RemoveAllListeners();
        btn_lastBox.onClick.RemoveAllListeners();
        GContext.Publish(new RestartShowHomeUIEvent());
        // Stores the selected ID in PlayerPrefs under "FishingBoxSelectedID" when the panel is
        // destroyed.
        PlayerPrefs.SetInt("FishingBoxSelectedID", _dataProvider.CurSelectedID);
    }

    private void ReInit()
    {
        RefreshBox();
        RefreshOpenBtn();
    }

    private void RefreshBox()
    {
        // Hides the previously shown box before showing the newly selected one.
        if (curAnimation != null)
        {
            curAnimation.transform.gameObject.SetActive(false);
        }
        int quality = _dataProvider.CurSelectedQuality;
        SkeletonGraphic anim = boxAnimations[FishingBoxDataProvier.QualityCount - 1 - quality];
        anim.transform.gameObject.SetActive(true);
        // Stops any running show sequence first, so only one coroutine drives Show01/Idle01 at a
        // time.
        if (_boxShowAnimation != null)
        {
            StopCoroutine(_boxShowAnimation);
            _boxShowAnimation = null;
        }
        _boxShowAnimation = StartCoroutine(PlayShow(anim));
        curAnimation = anim;
        curAnimationIdx = FishingBoxDataProvier.QualityCount - 1 - quality;
    }

    IEnumerator PlayShow(SkeletonGraphic anim)
    {
        // Plays Show01 once, then after 0.84 s switches to a looping Idle01.
        anim.AnimationState.SetAnimation(0, "Show01", false);
        yield return new WaitForSeconds(.84f);
        anim.AnimationState.SetAnimation(0, "Idle01", true);
    }

    private void RefreshOpenBtn()
    {
        int count = _dataProvider.GetBoxToOpenCount();
        txt_cannotOpenBtn.text = LocalizationMgr.GetFormatTextValue("UI_FishingBoxPanel_7", "");
        // A count of exactly 1 passes an empty argument; any other count passes the number itself.
        // The cannot-open text always gets an empty argument.
        txt_openBtn.text = LocalizationMgr.GetFormatTextValue("UI_FishingBoxPanel_7", count == 1 ? "" : (object)count);
        // For counts of zero or above, exactly one of the open button and the cannot-open object
        // is visible.
        txt_openBtn.transform.parent.gameObject.SetActive(count > 0);
        go_cannotOpen.SetActive(count == 0);
    }

    private void SwitchSelectedFishingBox(int offset)
    {
        // There is no bounds check here. The published event makes this panel, and any other
        // listener, redraw for the new ID.
        _dataProvider.CurSelectedQuality += offset;
        GContext.Publish(new ChangeSelectedFishingBoxEvent()
        {
            ItemID = _dataProvider.CurSelectedID
        });
    }

    private void OnClose(Unit unit)
    {
        UIManager.Instance.DestroyUI(UITypes.FishingBoxPanel);
    }

    private async void OpenFishingBoxEvent()
    {
        // Removing the listener stops a second click from starting another open while this async
        // sequence runs. It is added back at the very end.
        btn_open.onClick.RemoveAllListeners();
        _dataProvider.CanSwitchBox = false;

        List<int> dropIDs = new List<int>();
        List<ItemData> dropItems = new List<ItemData>();
        int boxToOpenCount = _dataProvider.GetBoxToOpenCount();
        int selectedID = _dataProvider.CurSelectedID;
        PlayerItemData itemData = GContext.container.Resolve<PlayerItemData>();
        var dataMap = GContext.container.Resolve<Tables>().TbItem.DataMap;
        for (int i = 0; i < boxToOpenCount; i++)
        {
            dropIDs.AddRange(_dataProvider.GetFishingBoxDropID());
        }
        dropIDs.ForEach(x => dropItems.AddRange(itemData.GetItemDataByDropIdAndType(x)));
        // Items whose type is an item fragment with the random subtype are replaced by the first
        // item of their RedirectID drop. Those replacements are what gets granted and shown.
        for (int i = 0; i < dropItems.Count; i++)
        {
            var originItem = dataMap[dropItems[i].id];
            if (originItem.Type == (int)CategoryType.ItemFragment && originItem.SubType == (int)ItemType.Random)
            {
                var randomItem = itemData.GetItemDataByDropIdAndType(originItem.RedirectID)[0];
                dropItems[i] = randomItem;
            }
        }
        foreach (var i in dropItems)
        {
            itemData.AddItem(i, false);
        }

        // Uses the count and ID read before the grant, so the boxes deducted match the boxes
        // rolled.
        _dataProvider.SetBoxRewardScore(selectedID, boxToOpenCount);
        _dataProvider.Data.SetFishingBoxCount(selectedID, -boxToOpenCount);
        GContext.Publish(new OpenFishingBoxEvent() { ItemID = selectedID });

        foreach (GameObject toDisappear in go_toDisappear)
        {
            toDisappear.SetActive(false);
        }
        canvasGroup.blocksRaycasts = false;

        if (_boxShowAnimation != null) StopCoroutine(_boxShowAnimation);
        // Children with an index above 2 play Open01; the rest play Open02.
        curAnimation.AnimationState.SetAnimation(0, curAnimationIdx > 2 ? "Open01" : "Open02", false);

        GContext.Publish(new Game.EventUISound("audio_ui_box_open"));

        // Timeline from the click: effect at _fxDelay, popup at _fxRewardPopupDelay. The second
        // wait is relative, e.g. _fxDelay 0.5 and popup delay 2 give waits of 0.5 s then 1.5 s.
        await new WaitForSeconds(_fxDelay);

        if (_boxOpenFx != null) StopCoroutine(_boxOpenFx);
        // The effect child is named from 5 - curAnimationIdx, e.g. index 2 looks up
        // fx_fishingbox_open_03.
        _boxOpenFx = StartCoroutine(PlayFx(curAnimation.transform.Find($"fx_fishingbox_open_0{5 - curAnimationIdx}").gameObject));

        await new WaitForSeconds(_fxRewardPopupDelay - _fxDelay);

        canvasGroup.blocksRaycasts = true;
        GContext.Publish(new ShowData(dropItems, RewardType.FishBox));
        GContext.Publish(new ShowData());
        await Awaiters.Seconds(1);

        var popupdata = new RewardPopupData();
        GContext.Publish(popupdata);
        // Waits for the popup's task only if a listener set one; otherwise it continues at once.
        if (popupdata.tcs != null)
            await popupdata.tcs.Task;

        foreach (var o in go_toDisappear)
        {
            o.SetActive(true);
        }
        RefreshOpenBtn();
        _dataProvider.CanSwitchBox = true;

        // Replays the show sequence inline, since the show coroutine was stopped when the open
        // began.
        curAnimation.AnimationState.SetAnimation(0, "Show01", false);
        await new WaitForSeconds(.84f);
        curAnimation.AnimationState.SetAnimation(0, "Idle01", true);

        btn_open.onClick.AddListener(OpenFishingBoxEvent);
    }

    private IEnumerator PlayFx(GameObject fx)
    {
        // Turning it off and on again restarts the effect if it was still active.
        fx.SetActive(false);
        fx.SetActive(true);
        // Counted from the effect's start, so the effect hides _fxDisappearDelay after the open
        // began.
        yield return new WaitForSeconds(_fxDisappearDelay - _fxDelay);
        fx.SetActive(false);
    }

    private void GetFishingBoxProgressReward()
    {

    }

    private void OnChangeSelectedBox(ChangeSelectedFishingBoxEvent data)
    {
        ReInit();
    }

    private void OnChangeFishingBoxCount(ChangeFishingBoxCountEvent data)
    {
        RefreshOpenBtn();
    }

    float beginDragPosX;
    private void Update()
    {
        if (_dataProvider.CanSwitchBox)
        {
            if (Input.GetMouseButtonDown(0))
            {
                OnBeginDrag();
            }

            if (Input.GetMouseButtonUp(0))
            {
                OnEndDrag();
            }

        }
    }

    private void OnBeginDrag()
    {
        beginDragPosX = Input.mousePosition.x;
    }

    private void OnEndDrag()
    {
        // A release counts as a swipe only beyond a quarter of the screen width, which is integer
        // division. Swiping right selects the previous quality (-1) and swiping left the next one
        // (+1).
        if (Mathf.Abs(Input.mousePosition.x - beginDragPosX) > Screen.width / 4)
        {
            if (Input.mousePosition.x > beginDragPosX)
            {
                SwitchSelectedFishingBox(-1);
            }
            else
            {
                SwitchSelectedFishingBox(1);
            }
        }
    }
}
