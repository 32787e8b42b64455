/*
 * Runs the bomb heist mini-game. After a delay it publishes a BombBuildingDataEvent whose handlers
 * supply bomb positions, and every frame it pins the target buttons to the screen projection of
 * those positions. Picking a target locks input and publishes the chosen index. It then rolls a
 * bomb result from config, scripted during reward settlement and weighted random otherwise. It
 * builds three rewards and swaps the rolled one into the chosen slot. PlayAni reveals the rewards,
 * applies the multiplier, grants item 1002, updates rank points, stats and analytics, publishes
 * index -2 and opens the reward panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using cfg;
using DG.Tweening;
using GameCore;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using asap.core;
using game;
using asap.playfab.async;
using System.Linq;

public class EventIslandBombHeistPanel : BasePanel
{
    Tables _tables;
    Head head;
    Button switchbtn;

    GameObject exchange;
    TMP_Text text_name;
    TMP_Text text_beilv;

    Transform frame_bomb;

    /// <summary>
    /// Filled in Awake from root/target1 to root/target5; list position i is the index each item
    /// reports back through Init.
    /// </summary>
    List<BombHeistTargetItem> targetItems = new List<BombHeistTargetItem>();

    /// <summary>
    /// Set on the first pick and never cleared here. It blocks further picks and the opponent
    /// popup.
    /// </summary>
    bool isClick = false;
    /// <summary>
    /// Read from PlayerData in OnEnable. Values above 1 show an xN label and multiply both the cash
    /// reward and the rank points.
    /// </summary>
    int multiple = 0;
    bool is_double_cash = false;
    float allExtraPoint = 0f;

    private Vector3 targetPos;

    int selectIndex = 0;

    /// <summary>
    /// Null until SetBombBuilding runs, and reset to null on an opponent change so Update stops
    /// repositioning targets.
    /// </summary>
    BombBuildingDataEvent bombBuilding = null;

    List<ItemData> itemDatas;

    int addRankCount;
    FishingEventData _fishingEventData;
    BombGamePlay bombGamePlay;

    SmallGameData smallGameData;
    string playFabId;
    bool isGuided; // 是否开启了引导

    float superBombCashBonus = 0f;
    void Awake()
    {
        _tables = GContext.container.Resolve<Tables>();
        _fishingEventData = GContext.container.Resolve<FishingEventData>();
        smallGameData = GContext.container.Resolve<SmallGameData>();
        frame_bomb = transform.Find("root/frame_bomb");
        text_name = transform.Find("root/title/bg/text_name").GetComponent<TMP_Text>();
        head = transform.Find("root/title/btn_head").GetComponent<Head>();
        switchbtn = transform.Find("root/switch/btn_switch/btn_green").GetComponent<Button>();
        exchange = transform.Find("root/switch").gameObject;
        text_beilv = transform.Find("root/text_beilv").GetComponent<TMP_Text>();
        text_beilv.gameObject.SetActive(false);
        for (int i = 1; i < 6; i++)
        {
            var item = transform.Find($"root/target{i}").GetComponent<BombHeistTargetItem>();

            targetItems.Add(item);
        }

        frame_bomb.gameObject.SetActive(false);

        // The guide check's bool result lengthens the delay in Show.
        isGuided = GContext.container.Resolve<GameCore.GuideDataCenter>().InspectTriggerGuide("EventIslandBombHeistPanel");
    }

    void OnEnable() 
    {
        multiple = GContext.container.Resolve<PlayerData>().GetMagnification();
        // 播放爆炸特效 倍率
        if (multiple > 1)
        {
            // Only the text is set here; the label stays hidden until PlayAni flies it to the
            // chosen target.
            text_beilv.text = $"x{multiple}";
        }
    }

    protected override void Start()
    {
        var superBomb = GContext.container.Resolve<BuffDataCenter>().GetWeelyBuffTimeData<SuperBomb>();
        // With no weekly super bomb buff the bonus stays 0, so reward counts are multiplied by 1.
        if(superBomb != null) {
            superBombCashBonus = superBomb.CashBonus;
        }
        base.Start();
        for (int i = 0; i < targetItems.Count; i++)
        {
            targetItems[i].Init(i, OnClickItem);
            // Targets stay hidden until SetBombBuilding knows where the bombs are.
            targetItems[i].gameObject.SetActive(false);
        }

        GContext.OnEvent<ChangeSmallGameTargetEvent>().Subscribe(ChangeSmallGameTarget).AddTo(disposables);
        playFabId = smallGameData.opponentData.playFabID;
        // The filter reads the playFabId field on each event, so after ChangeSmallGameTarget it
        // follows the new opponent.
        GContext.OnEvent<GetClubPlayInfoEvent>().Where(x => x.id == playFabId)
            .Subscribe(SetAvatar).AddTo(disposables);
        var _friendInfo = GContext.container.Resolve<IUserService>().GetPlayInfo(playFabId);
        // Cached info may be null; SetAvatar then leaves the name and head unchanged until the
        // event arrives.
        SetAvatar(_friendInfo);
        switchbtn.onClick.AddListener(OnClickHead);

        if(GContext.container.Resolve<IStageData>().IsRewardSettlement) {
            // Rod enhance points are added only when the stage is a reward settlement.
            FishSettle();
        }
        using (GEvent.GameEvent("specialevent_bomb")) {
        }
        StartCoroutine(Show());
    }

    IEnumerator Show() {
        var time = 0.5f;
        // With a guide running, the targets appear after 2 seconds instead of 0.5.
        if(isGuided)
        {
            time = 2.0f;
        }
        yield return new WaitForSeconds(time);
        SetBombBuilding();
    }


    void SetBombBuilding()
    {
        // Index -1 asks for positions. The loop reads bombPos right after Publish, so a handler
        // must fill it during Publish, with no more than five positions.
        bombBuilding = new BombBuildingDataEvent();
        GContext.Publish(bombBuilding);
        for (int i = 0; i < bombBuilding.bombPos.Length; i++)
        {
            targetItems[i].gameObject.SetActive(true);

            targetItems[i].transform.localPosition = ConvertTools.WorldToScreenPoint(bombBuilding.bombPos[i].position);
        }
    }

    void Update()
    {
        if (bombBuilding == null)
            return;

        // Repositions every frame so the buttons follow the buildings as the camera moves.
        for (int i = 0; i < bombBuilding.bombPos.Length; i++)
        {
            targetItems[i].gameObject.SetActive(true);

            targetItems[i].transform.localPosition = ConvertTools.WorldToScreenPoint(bombBuilding.bombPos[i].position);
        }
    }


    void FishSettle()
    {
        var rodLevelEnhanceData = GContext.container.Resolve<PlayerFishData>().GetRodEnhanceStats();
        // Item2 of the rod enhance tuple is the point value added.
        var rodLevelPoint = rodLevelEnhanceData.Item2;


        allExtraPoint += rodLevelPoint;
    }

    bool isShowing;
    private async void OnClickHead()
    {
        if (isClick)
        {
            ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_20"));// 炸弹已经引爆
            return;
        }
        // isShowing stops a second popup while ShowUI is still awaited.
        if(isShowing) return;
        isShowing = true;
       await UIManager.Instance.ShowUI(UITypes.EventBankHeistOpponentPopupPanel);
       isShowing = false;
    }


    private void OnClickItem(int index)
    {
        if (isClick) return;
        selectIndex = index;
        isClick = true;
        exchange.SetActive(false);
        // A local event, separate from the bombBuilding field, tells handlers which building was
        // chosen; the field keeps the position data.
        var bombBuilding = new BombBuildingDataEvent(index);
        GContext.Publish(bombBuilding);
        for (int i = 0; i < targetItems.Count; i++)
        {
            targetItems[i].OnSelect(i == index);
        }
        SetData();
        PlayAni();
    }

    void SetData()
    {
        var bombInits = _tables.TbBombInit.DataList;
        var bomds = _tables.TbBombGamePlay.DataList;
        // The first config entry is the fallback if neither branch below picks one.
        bombGamePlay = bomds[0];
        // In reward settlement, BombGameCount walks a scripted sequence. For example, count 0 uses
        // bombInits[0].Type as the key into TbBombGamePlay; once the count reaches the list size,
        // it falls back to random.
        if (GContext.container.Resolve<IStageData>().IsRewardSettlement && GContext.container.Resolve<SmallGameData>().BombGameCount < bombInits.Count)
        {
            var type = bombInits[GContext.container.Resolve<SmallGameData>().BombGameCount].Type;
            bombGamePlay = _tables.TbBombGamePlay.GetOrDefault(type);

        }
        else
        {
            // Weighted pick. With weights 50, 30 and 20, random is 0 to 99; a roll of 65 passes
            // 50, falls under 80 and picks the second entry.
            int weight = 0;
            for (int i = 0; i < bomds.Count; i++)
            {
                weight += bomds[i].Weight;
            }
            int random = UnityEngine.Random.Range(0, weight);
            int n = 0;
            for (int i = 0; i < bomds.Count; i++)
            {
                n += bomds[i].Weight;
                if (random < n)
                {
                    bombGamePlay = bomds[i];
                    break;
                }
            }
        }

        itemDatas = new List<ItemData>();
        // 给相对应奖励
        var indexItem = 0;
        // Only the first three config entries become rewards, matching the three revealed slots.
        for (int i = 0; i < 3; i++)
        {
            var itemData = GContext.container.Resolve<PlayerItemData>().GetItemDataOne(bomds[i].Reward, 0);
            // Scaled by opponent power, then by the super bomb bonus. For example, base 1000 with
            // power 3 and bonus 0.2 gives 3000, then 3600.
            itemData.count *= smallGameData.opponentData.power;

            // indexItem marks which of the three entries was rolled; it stays 0 if none matches.
            if (bombGamePlay.ID == bomds[i].ID)
            {
                indexItem = i;
            }
            
            itemData.count *= (1 + superBombCashBonus);
            
            itemDatas.Add(itemData);

        }
        // The swap gives the chosen slot the rolled reward. With selectIndex 2 and indexItem 0,
        // slot 2 gets entry 0's reward and slot 0 gets entry 2's.
        var item = itemDatas[selectIndex];
        itemDatas[selectIndex] = itemDatas[indexItem];
        itemDatas[indexItem] = item;
    }


    async void PlayAni()
    {
        // Five seconds for the explosion to play before any reward is revealed.
        await Awaiters.Seconds(5);
        frame_bomb.gameObject.SetActive(false);
        targetItems[selectIndex].MainShowData(itemDatas[selectIndex]);

        await Awaiters.Seconds(0.5f);
        // Reveals the other two of the first three slots, 0.2 seconds apart.
        for (int i = 0; i < 3; i++)
        {
            if (i == selectIndex) continue;
            targetItems[i].ShowData(itemDatas[i]);
            await Awaiters.Seconds(0.2f);
        }
        GContext.Publish(new VibrationData(HapticTypes.Heavy));
        
        await Awaiters.Seconds(0.5f);
        if (multiple > 1)
        {
            // Hides the multiplier label on the building while the panel's copy flies to the
            // chosen target.
            bombBuilding.bombBuilding.text_beilv.gameObject.SetActive(false);
            text_beilv.gameObject.SetActive(true);
            targetPos = targetItems[selectIndex].transform.position;
            text_beilv.transform.DOMove(targetPos, 0.5f); // 从左上角飞到选中的位置

            await Awaiters.Seconds(0.5f);
            text_beilv.gameObject.SetActive(false);
            targetItems[selectIndex].Multiply(itemDatas[selectIndex], multiple);
            await Awaiters.Seconds(1.3f);
        }
        // Closes the opponent popup in case it is still open.
        UIManager.Instance.DestroyUI(UITypes.EventBankHeistOpponentPopupPanel);
        if(_fishingEventData.rankInit != null) {
            var meter = _fishingEventData.rankInit.PointDestruction;
            var magnification = bombGamePlay.Type; // 水底炸弹类型
            // PointDestruction is indexed from the end by bomb type. With three entries, type 1
            // reads meter[2] and type 3 reads meter[0]; the result is then scaled by multiple.
            int point = meter[meter.Count - magnification] * multiple;
            this.addRankCount += point;
            _fishingEventData.AddRankTarget(point);
        }
        // Truncated to int before multiplying. MaxCashFromBomb gets the unmultiplied value, while
        // CashFromBomb gets the multiplied one.
        var reward = (int)itemDatas[selectIndex].count;
        GContext.Publish(new ConditionTypeEvent(ConditionType.MaxCashFromBomb, reward));
        // For example, 3600 with multiple 2 gives 7200, the amount granted as item 1002.
        var getReward = reward * multiple;
        // 添加水底炸弹情况
        GContext.container.Resolve<PlayerItemData>().AddItemCount(1002, getReward, null, false);
        smallGameData.SetEnemy(EnemyType.Bomb, getReward);
        GContext.Publish(new ConditionTypeEvent(ConditionType.CashFromBomb, getReward));
        // Index -2 tells handlers that the heist has finished.
        GContext.Publish(new BombBuildingDataEvent(-2));

        // Saving after the reward advances the scripted sequence for the next settlement run.
        GContext.container.Resolve<SmallGameData>().SaveBombGameCount();
        // 放炸弹
        GContext.Publish(new ConditionTypeEvent(ConditionType.DoBomb, 1));
        using (var e = GEvent.GameEvent("special_event"))
        {
            e.AddContent("special_event_multiple", multiple)
        .AddContent("finish_times", GContext.container.Resolve<SmallGameData>().BombGameCount)
        .AddContent("item_id", 1002)
        .AddContent("reward_cash", getReward)
        .AddContent("event_type", 2);
        }
        using(var ev = GEvent.GameEvent("bomb_camp")) {
            ev.AddContent("fish_multiple", multiple)
              .AddContent("map_id", (int)GContext.container.Resolve<PlayerData>().currentMapId)
              .AddContent("bomb_user_id", smallGameData.opponentData.playFabID)
              .AddContent("bomb_map_id", smallGameData.opponentData.BombID)
              .AddContent("reward_cash", getReward);
        }


        var obj = await UIManager.Instance.GetUIAsync(UITypes.EventBankHeistRewardPanel);
        // The reward panel gets the multiplied cash, the bonus that controls its sparkle, and the
        // rank points gathered in this run.
        obj.GetComponent<EventBankHeistRewardPanel>().SetData(getReward, superBombCashBonus, addRankCount);
    }

    async void ChangeSmallGameTarget(ChangeSmallGameTargetEvent data) {
        // Clearing the data stops Update until the new opponent's building is ready. The ts task
        // is awaited before new positions are requested.
        bombBuilding = null;
        playFabId = data.opponentItemData.playFabID;
        await data.ts.Task;
        SetBombBuilding();
        var playInfo = GContext.container.Resolve<IUserService>().GetPlayInfo(playFabId);
        SetAvatar(playInfo);
    }

    public void SetAvatar(PlayInfo clubPlayInfo)
    {
        // Null info is ignored, leaving the current name and head.
        if(clubPlayInfo != null)
        {
            text_name.text = LocalizationMgr.GetFormatTextValue("UI_EventIslandBombHeistPanel_1", clubPlayInfo.name);
            head.SetData(clubPlayInfo.avatarUrl);
        }
    }


    void SetAvatar(GetClubPlayInfoEvent getClubPlayInfoEvent)
    {
        // Events for any other opponent are ignored.
        if(getClubPlayInfoEvent.id == playFabId)
        {
            text_name.text = LocalizationMgr.GetFormatTextValue("UI_EventIslandBombHeistPanel_1", getClubPlayInfoEvent.name);
            head.SetData(getClubPlayInfoEvent.avatarUrl);
        }
    }
}
