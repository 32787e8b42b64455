/*
 * Runs a heist minigame screen. On start it picks a game type and a hidden card order from config
 * tables, then plays an intro that shows the cash at stake, and after that each card tap reveals
 * the next queued item. Awake only looks up child objects and services. OnEnable runs before Start
 * and sets the buff bonus and multiplier that the intro numbers and every later payout read. Start
 * must run SetGamePlay before SetHeistItem, because the chosen sequence ids build the order that
 * OnClickItem consumes through curShowCount. The round ends when a target slot holds three or more
 * tiles, or when a third bomb is revealed; either way AddGload pays cash and then the reward panel
 * opens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using asap.core;
using cfg;
using DG.Tweening;
using game;
using GameCore;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class EventBankHeistPanel : BasePanel
{
    /// <summary>
    /// Selects the background and the intro: 1 is the plain open, 2 adds the luckytime_2 intro, and
    /// 3 is the lucky-time intro that also shows a second prize. It stays 1 unless SetGamePlay
    /// picks a row.
    /// </summary>
    int gameType = 1;

    private Tables _tables;

    private FishingEventData _fishingEventData;

    private SmallGameData smallGameData;

    private GameObject bg;

    private GameObject bg1;

    private GameObject bg2;

    //打劫对象
    private Head head;
    private Button headButton;

    //交换
    private GameObject exchange;

    public TMP_Text text_name;
    public Button btn_close;

    public Transform beilvpanel_max;
    public Transform bg_beilvlpanel;
    private GameObject beilvpanel;
    public TMP_Text text_beilv;
    public TMP_Text text_beilv1;

    public TMP_Text text_num;
    public TMP_Text text_num1;

    public GameObject luckytime_1;
    public GameObject luckytime_2;
    //canvasGroup
    private CanvasGroup canvasGroup;

    private HeistSequence heistSequence;
    /// <summary>
    /// Item config keyed by item ID. It is read directly at IDs 1 to 4 for icons and prize amounts,
    /// and at every queued ID when a card is revealed.
    /// </summary>
    private Dictionary<int, HeistItem> heistItemDataMap;

    private BankHeistItem[] bankHeistItems;

    /// <summary>
    /// Holds four slots, found as target0 to target3. A tile with item ID n lands in slot Count -
    /// n, so ID 1 goes to target3 and ID 3 to target1, matching the icons set in Start; target0
    /// shows the lucky-time prize number.
    /// </summary>
    private List<BankHeistTargetItem> bankHeistTargetItems;
    /// <summary>
    /// Bomb cards revealed so far; the third one ends the round.
    /// </summary>
    private List<BankHeistItem> bombBankHeistItems;

    /// <summary>
    /// Index of the next ItemIDList entry to reveal. Each reveal advances it by one, including the
    /// reveals ShowAll forces on isMaster cards.
    /// </summary>
    private int curShowCount = 0;
    /// <summary>
    /// Hidden reveal order built by InitItenIDList. The tapped card does not choose the item; it
    /// only decides when the next one shows.
    /// </summary>
    private List<int> ItemIDList;

    /// <summary>
    /// Set by the first reveal; after that the head button shows a toast instead of the opponent
    /// popup.
    /// </summary>
    private bool isClick = false;

    /// <summary>
    /// Magnification from PlayerData, set in OnEnable. It scales displayed cash, paid cash, rank
    /// points and extra rewards.
    /// </summary>
    private int multiple = 1;

    /// <summary>
    /// Cash of the last payout after the multiplier, passed to the reward panel.
    /// </summary>
    private int getGlodCount = 0;
    bool is_double_cash;

    /// <summary>
    /// Sum of rod-enhance extra points added by FishSettle. Cash is scaled by 1 + this value after
    /// the buff bonus.
    /// </summary>
    float allExtraPoint;

    private List<int> ids;
    private Animation panel_card_ani;
    private Animation target_ani;

    private GameObject Root;

    /// <summary>
    /// Rank points granted this round, shown on the reward panel.
    /// </summary>
    private int addRankCount;

    /// <summary>
    /// Opponent whose name and avatar are shown; it is replaced when a ChangeSmallGameTargetEvent
    /// arrives.
    /// </summary>
    private string playFabId;

    /// <summary>
    /// Only resolves services and finds children by fixed paths, so renaming a child in the prefab
    /// breaks the matching lookup here.
    /// </summary>
    private void Awake()
    {
        _tables = GContext.container.Resolve<Tables>();
        heistItemDataMap = _tables.TbHeistItem.DataMap;

        _fishingEventData = GContext.container.Resolve<FishingEventData>();
        smallGameData = GContext.container.Resolve<SmallGameData>();

        Root = transform.Find("root").gameObject;

        bg = transform.Find("bg").gameObject;
        bg1 = transform.Find("bg1").gameObject;
        bg2 = transform.Find("bg2").gameObject;

        canvasGroup = transform.GetComponent<CanvasGroup>();

        text_name = transform.Find("root/title/bg/text_name").GetComponent<TMP_Text>();
        btn_close = transform.Find("root/btn_close/bg_bottom").GetComponent<Button>();

        head = transform.Find("root/title/btn_head").GetComponent<Head>();
        headButton = transform.Find("root/title/btn_head").GetComponent<Button>();
        exchange = transform.Find("root/title/btn_head/exchange").gameObject;

        beilvpanel = transform.Find("root/panel_card/text_title/beilvpanel").gameObject;
        beilvpanel_max = transform.Find("root/panel_card/text_title/beilvpanel/bg_beilv_max");
        bg_beilvlpanel = transform.Find("root/panel_card/text_title/beilvpanel/bg_beilv");

        text_beilv = transform.Find("root/panel_card/text_title/beilvpanel/bg_beilv_max/text_beilv").GetComponent<TMP_Text>();
        text_beilv1 = transform.Find("root/panel_card/text_title/beilvpanel/bg_beilv/text_beilv").GetComponent<TMP_Text>();

        // Cards in the scroll content, in hierarchy order; ShowAll addresses them by index in rows
        // of four.
        bankHeistItems = transform.Find("root/panel_card/ScrollView/Viewport/Content").GetComponentsInChildren<BankHeistItem>();
        luckytime_1 = transform.Find("root/luckytime_1").gameObject;
        luckytime_2 = transform.Find("root/luckytime_2").gameObject;

        bankHeistTargetItems = new List<BankHeistTargetItem>();
        bombBankHeistItems = new List<BankHeistItem>();
        Transform thatgetConent = transform.Find("root/panel_card/target");
        // Exactly four target slots are expected, named target0 to target3.
        for (int i = 0; i < 4; i++)
        {
            bankHeistTargetItems.Add(thatgetConent.Find($"target{i}").GetComponent<BankHeistTargetItem>());
        }

        // target1 shows the cash for item 3, the prize the intro counts up; target0 shows the
        // lucky-time prize.
        text_num = transform.Find("root/panel_card/target/target1/text_num").GetComponent<TMP_Text>();
        text_num1 = transform.Find("root/panel_card/target/target0/text_num").GetComponent<TMP_Text>();

        panel_card_ani = transform.Find("root/panel_card").GetComponent<Animation>();
        target_ani = transform.Find("root/panel_card/target").GetComponent<Animation>();


    }
    protected override void Start()
    {
        base.Start();



        luckytime_1.SetActive(false);
        luckytime_2.SetActive(false);

        // i runs from 1 to 3 and gives target3, target2 and target1 the icons of items 1, 2 and 3;
        // target0 keeps its own icon.
        for (int i = 1; i < bankHeistTargetItems.Count; i++)
        {
            bankHeistTargetItems[bankHeistTargetItems.Count - i].SetIcon(heistItemDataMap[i].Icon);
        }
        GContext.OnEvent<ChangeSmallGameTargetEvent>().Subscribe(ChangeSmallGameTarget).AddTo(disposables);
        playFabId = smallGameData.opponentData.playFabID;
        // The filter compares against the field at event time, so after the opponent changes, only
        // info for the new opponent is applied.
        GContext.OnEvent<GetClubPlayInfoEvent>().Where(x => x.id == playFabId).Subscribe(SetAvatar).AddTo(disposables);


        // The info may not be cached yet. In that case SetAvatar returns, and the
        // GetClubPlayInfoEvent subscription fills in the name later.
        var clubPlayInfo = GContext.container.Resolve<IUserService>().GetPlayInfo(playFabId);
        SetAvatar(clubPlayInfo);
        btn_close.onClick.AddListener(() =>
        {
            GContext.Publish(new UnloadActToNextAct("FishingAct", null));

        });
        headButton.enabled = false;
        exchange.SetActive(false);
        headButton.onClick.AddListener(OnClickHead);



        // The rod bonus is added only during a reward settlement. It must come before
        // StartPlayNumAni so the intro numbers include it.
        if (GContext.container.Resolve<IStageData>().IsRewardSettlement)
        {
            FishSettle();
        }

        // SetGamePlay sets gameType and ids, which SetHeistItem and the intro both read, so these
        // three calls must stay in this order.
        SetGamePlay();
        SetHeistItem();
        StartPlayNumAni();



        // Backgrounds are switched after SetGamePlay so they match the chosen type.
        bg.SetActive(gameType == 1);
        bg1.SetActive(gameType == 2);
        bg2.SetActive(gameType == 3);
    }

    /// <summary>
    /// Hides the root and blocks input for half a second before starting the intro coroutine;
    /// PlayNumAni re-enables input when it finishes.
    /// </summary>
    private async void StartPlayNumAni()
    {
        canvasGroup.interactable = false;
        Root.SetActive(false);

        await Awaiters.Seconds(0.5f);

        Root.SetActive(true);
        StartCoroutine(PlayNumAni());
    }

    /// <summary>
    /// 钓鱼结算
    /// </summary>
    void FishSettle()
    {
        // Item2 of the rod enhance stats is the extra point added to allExtraPoint.
        float extraPoint = GContext.container.Resolve<PlayerFishData>().GetRodEnhanceStats().Item2;
        allExtraPoint += extraPoint;
    }

    bool isShowing;
    async void OnClickHead()
    {
        if (isClick)
        {
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_20"));
            return;
        }
        // isShowing blocks a second popup while the first one is still loading.
        if (isShowing) return;
        isShowing = true;
        await UIManager.Instance.ShowUI(UITypes.EventBankHeistOpponentPopupPanel);
        isShowing = false;

    }

    /// <summary>
    /// Replays the intro numbers and refreshes the name and avatar for the new opponent; input
    /// stays blocked until the coroutine ends again.
    /// </summary>
    void ChangeSmallGameTarget(ChangeSmallGameTargetEvent data)
    {
        playFabId = data.opponentItemData.playFabID;
        StartCoroutine(PlayNumAni());
        var clubPlayInfo = GContext.container.Resolve<IUserService>().GetPlayInfo(playFabId);
        SetAvatar(clubPlayInfo);
    }
    public void SetAvatar(PlayInfo clubPlayInfo)
    {
        if (clubPlayInfo == null) return;

        text_name.text = LocalizationMgr.GetFormatTextValue("UI_EventBankHeistPanel_1", clubPlayInfo.name);
        head.SetData(clubPlayInfo.avatarUrl);
    }
    void SetAvatar(GetClubPlayInfoEvent getClubPlayInfoEvent)
    {
        if (getClubPlayInfoEvent.id == playFabId)
        {
            text_name.text = LocalizationMgr.GetFormatTextValue("UI_EventBankHeistPanel_1", getClubPlayInfoEvent.name);
            head.SetData(getClubPlayInfoEvent.avatarUrl);
        }
    }

    /// <summary>
    /// While HeistGameCount is below the row count of TbHeistInit during a reward settlement, the
    /// row at that index is used. Otherwise a TbHeistGamePlay row is drawn by weight. Example:
    /// weights 10, 30 and 60 give a roll in 0 to 99. A roll of 35 fails row 0 (35 &lt; 10 is false)
    /// and stops at row 1, since 35 &lt; 10 + 30.
    /// </summary>
    void SetGamePlay()
    {
        List<HeistInit> TbHeistInit = _tables.TbHeistInit.DataList;
        if (GContext.container.Resolve<IStageData>().IsRewardSettlement && GContext.container.Resolve<SmallGameData>().HeistGameCount < TbHeistInit.Count)
        {
            gameType = TbHeistInit[GContext.container.Resolve<SmallGameData>().HeistGameCount].Type;
            ids = TbHeistInit[GContext.container.Resolve<SmallGameData>().HeistGameCount].Sequence;
        }
        else
        {
            List<HeistGamePlay> TbHeistGamePlay = _tables.TbHeistGamePlay.DataList;
            int totalWeight = 0;
            for (int i = 0; i < TbHeistGamePlay.Count; i++)
            {
                totalWeight += TbHeistGamePlay[i].Weight;
            }
            // Integer Random.Range excludes the maximum, so the roll lies in 0 to totalWeight - 1,
            // and each row wins with chance Weight / totalWeight.
            int random = UnityEngine.Random.Range(0, totalWeight);
            int weight = 0;
            for (int i = 0; i < TbHeistGamePlay.Count; i++)
            {
                weight += TbHeistGamePlay[i].Weight;
                if (random < weight)
                {
                    gameType = TbHeistGamePlay[i].Type;
                    ids = TbHeistGamePlay[i].Sequence;
                    break;
                }
            }
        }

    }

    /// <summary>
    /// Turns the chosen ids into one HeistSequence picked by weight and logs it. It then builds the
    /// reveal order and wires only as many cards as that order has entries; the remaining cards are
    /// hidden.
    /// </summary>
    void SetHeistItem()
    {
        var heistSequenceList = new List<HeistSequence>();
        for (int i = 0; i < ids.Count; i++)
        {
            var id = ids[i];
            var heistSeq = _tables.TbHeistSequence.GetOrDefault(id);
            heistSequenceList.Add(heistSeq);
        }
        heistSequence = heistSequenceList[0];

        int totalWeight = 0;
        for (int i = 0; i < heistSequenceList.Count; i++)
        {
            totalWeight += heistSequenceList[i].Weight;
        }
        // This is the same weighted draw as in SetGamePlay; if no entry is hit, the first sequence
        // set above is kept.
        int random = UnityEngine.Random.Range(0, totalWeight);
        int weight = 0;
        for (int i = 0; i < heistSequenceList.Count; i++)
        {
            weight += heistSequenceList[i].Weight;
            if (random < weight)
            {
                heistSequence = heistSequenceList[i];
                break;
            }
        }

        using (var eventValue = GEvent.GameEvent("specialevent_bankheist"))
        {
            eventValue.AddContent("heist_sequence_id", heistSequence.ID);
        }

        InitItenIDList();
        for (int i = 0; i < bankHeistItems.Length; i++)
        {
            if (i < ItemIDList.Count)
            {
                bankHeistItems[i].action = OnClickItem;
            }
            else
            {
                bankHeistItems[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Builds the reveal order from ItemList so that reveal number DrawCount is the third
    /// FinalReward. The last SpecialItemCount entries and two FinalRewards are mixed first, then
    /// DrawCount - SpecialItemCount - 3 more items are inserted at random places, and then the
    /// third FinalReward is appended. Example: SpecialItemCount 2 and DrawCount 8 give 2 + 2 + 3 =
    /// 7 entries, the appended final reward makes 8, and leftover items go after it.
    /// </summary>
    void InitItenIDList()
    {
        ItemIDList = new List<int>(heistSequence.ItemList);

        Dictionary<int, int> dic = new Dictionary<int, int>();
        for (int i = 0; i < ItemIDList.Count; i++)
        {
            dic[ItemIDList[i]] = 0;// 重复次数
        }

        int thatIndex;
        List<int> thatItems = new List<int>();
        for (int i = 0; i < heistSequence.SpecialItemCount; i++)
        {
            // List.Remove drops the first occurrence of the value, which is the last position only
            // when that id appears once.
            thatIndex = ItemIDList[ItemIDList.Count - 1];
            thatItems.Add(thatIndex);
            ItemIDList.Remove(thatIndex);
        }

        // Two copies of FinalReward are placed among the special items. Its count is set to 2 so
        // the fill loop below never adds another copy before the appended one.
        for (int i = 0; i < 2; i++)
        {
            int random = UnityEngine.Random.Range(0, thatItems.Count);
            thatItems.Insert(random, heistSequence.FinalReward);
            ItemIDList.Remove(heistSequence.FinalReward);
        }
        dic[heistSequence.FinalReward] = 2;

        int t = 0;
        // The loop starts at SpecialItemCount + 3 because the specials, the two final rewards and
        // the one appended later already account for that many of the first DrawCount slots.
        for (int i = heistSequence.SpecialItemCount + 3; i < heistSequence.DrawCount; i++)
        {
            thatIndex = ItemIDList[t];
            // On success, Remove shifts the list, so t stays on the next candidate. An id already
            // placed twice is skipped by moving t forward and repeating this i, so the loop places
            // each id it takes at most twice.
            if (dic[thatIndex] < 2)
            {
                dic[thatIndex]++;
                int random = UnityEngine.Random.Range(0, thatItems.Count);
                thatItems.Insert(random, thatIndex);
                ItemIDList.Remove(thatIndex);
            }
            else
            {
                t++;
                i--;
            }
        }

        // Appended last so it becomes reveal number DrawCount.
        thatItems.Add(heistSequence.FinalReward);
        ItemIDList.Remove(heistSequence.FinalReward);

        // Runs at most ItemList.Count - DrawCount times and stops early once ItemIDList is empty.
        for (int i = heistSequence.DrawCount; i < heistSequence.ItemList.Count; i++)
        {
            if (ItemIDList.Count == 0)
            {
                break;
            }
            thatIndex = ItemIDList[0];
            // Range(DrawCount, Count) keeps leftovers at or after index DrawCount, so the first
            // DrawCount reveals are untouched. When Count equals DrawCount, the range returns
            // DrawCount and the item is appended.
            int random = UnityEngine.Random.Range(heistSequence.DrawCount, thatItems.Count);
            thatItems.Insert(random, thatIndex);
            ItemIDList.Remove(thatIndex);
        }

        ItemIDList = thatItems;
    }

    /// <summary>
    /// Blocks input and shows the base cash for item 3 on target1, plus the cash for item 4 on
    /// target0 in type 3. It then plays the intro for gameType, counts the numbers up to the
    /// multiplied values and re-enables input. Cash is reward count × opponent power × (1 +
    /// superCashBonus), cut to an int, then rounded after × (1 + allExtraPoint), then doubled when
    /// is_double_cash is set. Example: count 1000, power 1.5 and bonus 0.2 give 1800; an
    /// allExtraPoint of 0.1 then gives 1980.
    /// </summary>
    private IEnumerator PlayNumAni()
    {
        canvasGroup.interactable = false;

        var item1Data = GContext.container.Resolve<PlayerItemData>().GetItemDataOne(heistItemDataMap[3].RewardID);

        int curNum = (int)(item1Data.count * smallGameData.opponentData.power * (1f + superCashBonus));
        curNum = Mathf.RoundToInt(curNum * (1f + allExtraPoint));
        curNum = is_double_cash ? curNum + curNum : curNum;
        text_num.text = ConvertTools.GetNumberString2(curNum);

        float time;
        if (gameType == 3)
        {
            //幸运时间
            var item2Data = GContext.container.Resolve<PlayerItemData>().GetItemDataOne(heistItemDataMap[4].RewardID);

            int curNum1 = (int)(item2Data.count * smallGameData.opponentData.power * (1f + superCashBonus));
            curNum1 = Mathf.RoundToInt(curNum1 * (1f + allExtraPoint));
            curNum1 = is_double_cash ? curNum1 + curNum1 : curNum1;

            luckytime_1.SetActive(true);
            time = luckytime_1.GetComponent<Animation>().GetClip("EventBankHeistPanel_luckytime1").length;
            text_num1.text = ConvertTools.GetNumberString2(curNum1);
            yield return new WaitForSeconds(time);
            luckytime_1.SetActive(false);

            target_ani.Play();
            time = target_ani.GetClip("EventBankHeistPanel_luckytime1_target").length;
            yield return new WaitForSeconds(time);

            panel_card_ani.Play("EventBankHeistPanel_luckytimeopen");
            time = panel_card_ani.GetClip("EventBankHeistPanel_luckytimeopen").length;

            int num = curNum1 * multiple;
            // Waiting 0.2 s less than the open clip starts the count-up just before the panel
            // finishes opening.
            yield return new WaitForSeconds(time - 0.2f);

            if (multiple > 1)
            {
                // This tween is not awaited, so it runs alongside the item 3 tween below.
                DOTween.To(() => curNum1, x => curNum1 = x, num, 1).OnUpdate(() =>
                {
                    text_num1.text = ConvertTools.GetNumberString2(curNum1);
                });
            }
        }
        else if (gameType == 2)
        {
            luckytime_2.SetActive(true);

            time = luckytime_2.GetComponent<Animation>().GetClip("EventBankHeistPanel_luckytime2").length;
            yield return new WaitForSeconds(time);
            luckytime_2.SetActive(false);

            panel_card_ani.Play("EventBankHeistPanel_commonopen");
            time = panel_card_ani.GetClip("EventBankHeistPanel_commonopen").length;
            yield return new WaitForSeconds(time - 0.2f);
        }
        else if (gameType == 1)
        {
            panel_card_ani.Play("EventBankHeistPanel_commonopen");
            time = panel_card_ani.GetClip("EventBankHeistPanel_commonopen").length;
            yield return new WaitForSeconds(time - 0.2f);
        }
        //倍数
        if (multiple > 1)
        {
            //倍数动画
            int num = curNum * multiple;
            // Only the shown number is tweened; AddGload pays the real amount from the same
            // formula times multiple.
            DOTween.To(() => curNum, x => curNum = x, num, 1).OnUpdate(() =>
            {
                text_num.text = ConvertTools.GetNumberString2(curNum);
            });
            yield return new WaitForSeconds(1f);
        }
        // Input is enabled only after every intro step, so no card can be tapped during the
        // animations.
        canvasGroup.interactable = true;
    }

    /// <summary>
    /// Runs before Start, so superCashBonus and multiple are set before the first intro. Without an
    /// active SuperRob buff, superCashBonus keeps its current value, which is zero on the first
    /// enable. The badge shows only for a multiplier above 1, in its max style at the top
    /// magnification.
    /// </summary>
    void OnEnable()
    {
        //幸运额外增加数值
        var superCashData = GContext.container.Resolve<BuffDataCenter>().GetWeelyBuffTimeData<SuperRob>();
        if (superCashData != null)
        {
            superCashBonus = superCashData.CashBonus;
        }

        multiple = GContext.container.Resolve<PlayerData>().GetMagnification();

        if (multiple > 1)
        {
            beilvpanel.SetActive(true);
            bool isMaxMagnification = GContext.container.Resolve<PlayerData>().IsMaxMagnification();
            beilvpanel_max.gameObject.SetActive(isMaxMagnification);
            bg_beilvlpanel.gameObject.SetActive(!isMaxMagnification);
            text_beilv.text = $"x{multiple}";
            text_beilv1.text = $"x{multiple}";
        }
        else
        {
            beilvpanel.SetActive(false);
        }
    }

    /// <summary>
    /// Any tapped card shows the next ItemIDList entry, so the outcome depends on the tap count,
    /// not on the card's position. Type 0 tiles go to target slots, type 1 grants an extra reward
    /// at once and type 2 counts as a bomb; any other type only shows the card.
    /// </summary>
    void OnClickItem(BankHeistItem heistItemB)
    {

        GContext.Publish(new VibrationData(HapticTypes.SoftImpact));
        int thatid = ItemIDList[curShowCount];
        curShowCount++;
        HeistItem heistItem = heistItemDataMap[thatid];
        heistItemB.SetData(heistItem, multiple);
        isClick = true;
        exchange.SetActive(false);
        switch (heistItem.Type)
        {
            case 0:
                OnClick00(heistItemB);
                break;
            case 1:
                GContext.Publish(new Game.EventUISound("audio_ui_bankheist_open_high"));
                OnClick01(heistItemB);
                break;
            case 2:
                GContext.Publish(new Game.EventUISound("audio_ui_bankheist_open_high"));
                OnClick02(heistItemB);
                break;
            default:
                break;
        }
    }

    //铜片、银片、金片
    void OnClick00(BankHeistItem bankHeistItem)
    {
        var heistItem = bankHeistItem.heistItem;
        // In game type 3, item 1 tiles are only shown: no sound, no slot and no animation.
        if (gameType == 3 && heistItem.ID == 1) return;

        if (heistItem.ID == 1)
        {
            GContext.Publish(new Game.EventUISound("audio_ui_bankheist_open_low"));
        }
        else if (heistItem.ID == 2)
        {
            GContext.Publish(new Game.EventUISound("audio_ui_bankheist_open_mid"));
        }
        else
        {
            GContext.Publish(new Game.EventUISound("audio_ui_bankheist_open_high"));
        }
        // IDs 1, 2 and 3 map to slots 3, 2 and 1, the same slots Start gave those icons.
        var bankHeistTargetItem = bankHeistTargetItems[bankHeistTargetItems.Count - heistItem.ID];
        bankHeistTargetItem.OnAddItem(bankHeistItem);

        // The first slot to hold three items locks input and ends the round.
        if (bankHeistTargetItem.itemCount >= 3)
        {
            canvasGroup.interactable = false;

            bankHeistTargetItem.Success();

            if (_fishingEventData.rankInit != null)
            {
                // PointRobbery entries 0 to 2 rank the three tile kinds; entry 3 ranks the bomb
                // ending in OnClick02.
                int rankNum = _fishingEventData.rankInit.PointRobbery[heistItem.ID - 1] * multiple;
                rankNum = Mathf.RoundToInt(rankNum);
                addRankCount += rankNum;
                _fishingEventData.AddRankTarget(rankNum);
            }

            var itemData = GContext.container.Resolve<PlayerItemData>().GetItemDataOne(heistItem.RewardID);

            int curNum = (int)(itemData.count * smallGameData.opponentData.power * (1f + superCashBonus));
            curNum = Mathf.RoundToInt(curNum * (1f + allExtraPoint));
            curNum = is_double_cash ? curNum + curNum : curNum;

            AddGload(curNum, itemData.count);

            Settlement();
        }
        bankHeistItem.PlayAni();
    }

    /// <summary>
    /// Pays curNum × multiple of item 1002, records the opponent's heist value, saves the heist
    /// count and reports the result. MaxCashFromHeist receives the amount before the multiplier and
    /// CashFromHeist the amount after. The enemy value is the base count divided by ExtraCoinMag,
    /// cut to an int, × multiple × 100, plus a random 5 to 15. Example: base 500, ExtraCoinMag 2
    /// and multiple 3 give 250 × 3 × 100 = 75000, plus 5 to 15.
    /// </summary>
    void AddGload(int curNum, float baseNum)
    {
        baseNum = baseNum / GContext.container.Resolve<PlayerItemData>().ExtraCoinMag();
        GContext.Publish(new ConditionTypeEvent(ConditionType.MaxCashFromHeist, curNum));

        getGlodCount = curNum * multiple;

        GContext.container.Resolve<PlayerItemData>().AddItemCount(1002, getGlodCount);

        // Integer Random.Range excludes 16, so the added value is 5 to 15.
        long i = (int)baseNum * multiple * 100 + UnityEngine.Random.Range(5, 16);
        smallGameData.SetEnemy(EnemyType.Heist, i);


        GContext.Publish(new ConditionTypeEvent(ConditionType.CashFromHeist, getGlodCount));
        GContext.container.Resolve<SmallGameData>().SaveHeistGameCount();
        GContext.Publish(new ConditionTypeEvent(ConditionType.DoHeist, 1));

        //报表打点
        using var eventValue = GEvent.GameEvent("special_event");
        // finish_times is read after SaveHeistGameCount has run.
        eventValue.AddContent("item_id", 1002)
                  .AddContent("special_event_multiple", multiple)
                  .AddContent("finish_times", GContext.container.Resolve<SmallGameData>().HeistGameCount)
                  .AddContent("reward_cash", getGlodCount)
                  .AddContent("event_type", 1);
    }

    /// <summary>
    /// Closes the opponent popup, then after one second opens the reward panel with this round's
    /// cash, buff bonus and rank points.
    /// </summary>
    async void Settlement()
    {
        GContext.Publish(new VibrationData(HapticTypes.Success));
        UIManager.Instance.DestroyUI(UITypes.EventBankHeistOpponentPopupPanel);
        await Awaiters.Seconds(1);
        //展示领取奖励界面
        var obj = await UIManager.Instance.GetUIAsync(UITypes.EventBankHeistRewardPanel);
        obj.GetComponent<EventBankHeistRewardPanel>().SetData(getGlodCount, superCashBonus, addRankCount);
    }

    /// <summary>
    /// Grants the item's reward count × multiple straight to the player's items; the round
    /// continues and no settlement follows.
    /// </summary>
    void OnClick01(BankHeistItem bankHeistItem)
    {
        var heistItem = bankHeistItem.heistItem;
        bankHeistItem.OnGetAdditional();

        var itemData = GContext.container.Resolve<PlayerItemData>().GetItemDataOne(heistItem.RewardID);
        GContext.container.Resolve<PlayerItemData>().AddItemCount(itemData.id, itemData.count * multiple);
    }

    /// <summary>
    /// Every bomb plays its animation. The third bomb locks input, reveals the next queued items on
    /// isMaster cards, pays the summed rewards of items 1 to 3, and runs ShowAll, which ends in
    /// Settlement.
    /// </summary>
    void OnClick02(BankHeistItem bankHeistItem)
    {
        bombBankHeistItems.Add(bankHeistItem);
        bankHeistItem.PlayAni();
        if (bombBankHeistItems.Count >= 3)
        {
            canvasGroup.interactable = false;

            for (int i = 0; i < bankHeistItems.Length; i++)
            {
                if (bankHeistItems[i].isMaster)
                {
                    int thatid = ItemIDList[curShowCount];
                    curShowCount++;
                    HeistItem heistItem = heistItemDataMap[thatid];
                    bankHeistItems[i].SetData(heistItem, multiple);
                }
            }

            var item1Data = GContext.container.Resolve<PlayerItemData>().GetItemDataOne(heistItemDataMap[3].RewardID);

            if (_fishingEventData.rankInit != null)
            {
                int rankNum = _fishingEventData.rankInit.PointRobbery[3] * multiple;
                rankNum = Mathf.RoundToInt(rankNum);
                addRankCount += rankNum;
                _fishingEventData.AddRankTarget(rankNum);
            }

            // Adds the reward counts of items 1 and 2 to that of item 3. Example: counts 300, 100
            // and 200 give a base of 600 before power, buffs and multiplier.
            for (int i = 1; i < 3; i++)
            {
                var itemData = GContext.container.Resolve<PlayerItemData>().GetItemDataOne(heistItemDataMap[i].RewardID);
                item1Data.count += itemData.count;
            }

            int curNum = (int)(item1Data.count * smallGameData.opponentData.power * (1f + superCashBonus));
            curNum = Mathf.RoundToInt(curNum * (1f + allExtraPoint));
            curNum = is_double_cash ? curNum + curNum : curNum;
            AddGload(curNum, item1Data.count);

            ShowAll();
        }
    }

    /// <summary>
    /// Plays success on cards 0 to 11 in three rows of four, one second apart, pairing each row
    /// with target slot 1, 2 or 3, then settles; this needs at least twelve cards.
    /// </summary>
    async void ShowAll()
    {
        await Awaiters.Seconds(0.5f);

        for (int i = 0; i < 3; i++)
        {
            int num = i * 4;
            bankHeistItems[num].OnSuccess();
            bankHeistItems[num + 1].OnSuccess();
            bankHeistItems[num + 2].OnSuccess();
            bankHeistItems[num + 3].OnSuccess();

            bankHeistTargetItems[i + 1].OnAllShow();

            await Awaiters.Seconds(1);
        }


        Settlement();

    }
    /// <summary>
    /// Weekly SuperRob cash bonus, set in OnEnable. Cash is scaled by 1 + this value, and the value
    /// is passed to the reward panel.
    /// </summary>
    float superCashBonus;
}
