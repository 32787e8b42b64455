/*
 * Shows the map picker and the fish cards of the selected map. InitMap builds one FishMapItemData
 * per map row, unlocking a map by the level stored on the row before it, and hands the list to a
 * looping PanelScroll. Selecting a map runs SetMapList, which sets mapID and then
 * RefreshFishCardUI, which reuses FishItem slots, sorts them in Reordering and animates them in
 * ShowFish. Card refresh events and closing the card view re-run the sort, score bar, upgrade-all
 * button and red points. Entering a map may first ask for confirmation, then loads the environment
 * and waits for the map change to finish before closing.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using cfg;
using DG.Tweening;
using Game;
using GameCore;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using game;
using TMPro;
using asap.core;
using LitJson;
using UniRx;
using Random = UnityEngine.Random;
using Object = UnityEngine.Object;

public class FishingMapPanel : BasePanel
{
    cfg.Tables _tables;


    CanvasGroup canvasGroup;

    GameObject root;
    MapCardInfo root_card;

    Button btn_close;
    Button btn_enter;
    private Button btn_upgradeAll;
    private GameObject current_map;
    private Transform fishContent;
    private GameObject fishItem;
    private GameObject mapItem;

    /// <summary>
    /// Slot pool that is only ever grown. Slot i keeps the index it was created with, and only the
    /// first fishDatas.Count slots are shown for the current map.
    /// </summary>
    List<FishItem> fishItems = new List<FishItem>();
    public List<cfg.FishData> fishDatas = new List<cfg.FishData>();

    RectTransform mapContent;
    PanelScroll mapScrollRect;

    TMP_Text text_map_name;

    FishMapItem curMapItem;
    private List<FishMapItem> fishMapItem;

    List<FishMapItemData> fishMapItemDatas = new List<FishMapItemData>();

    int mapID;

    int mapNameIndex = -1;
    Button btn_score;
    Button btn_questionmark;
    TMP_Text text_score;
    TMP_Text text_score_info;
    Image score_bar;

    float itemWidth;

    Button btn_slider_right;
    Button btn_slider_left;
    GameObject effect_jiman;
    /// <summary>
    /// Scroll targets found by SetBtnSliderRight. They are not wrapped, so they can lie outside the
    /// range of map indices.
    /// </summary>
    int nextRightIndex;
    int nextLeftIndex;

    void Awake()
    {
        root = transform.Find("root").gameObject;
        root_card = transform.Find("root_card").GetComponent<MapCardInfo>();
        canvasGroup = GetComponent<CanvasGroup>();
        btn_questionmark = transform.Find("root/title/btn_questionmark").GetComponent<Button>();
        btn_score = transform.Find("root/bg_title").GetComponent<Button>();
        text_score = transform.Find("root/bg_title/text_title").GetComponent<TMP_Text>();
        text_score_info = transform.Find("root/bg_title/text_info").GetComponent<TMP_Text>();
        score_bar = transform.Find("root/bg_title/bg_bar/bar").GetComponent<Image>();
        mapItem = transform.Find("root/Scroll item/Viewport/item").gameObject;
        mapContent = transform.Find("root/Scroll item/Viewport/Content").GetComponent<RectTransform>();
        fishContent = transform.Find("root/panel_card/ScrollView/Viewport/Content");
        fishItem = transform.Find("root/panel_card/ScrollView/Viewport/Content/Item").gameObject;
        fishItem.SetActive(false);
        mapScrollRect = transform.Find("root/Scroll item").GetComponent<PanelScroll>();
        mapItem.SetActive(false);
        btn_close = transform.Find("root/btn_close").GetComponent<Button>();
        btn_enter = transform.Find("root/btn_enter/btn_green").GetComponent<Button>();
        btn_upgradeAll = transform.Find("root/btn_levelup_all/btn_green").GetComponent<Button>();
        text_map_name = transform.Find("root/text_map_name").GetComponent<TMP_Text>();
        itemWidth = mapItem.GetComponent<RectTransform>().rect.width;
        effect_jiman = transform.Find("root/bg_title/bg_bar/effect_jiman").gameObject;
        btn_slider_right = transform.Find("root/btn_slider_right").GetComponent<Button>();
        btn_slider_left = transform.Find("root/btn_slider_left").GetComponent<Button>();
        current_map = transform.Find("root/current_map").gameObject;
        _tables = GContext.container.Resolve<cfg.Tables>();
    }

    protected override void Start()
    {
        base.Start();
        btn_close.onClick.AddListener(OnClosePanel);
        btn_enter.onClick.AddListener(OnClickEnter);
        btn_score.onClick.AddListener(OnClickScore);
        btn_upgradeAll.onClick.AddListener(OnClickUpgradeAll);
        btn_questionmark.onClick.AddListener(OnClickScore);
        // The slider buttons jump to whichever index the last SetBtnSliderRight scan stored.
        btn_slider_right.onClick.AddListener(() =>
        {
            mapScrollRect.JumpToTarget(nextRightIndex, 0);
        });
        btn_slider_left.onClick.AddListener(() =>
        {
            mapScrollRect.JumpToTarget(nextLeftIndex, 0);
        });
        GContext.container.Resolve<GuideDataCenter>().InspectTriggerGuide(panelName, "", "");
        root_card.btn_close.onClick.AddListener(OnClickCloseCard);
        // AddTo ties the subscription to this component, so it ends when the panel is destroyed.
        GContext.OnEvent<SRefreshFishCardEvent>().Subscribe(x =>
        {
            RefreshFishCardUI(false);
            SetScore();
            RefreshUpgradeAllBtn(mapID);
            RefreshRed();
        }).AddTo(this);

        // InitMap also selects the starting map through SetMapList, which fills the fish list
        // before the card view is hidden again.
        InitMap();
        SetScore();
        OpenCard(false);
    }

    void RefreshRed()
    {
        // First recomputes every map's red-point flag from player fish data. Only then does it ask
        // each view to redraw, because SetRed reads the flag.
        for (int i = 0; i < fishMapItemDatas.Count; i++)
        {
            fishMapItemDatas[i].isRedPoint = GContext.container.Resolve<PlayerFishData>().GetMapRed(fishMapItemDatas[i].fishList);
        }

        if (fishMapItem != null && fishMapItem.Count > 0)
        {
            for (int i = 0; i < fishMapItem.Count; i++)
            {
                fishMapItem[i].SetRed();
            }
        }
    }

    void OnClickCloseCard()
    {
        // Returning from the card view re-sorts without animation, because proficiency or levels
        // may have changed there. It also refreshes the score and only the current map's red
        // point.
        GContext.Publish(new ShowData());
        Reordering(false);
        SetScore();
        
        curMapItem.data.isRedPoint = GContext.container.Resolve<PlayerFishData>().GetMapRed(curMapItem.data.fishList);
        curMapItem.SetRed();
        OpenCard(false);

        RefreshUpgradeAllBtn(mapID);
    }

    void OpenCard(bool isShow)
    {
        root_card.gameObject.SetActive(isShow);
        root.SetActive(!isShow);
    }

    void OnEnable()
    {
        effect_jiman.SetActive(false);
    }

    void ChangeMapName(int index, string mapName)
    {
        // This is passed to every map item as its ChangeMapName callback. The sound and relabel
        // happen only when the index changes, and the label is one-based, so index 2 with name X
        // shows "3.X".
        if (mapNameIndex != index)
        {
            GContext.Publish(new EventUISound(SoundType.audio_ui_fishingmap));
            mapNameIndex = index;
            text_map_name.text = string.Format("{0}.{1}", index + 1, mapName);
        }
    }

    void InitMap()
    {
        fishMapItemDatas.Clear();
        var curindex = 0;
        var list = _tables.TbMapData.DataList;
        var count = list.Count;
        var fc = GContext.container.Resolve<FishingChallengeCenter>();

        var challengeName = LocalizationMgr.GetFormatTextValue("UI_EventChallangePanel_7", fc.challengeMatchMain.Level);
            
        for (int i = 0; i < count; i++)
        {
            FishMapItemData fishmapitem = new FishMapItemData()
            {
                ID = list[i].ID,
                fishList = list[i].FishList,
                name = LocalizationMgr.GetText(list[i].Name_l10n_key),
                progress = 0,
                progressText = "0%",
                icon = list[i].Bg,
                isNew =GContext.container.Resolve<PlayerData>().IsNewMap(i),
                unLock = false,
                isRedPoint = GContext.container.Resolve<PlayerFishData>().GetMapRed(list[i].FishList),
                index = i,
                levelRequired = list[i].LevelRequired,
                ChangeMapName = ChangeMapName,
                challengeIsOpen = fc.IsOpen && list[i].ID == fc.challengeData.mapId && fc.ChallengeState() == 1,
                challengeName = challengeName,
            };
            // Each map requires the LevelRequired stored on the previous row, and the first map
            // requires 0.
            if (i == 0)
            {
                fishmapitem.levelRequired = 0;
            }
            else
            {
                fishmapitem.levelRequired = list[i - 1].LevelRequired;
            }


            if (GContext.container.Resolve<PlayerData>().lv >= fishmapitem.levelRequired)
            {
                fishmapitem.unLock = true;
            }
            else
            {
                // A locked map shows progress only if the previous map is the player's lastMapId.
                // Both levels here are already shifted, so with a previous requirement of 10, this
                // one 20 and player level 15, progress is 0.5 and the text reads "50%".
                if (list[i - 1].ID == GContext.container.Resolve<PlayerData>().lastMapId)
                {
                    fishmapitem.progress = (float)(GContext.container.Resolve<PlayerData>().lv -
                                                   fishMapItemDatas[i - 1].levelRequired) /
                                           (fishmapitem.levelRequired - fishMapItemDatas[i - 1].levelRequired);
                    fishmapitem.progressText = string.Format("{0}%", Mathf.Round(fishmapitem.progress * 100));
                }
            }

            var fishingData = GContext.container.Resolve<FishingData>();
            // The scroll opens on the map whose ID matches FishingData.MapId, and stays on index 0
            // if none matches.
            if (fishmapitem.ID == fishingData.MapId)
            {
                curindex = i;
            }
            fishMapItemDatas.Add(fishmapitem);
        }

        SetMapList(fishMapItemDatas[curindex]);
        mapScrollRect.loop = true;
        fishMapItem = mapScrollRect.Init<FishMapItem,FishMapItemData>(itemWidth, mapItem, OnClickMapItem, fishMapItemDatas, click: true,curindex);
    }

    private void SetBtnSliderRight()
    {
        btn_slider_right.gameObject.SetActive(false);
        btn_slider_left.gameObject.SetActive(false);
        
        
        // Both arrows stay hidden without a selected map or with five maps or fewer.
        if (!curMapItem)
        {
            return;
        }
        
        if (fishMapItemDatas.Count <= 5)
        {
            return;
        }
        
        var index = curMapItem.data.index;
        var count = fishMapItemDatas.Count;
        // Scans outward from the selected map, checking right then left at distances 2, 3 and so
        // on, for count/2 - 1 steps. The first map that is new or has a red point shows that
        // side's arrow and ends the scan. With 8 maps and index 7, the first step checks right 9,
        // which wraps to 1, then left 5.
        for (int i = 0; i < count / 2 - 1; i++)
        {
            nextRightIndex = index + i + 2;
            int newIndex = nextRightIndex % count;
            if (fishMapItemDatas[newIndex].isNew || fishMapItemDatas[newIndex].isRedPoint)
            {
                if (!btn_slider_right.gameObject.activeSelf)
                {
                    btn_slider_right.gameObject.SetActive(true);
                }

                break;
            }

            nextLeftIndex = index - i - 2;
            newIndex = nextLeftIndex % count;
            // C# % keeps the sign of the dividend, so negative remainders are shifted back into
            // range by adding count.
            if (newIndex < 0)
            {
                newIndex += count;
            }
            
            if (fishMapItemDatas[newIndex].isNew || fishMapItemDatas[newIndex].isRedPoint)
            {
                if (!btn_slider_left.gameObject.activeSelf)
                {
                    btn_slider_left.gameObject.SetActive(true);
                }
                break;
            }
        }
    }

    void OnClickFishItem(FishItem fishItem)
    {
        root_card.currentIndex = fishItem.index;
        // Only owned fish can be tapped, and Reordering sorts owned fish ahead of unowned ones. So
        // a slot's index equals its position in this owned-only list handed to the card view.
        root_card.dataList = fishItems.Take(fishDatas.Count).Where((a) => a.IsHas()).Select((a) => a.data).ToList();
        OpenCard(true);
    }

    void OnClickMapItem(FishMapItem item)
    {
        var data = item.data;
        // Opening a new map clears its flag locally, reports it to PlayerData and redraws the
        // badge.
        if (data.isNew)
        {
            data.isNew = false;
            GContext.container.Resolve<PlayerData>().RewardNewMap(data.index);
            item.SetIsNew();
        }

        curMapItem = item;

        // Slides the content so the tapped item sits at the origin over 0.2 s. SetMapList runs
        // only once the slide completes.
        mapContent.DOLocalMoveX(-item.transform.localPosition.x, 0.2f).OnComplete(() =>
        {
            SetMapList(data);
        });
    }

    void RefreshUpgradeAllBtn(int mapID)
    {
        // Shows the button's parent whenever PlayerFishData reports any fish that can level.
        btn_upgradeAll.transform.parent.gameObject.SetActive(
            GContext.container.Resolve<PlayerFishData>().GetFishCanLevel());
    }

    void SetMapList(FishMapItemData data)
    {
        // Reselecting the shown map does nothing. The enter button appears only for a map other
        // than the player's current one, which instead gets the current_map marker.
        if (mapID != data.ID)
        {
            int currentMapId = GContext.container.Resolve<PlayerData>().currentMapId;
            btn_enter.gameObject.SetActive(currentMapId != data.ID);
            current_map.SetActive(currentMapId == data.ID);
            
            SetBtnSliderRight();
            RefreshUpgradeAllBtn(data.ID);
            // mapID must be set before RefreshFishCardUI, which reads the fish list of mapID.
            mapID = data.ID;
            RefreshFishCardUI(true);
            text_map_name.text = string.Format("{0}.{1}", data.index + 1, data.name);
        }
    }

    void RefreshFishCardUI(bool isOneByOne)
    {
        var list = _tables.GetMapData(mapID).FishList;
        int count = list.Count;
        int itemCount = fishItems.Count;
        for (int i = 0; i < itemCount; i++)
        {
            fishItems[i].gameObject.SetActive(false);
        }

        // Rebuilds the data list from the map's FishList in table order. New slots are cloned only
        // when this map has more fish than any map shown so far.
        fishDatas.Clear();


        for (int i = 0; i < count; i++)
        {
            fishDatas.Add(_tables.TbFishData.DataMap[list[i]]);
            if (i >= itemCount)
            {
                var item = Instantiate(fishItem, fishContent);
                var fishItem1 = item.AddComponent<FishItem>();
                fishItem1.index = i;
                fishItems.Add(fishItem1);
                fishItems[i].OnClickAction = OnClickFishItem;
            }
        }

        Reordering(isOneByOne);
    }

    /// <summary>
    /// 卡片重排
    /// </summary>
    void Reordering(bool isOneByOne)
    {
        // Sort rule: owned fish come before unowned ones. Among owned fish, a card whose
        // proficiency reaches CardsRequiredList at its current level, below MaxLevel, comes first.
        // Ties are ordered by ascending ID. For example, owned A (ID 5, can upgrade) precedes
        // owned B (ID 2, cannot), which precedes unowned C (ID 1).
        fishDatas.Sort((a, b) =>
        {
            var aLv = GContext.container.Resolve<PlayerFishData>().GetDataLevel(a.ID);
            var bLv = GContext.container.Resolve<PlayerFishData>().GetDataLevel(b.ID);

            var ap = GContext.container.Resolve<PlayerFishData>().GetCardDataProficiency(a.FishCardID);
            var bp = GContext.container.Resolve<PlayerFishData>().GetCardDataProficiency(b.FishCardID);

            if (ap > 0 && bp > 0)
            {
                var aCardData = _tables.TbFishCard[a.FishCardID];

                var bCardData = _tables.TbFishCard[b.FishCardID];

                bool aNeedUpgrade = false;
                if (aLv < aCardData.MaxLevel)
                {
                    var need = aCardData.CardsRequiredList[aLv];
                    if (ap >= need)
                    {
                        aNeedUpgrade = true;
                    }
                }

                bool bNeedUpgrade = false;
                if (bLv < bCardData.MaxLevel)
                {
                    var need = bCardData.CardsRequiredList[bLv];
                    if (bp >= need)
                    {
                        bNeedUpgrade = true;
                    }
                }

                if (aNeedUpgrade != bNeedUpgrade)
                {
                    if (aNeedUpgrade)
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }

                return a.ID - b.ID;
            }
            else
            {
                if (ap > 0)
                {
                    return -1;
                }
                else if (bp > 0)
                {
                    return 1;
                }
                else
                {
                    return a.ID - b.ID;
                }
            }
        });


        // Binds sorted data to the slots in order, so slot i shows the i-th fish. The running
        // reveal coroutine is stopped so two reveals never animate the same slots.
        for (int i = 0; i < fishDatas.Count; i++)
        {
            fishItems[i].data = fishDatas[i];
            fishItems[i].OnInit();
        }

        if (fish_coroutine != null)
        {
            StopCoroutine(fish_coroutine);
        }

        fish_coroutine = StartCoroutine(ShowFish(isOneByOne));
    }

    Coroutine fish_coroutine;

    public AnimationCurve easeCurve;
    public AnimationCurve FadeEaseCurve;
    [SerializeField] private CanvasGroup cg;
    private Tween fadeTween;

    IEnumerator ShowFish(bool isOneByOne)
    {
        // The animated reveal fades the whole list in over 0.5 s and scales each card up from zero
        // over 0.2 s. The plain path just shows everything at full size and alpha.
        if (isOneByOne)
        {
            fadeTween.Kill();
            cg.alpha = 0;
            fadeTween = cg.DOFadeAlpha(1, 0.5f).SetEase(FadeEaseCurve);
        }
        else
        {
            cg.alpha = 1;
        }

        for (int i = 0; i < fishDatas.Count; i++)
        {
            fishItems[i].gameObject.SetActive(true);

            if (isOneByOne)
            {
                fishItems[i].transform.localScale = Vector3.zero;
                fishItems[i].transform.DOScale(Vector3.one, 0.2f).SetEase(easeCurve);
            }
            else
            {
                fishItems[i].transform.localScale = Vector3.one;
            }

            if (isOneByOne)
            {
                // Stagger for the animated reveal: the first four cards wait 0, 0.01, 0.02 and
                // 0.03 s, and every later card waits 0.04 s.
                if (i <= 3)
                {
                    yield return new WaitForSeconds(0.01f * i);
                }
                else
                {
                    yield return new WaitForSeconds(0.04f);
                }
            }
        }
    }

    void OnClickEnter()
    {
        // Whether a challenge or buff prompt appears depends on the map the player is on now, not
        // the selected one. Both prompts call OnEnterNewMap on confirm.
        if (mapID != 0 && curMapItem.data.unLock)
        {
            int curmapID = (int) GContext.container.Resolve<PlayerData>().currentMapId;
            // 当前所在地图是进行中的活动地图（单个地图）
            var fc = GContext.container.Resolve<FishingChallengeCenter>();
            if (fc.IsOpen && curmapID == fc.challengeData.mapId && fc.ChallengeState() == 1)
            {
                CheckFCC(curmapID);
            }
            // 当前地图带增益效果
            else if (GContext.container.Resolve<BuffDataCenter>().IsMapBuff(curmapID) is {} mapBuff)
            {
                CheckMapBuff(mapBuff);
            }
            else
            {
                OnEnterNewMap();
            }
        }
        else
        {
            // When the map is not enterable, the toast shows LevelRequired from the row whose ID
            // is mapID - 1, the same shifted requirement used to unlock the map.
            var mapData = _tables.TbMapData.GetOrDefault(mapID - 1);
            if (mapData != null)
            {
                ToastPanel.Show(LocalizationMgr.GetFormatTextValue("UI_ToastPanel_4", mapData.LevelRequired));
            }
        }
    }

    // 检查是否有单个地图的活动，弹窗提示
    private async void CheckFCC(int curmapID)
    {
        var go = await UIManager.Instance.ShowUI(UITypes.NoticeConfirmPopupPanel);
        var panel = go.GetComponent<NoticeConfirmPopupPanel>();
        var mapName = LocalizationMgr.GetText(_tables.TbMapData.DataMap[curmapID].Name_l10n_key);
        var text = LocalizationMgr.GetFormatTextValue("UI_EventChallangePanel_21", mapName);
        panel.Init(2, "", text, OnEnterNewMap, null, null, LocalizationMgr.GetText("UI_FishingTargetPopupPanel_Advanced_8"));
    }
    
    // 检查是否有当前地图带效果
    private async void CheckMapBuff(FishBuff mapBuff)
    {
        var fishingData = GContext.container.Resolve<FishingData>();
        var go = await UIManager.Instance.ShowUI(UITypes.NoticeConfirmPopupPanel);
        var panel = go.GetComponent<NoticeConfirmPopupPanel>();
        var mapName = LocalizationMgr.GetText(_tables.TbMapData.DataMap[fishingData.MapId].Name_l10n_key);
        var buffName = LocalizationMgr.GetText(mapBuff.Title_l10n_key);

        // 在特殊的地图效果下，有参数需要填充到文本中
        if (mapBuff.BuffParam is CollectionTargetWeight buffParam)
        {
            var fishName = "";
            var collectingTargetInit = GContext.container.Resolve<FishingEventData>().collectingTargetInit;
            if (collectingTargetInit != null)
            {
                var cfg = collectingTargetInit.FishingExtraDrop;
                if (cfg is ETKeepsake keepsake)
                {
                    // TargetFishIndex is one-based, so 1 picks the first keepsake fish. If no
                    // keepsake target exists, the title is formatted with fishName left as
                    // initialised.
                    var fishId = keepsake.FishIDList[buffParam.TargetFishIndex - 1];
                    fishName = LocalizationMgr.GetText(GContext.container.Resolve<Tables>().TbItem.GetOrDefault(fishId)
                        .Name_l10n_key);
                }
            }
            
            buffName = LocalizationMgr.GetFormatTextValue(mapBuff.Title_l10n_key, fishName);
        }
        
        var msg = LocalizationMgr.GetFormatTextValue("UI_FishingTargetPopupPanel_Advanced_7", buffName, mapName);
        panel.Init(2, "", msg, OnEnterNewMap, null, null,  LocalizationMgr.GetText("UI_FishingTargetPopupPanel_Advanced_8"));
    }

    async void OnEnterNewMap()
    {
        // Input is blocked while the environment loads. If loading fails, a cloud transition panel
        // offers a button that enters the map, and input is re-enabled.
        canvasGroup.blocksRaycasts = false;
        var mapData = _tables.TbMapData.DataMap[mapID];
        var result = await GContext.container.Resolve<ILoadResourceService>().Load(mapData.EnvName);
        if (result)
        {
            EnterNewMap();
        }
        else
        {
            var go = await UIManager.Instance.ShowUI(UITypes.CloudTransitionPanel);
            var panel = go.GetComponent<CloudTransitionPanel>();
            panel.SetBtn(true, EnterNewMap);
            canvasGroup.blocksRaycasts = true;
        }
    }

    async void EnterNewMap()
    {
        canvasGroup.blocksRaycasts = false;
        // The handler completes the event's task source, so closing the panel and ending the
        // transition wait until the map change is done.
        ChangeMapDataAsyncEvent ev = new ChangeMapDataAsyncEvent(mapID);
        GContext.Publish(ev);
        await ev.source.Task;
        OnClosePanel();
        GContext.Publish(new EndTransition());
    }

    void OnClosePanel()
    {
        GContext.Publish(new ShowNewMapEvent());
        UIManager.Instance.DestroyUI(UITypes.FishingMapPanel);
    }

    async void OnClickScore()
    {
        // Both score buttons stay disabled while the reward popup loads, so repeated taps cannot
        // start a second load.
        btn_score.enabled = false;
        btn_questionmark.enabled = false;
        await UIManager.Instance.ShowUI(UITypes.MapRewardPopupPanel);
        btn_score.enabled = true;
        btn_questionmark.enabled = true;
    }

    void OnClickUpgradeAll()
    {
        // Publishes an upgrade request for this map's cards, followed by a ShowData with no
        // arguments.
        GContext.Publish(new ShowData(RewardType.FishCardUpgrade, mapID));
        GContext.Publish(new ShowData());
    }

    void SetScore()
    {
        var list = _tables.TbFishMasteryReward.DataList;
        int count = list.Count;
        // Needs at least two reward rows. Thresholds grow with the index, and the first row above
        // the player's weight is the target, with the previous row as the base. With thresholds
        // 100, 300 and 600 and weight 350, the target is 600 and the base 300. The bar shows
        // 50/300, and 250 remains.
        var cfg = list[count - 2];
        var playerW = (int) GContext.container.Resolve<PlayerData>().weightScore;
        var state = count;
        int lastscore = 0;
        for (int i = 0; i < count; i++)
        {
            if (playerW < list[i].Count)
            {
                cfg = list[i];
                state = i;
                break;
            }
        }

        if (state > 0)
        {
            lastscore = list[state - 1].Count;
        }

        // Past every threshold, the bar is full and the text shows the gap between the last two
        // thresholds as both numbers.
        if (state == count)
        {
            text_score_info.text = LocalizationMgr.GetText("UI_FishingPanel_101007");
            text_score.text = LocalizationMgr.GetFormatTextValue("UI_FishingMapPanel_101002",
                lastscore - cfg.Count, lastscore - cfg.Count);
            score_bar.fillAmount = 1;
           
        }
        else
        {
            text_score_info.text = LocalizationMgr.GetFormatTextValue("UI_FishingMapPanel_101003", cfg.Count - playerW);
            text_score.text = LocalizationMgr.GetFormatTextValue("UI_FishingMapPanel_101002",
                playerW - lastscore, cfg.Count - lastscore);
            score_bar.fillAmount = (float) (playerW - lastscore) / (cfg.Count - lastscore);
        }
    }


    protected override void OnDestroy()
    {
        // Removes the reward popup this panel may have opened, together with the panel.
        UIManager.Instance.DestroyUI(UITypes.MapRewardPopupPanel);
        base.OnDestroy();
    }
}
