/*
 * Builds the end-of-duel result screen. In Awake it records the trophy count before the match,
 * asks the FishingDuelManager whether the player won, and shows either the win layout under root
 * or the lose layout under root_fail. Init fills in both players' names, points, fish card levels
 * and rods, grants the win reward, and records one analytics event with match and catch
 * statistics. Claim, or a RewardPanelClose event, leads to QuitDuel, which closes the panel and
 * unloads back to the fishing act.
 */
using GameCore;
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

using game;
using cfg;
using asap.core;

/// <summary>
/// 奖励结算界面
/// </summary>
public class EventFishingDuelRewardPanel : BasePanel
{
    Tables tables;

    FishingDuelManager FDM;

    Button btn_claim;
    Button btn_confirm;

    Transform root;
    Transform root_fail;

    DuelMatchPlayer myself;
    DuelMatchPlayer enermy;
    DuelRewardRodItem duelRodItem_myself;
    DuelRewardRodItem duelRodItem_enermy;
    TMP_Text card_level_myself;
    TMP_Text card_level_enermy;

    Button btn_fishcard_myself;
    Button btn_fishcard_enermy;

    Transform tips_pos_myself;
    Transform tips_pos_enermy;

    TMP_Text text_num_myself;
    TMP_Text text_num_enermy;

    TMP_Text text_before;
    TMP_Text text_after;
    TMP_Text text_before_fail;
    TMP_Text text_after_fail;

    Button btn_statistics;
    GameObject statistics;

    List<RewardItemNew> rewardItemNews;

    Transform fish_card_tips;

    /// <summary>
    /// Set once in Awake from SetProgress. It picks the layout, the visible button, which trophy
    /// texts are filled and whether rewards are granted.
    /// </summary>
    bool isWin;
    IUIService uiService;

    /// <summary>
    /// Trophy count before this match's result is applied. It is shown as the before value and
    /// logged.
    /// </summary>
    int trophy_before;

    /// <summary>
    /// These flags track which side's fish card tooltip is open. Both sides share the single
    /// fish_card_tips object.
    /// </summary>
    bool showMyCard;
    bool showEnermyCard;

    void Awake()
    {
        FDM = GContext.Resolve<FishingDuelManager>();
        // progress is overwritten with curProgress first, and trophy_before is read right after.
        // Both happen before SetProgress is called, so trophy_before holds the value from before
        // any update that call makes.
        FDM.duelData.progress = FDM.curProgress;
        trophy_before = FDM.duelData.progress;
        uiService = GContext.Resolve<IUIService>();
        tables = GContext.Resolve<Tables>();

        isWin = FDM.SetProgress();

        btn_claim = transform.Find("root/btn_claim/btn_green").GetComponent<Button>();
        btn_confirm = transform.Find("root_fail/btn_confirm/btn_green").GetComponent<Button>();
        root = transform.Find("root");
        root_fail = transform.Find("root_fail");
        root.gameObject.SetActive(isWin);
        root_fail.gameObject.SetActive(!isWin);
        // After this swap, every root.Find below resolves inside whichever layout is active, so
        // both layouts need the same myself/enermy child paths.
        if (!isWin) root = root_fail;
        myself = root.Find("myself").GetComponent<DuelMatchPlayer>();
        enermy = root.Find("enermy").GetComponent<DuelMatchPlayer>();
        text_num_myself = root.Find("myself/point/text_num").GetComponent<TMP_Text>();
        text_num_enermy = root.Find("enermy/point/text_num").GetComponent<TMP_Text>();

        card_level_myself = root.Find("myself/fishcard/text_level").GetComponent<TMP_Text>();
        card_level_enermy = root.Find("enermy/fishcard/text_level").GetComponent<TMP_Text>();
        btn_fishcard_myself = root.Find("myself/fishcard/text_level/btn_fishcard").GetComponent<Button>();
        btn_fishcard_enermy = root.Find("enermy/fishcard/text_level/btn_fishcard").GetComponent<Button>();
        tips_pos_myself = root.Find("myself/fishcard/tips_pos");
        tips_pos_enermy = root.Find("enermy/fishcard/tips_pos");

        duelRodItem_myself = root.Find("myself/rod").GetComponent<DuelRewardRodItem>();
        duelRodItem_enermy = root.Find("enermy/rod").GetComponent<DuelRewardRodItem>();

        // The before/after texts for both layouts are found by absolute path, so Init can write to
        // either set whatever the swap above did.
        text_before = transform.Find("root/change/text_before").GetComponent<TMP_Text>();
        text_after = transform.Find("root/change/text_after").GetComponent<TMP_Text>();

        text_before_fail = transform.Find("root_fail/change/text_before").GetComponent<TMP_Text>();
        text_after_fail = transform.Find("root_fail/change/text_after").GetComponent<TMP_Text>();

        rewardItemNews = new List<RewardItemNew>();
        // Reward slots exist only in the win layout, and GetReward fills them only when the player
        // won.
        Transform reward = transform.Find("root/layout_reward");
        int reward_length = reward.childCount;
        for (int i = 0; i < reward_length; i++)
        {
            rewardItemNews.Add(reward.GetChild(i).GetComponent<RewardItemNew>());
        }

        btn_statistics = transform.Find("info/btn_layout/btn_statistics").GetComponent<Button>();
        statistics = transform.Find("info/event_fishingduel_statistics").gameObject;
        
        fish_card_tips = transform.Find("fish_card_tips");
    }

    protected override void Start()
    {
        base.Start();

        // AddTo ties the subscription to this component's lifetime, so it ends when the panel is
        // destroyed.
        GContext.OnEvent<RewardPanelClose>().Subscribe(OnRewardPanelClose).AddTo(this);
        // Published once per result screen, counting one completed 1v1 match.
        GContext.Publish(new ConditionTypeEvent(ConditionType.Complete1v1Count, 1));

        btn_statistics.onClick.AddListener(() =>
        {
            statistics.SetActive(!statistics.activeSelf);
        });

        btn_claim.gameObject.SetActive(isWin);
        btn_confirm.gameObject.SetActive(!isWin);
        btn_claim.onClick.AddListener(Claim);
        // Both buttons go through Claim. Only one of them is visible, depending on isWin.
        btn_confirm.onClick.AddListener(Claim);
        btn_fishcard_myself.onClick.AddListener(OnClickFishcardMyself);
        btn_fishcard_enermy.onClick.AddListener(OnClickFishcardEnermy);

        Init();
    }

    /// <summary>
    /// Toggles the shared tooltip at the player's anchor. showEnermyCard is cleared in either case,
    /// so after viewing the enemy card, one tap here moves the tooltip over instead of closing it.
    /// </summary>
    void OnClickFishcardMyself()
    {
        if (showMyCard)
        {
            fish_card_tips.gameObject.SetActive(false);
            showMyCard = false;
        }
        else
        {
            showMyCard = true;
            fish_card_tips.gameObject.SetActive(true);
            fish_card_tips.position = tips_pos_myself.position;
        }

        showEnermyCard = false;
    }

    /// <summary>
    /// Mirror of OnClickFishcardMyself, using the enemy anchor and clearing showMyCard.
    /// </summary>
    void OnClickFishcardEnermy()
    {
        if (showEnermyCard)
        {
            fish_card_tips.gameObject.SetActive(false);
            showEnermyCard = false;
        }
        else
        {
            showEnermyCard = true;
            fish_card_tips.gameObject.SetActive(true);
            fish_card_tips.position = tips_pos_enermy.position;
        }
        showMyCard = false;
    }

    void Init()
    {
        IUserService userService = GContext.Resolve<IUserService>();
        cfg.Robot robot = tables.TbRobot.DataMap[FDM.robotId];
        string avatar = userService.AvatarUrl;

        uiService.SetHeadImage(myself.icon_head, avatar);
        myself.text_name.text = userService.DisplayName;

        uiService.SetHeadImage(enermy.icon_head, robot.Avatar);
        enermy.text_name.text = LocalizationMgr.GetText(robot.Name_l10n_key);

        text_num_myself.text = ConvertTools.GetNumberString2(FDM.curPTS);
        text_num_enermy.text = ConvertTools.GetNumberString2(FDM.enermyPTS);

        string text_Fishing = LocalizationMgr.GetText("UI_FishingMapPanel_101006");

        PlayerFishData player_fish = GContext.Resolve<PlayerFishData>();

        PlayerData player_data = GContext.Resolve<PlayerData>();

        int rod_level = player_fish.GetRodLevel(player_data.equipRodID);
        int fishcard_level_my = player_fish.GetFishLevelByMap(FDM.duelData.mapId);
        card_level_myself.text = $"{text_Fishing}{fishcard_level_my}";

        // The enemy card level is the sum of one column of the robot's CardLevel grid. The column
        // is (mapId - 1) modulo the first row's length. For example, mapId 5 with three columns
        // picks column 1, and rows {2,3,4} and {1,1,1} give 3 + 1 = 4.
        List<List<int>> fishcard_levels = FDM.eventSoloRobot.CardLevel;
        int mapLevel1 = (FDM.duelData.mapId - 1) % fishcard_levels[0].Count;
        int mapLevel2 = 0;
        for (int i = 0; i < fishcard_levels.Count; i++)
        {
            mapLevel2 += fishcard_levels[i][mapLevel1];
        }
        card_level_enermy.text = $"{text_Fishing}{mapLevel2}";
        
        RodData rodData = tables.TbRodData.GetOrDefault(player_data.equipRodID);
        int rodStart = GContext.Resolve<PlayerFishData>().GetRodPiece(rodData.ID);
        // The displayed level is rod_level + 1, while the logged rod_level below keeps the raw
        // value.
        DuelRodItemData duelRodItemData = new DuelRodItemData()
        {
            config = rodData,
            start = rodStart,
            level = rod_level + 1,
            isBuffDuel = player_fish.GetIsRodBuff(player_data.equipRodID, rodData.Quality),
        };
        int rodSkin = player_fish.GetRodSkin(rodData.ID);
        // The skin avatar replaces the default only when a skin id is set and is found in the
        // table.
        if (rodSkin > 0)
        {
            var skin = tables.TbRodSkinData.GetOrDefault(rodSkin);
            if (skin != null)
            {
                duelRodItemData.avatar = skin.Avatar;
            }
        }
        if (duelRodItemData.isBuffDuel)
        {
            duelRodItemData.buffIcon = player_fish.GetRodBuffByQuality(rodData.Quality)?.Icon;
        }
        duelRodItem_myself.Init(duelRodItemData);

        // The robot's rod and its level are picked independently and at random from its two lists,
        // so they can change every time this screen opens.
        int index = UnityEngine.Random.Range(0, FDM.eventSoloRobot.RodId.Count);
        rodData = tables.TbRodData.GetOrDefault(FDM.eventSoloRobot.RodId[index]);
        index = UnityEngine.Random.Range(0, FDM.eventSoloRobot.RodLevel.Count);
        int robot_rod_level = FDM.eventSoloRobot.RodLevel[index];
        // Robot rod stars come from the level: (level - 10) / 10 with integer division, then
        // clamped at 0. For example, level 35 gives 2 and level 5 gives 0.
        rodStart = (robot_rod_level - 10) / 10;
        if (rodStart < 0) rodStart = 0;
        duelRodItemData = new DuelRodItemData()
        {
            config = rodData,
            start = rodStart,
            level = robot_rod_level,
            isBuffDuel = player_fish.GetIsRodBuff(player_data.equipRodID, rodData.Quality),
        };
        // The robot rod's skin is looked up with the rod id itself as the skin key.
        var skin_1 = tables.TbRodSkinData.GetOrDefault(rodData.ID);
        if (skin_1 != null)
        {
            duelRodItemData.avatar = skin_1.Avatar;
        }
        if (duelRodItemData.isBuffDuel)
        {
            duelRodItemData.buffIcon = player_fish.GetRodBuffByQuality(rodData.Quality)?.Icon;
        }
        duelRodItem_enermy.Init(duelRodItemData);

        // trophy is the logged change: WinTrophy on a win, or negative LoseTrophy on a loss. For
        // example, LoseTrophy 20 logs -20.
        int trophy = FDM.eventSolomain.WinTrophy;
        if (isWin)
        {
            text_before.text = ConvertTools.GetNumberString2(trophy_before);
            text_after.text = ConvertTools.GetNumberString2(FDM.duelData.progress);

            // The reward is granted here, inside Init, and only on a win.
            GetReward();
        }
        else
        {
            text_before_fail.text = ConvertTools.GetNumberString2(trophy_before);
            text_after_fail.text = ConvertTools.GetNumberString2(FDM.duelData.progress);
            trophy = -FDM.eventSolomain.LoseTrophy;
        }

        // using var disposes the event when Init returns, after all content, including the catch
        // statistics below, has been added.
        using var _ = GEvent.GameEvent("single_battle");
        // Treated as buffed only when the current rod buff is above 0.001.
        bool isRodBuff = GContext.Resolve<PlayerFishData>().GetCurRodBuff() > 0.001f;
        _.AddContent("map_id", FDM.duelData.mapId)
            .AddContent("tire", FDM.eventSolomain.RankTier)
            .AddContent("charge_count", GContext.Resolve<PlayerShopData>().GetBuyPaymentAmount())
            .AddContent("multiple", FDM.magnification)
            .AddContent("result", isWin)
            .AddContent("rod_id", (int)player_data.equipRodID)
            .AddContent("rod_level", rod_level)
            .AddContent("rod_buff", isRodBuff)
            .AddContent("card_level", fishcard_level_my)
            .AddContent("points", FDM.curPTS)
            .AddContent("points_robot", FDM.enermyPTS)
            .AddContent("trophy_before", trophy_before)
            .AddContent("trophy_change", trophy)
            .AddContent("trophy_after", FDM.duelData.progress)
            .AddContent("reward_list", FDM.eventSolomain.WinReward);

        // The loop stops before the last fishInfos entry. Entries with fishItemId 0 or less add
        // nothing, but they still count in the length used to average cast time.
        int length = FDM.fishInfos.Count - 1;
        Dictionary<int, List<int>> dic = new Dictionary<int, List<int>>();
        int count = 0;
        string ids = string.Empty;
        int time = 0;
        for (int i = 0; i < length; i++)
        {
            var fish = FDM.fishInfos[i];
            if (fish.fishItemId > 0)
            {
                time += fish.castingTime;
                Item item = tables.TbItem.GetOrDefault(fish.fishItemId);
                // Fishing times are grouped by item quality, and each group's mean is logged as
                // fish_time_<quality>. For example, times 4 and 6 for quality 2 give fish_time_2 =
                // 5.
                if (!dic.TryGetValue(item.Quality, out List<int> list))
                {
                    list = new List<int>();
                    dic[item.Quality] = list;
                }
                list.Add(fish.fishingTime);
                // Only caught fish marked isWin add to fish_count and to the fish_id string, as
                // RedirectID values each followed by ';'.
                if (fish.isWin)
                {
                    ids += item.RedirectID + ";";
                    count++;
                }
            }
        }
        // Total casting time of entries with a fish, divided by length. For example, casts of 3
        // and 5 over 4 entries log 2.
        _.AddContent("cast_time", (float)time / (float)length);
        _.AddContent("fish_count", count)
            .AddContent("fish_id", ids);
        foreach (var item in dic)
        {
            if (item.Value.Count > 0)
            {
                _.AddContent($"fish_time_{item.Key}", (float)item.Value.Sum() / (float)item.Value.Count);
            }
        }

        // Same grouping for the robot's catches, logged as robot_fish_time_<quality>, again
        // leaving out the last entry. No cast time or count is logged for the robot.
        length = FDM.robotInfos.Count - 1;
        dic = new Dictionary<int, List<int>>();
        for (int i = 0; i < length; i++)
        {
            var fish = FDM.robotInfos[i];
            if (fish.fishItemId > 0)
            {
                Item item = tables.TbItem.GetOrDefault(fish.fishItemId);
                if (!dic.TryGetValue(item.Quality, out List<int> list))
                {
                    list = new List<int>();
                    dic[item.Quality] = list;
                }
                list.Add(fish.fishingTime);
            }
        }
        foreach (var item in dic)
        {
            if (item.Value.Count > 0)
            {
                _.AddContent($"robot_fish_time_{item.Key}", (float)item.Value.Sum() / (float)item.Value.Count);
            }
        }
    }

    /// <summary>
    /// Multiplies each shown item's count by FDM.magnification in place, so the slot shows the
    /// multiplied amount and AddItem adds it. For example, 50 coins at magnification 2 become 100.
    /// Unused slots are hidden, and a null list shows and grants nothing.
    /// </summary>
    void GetReward()
    {
        var items = FDM.GetReward();
        if (items != null)
        {
            int length = items.Count;
            int length2 = rewardItemNews.Count;
            for (int i = 0; i < length2; i++)
            {
                if (i < length)
                {
                    items[i].count *= FDM.magnification;
                    rewardItemNews[i].SetData(items[i]);
                }
                else
                {
                    rewardItemNews[i].gameObject.SetActive(false);
                }
            }

            GContext.Resolve<PlayerItemData>().AddItem(items);
        }
    }

    /// <summary>
    /// After Publish returns, the count is read back from the published object. With a count of 0
    /// or less the panel quits at once. Otherwise ShowData is published, and quitting waits for
    /// RewardPanelClose.
    /// </summary>
    void Claim()
    {
        var curData = new CurRewardQCount();
        GContext.Publish(curData);
        if (curData.count <= 0)
        {
            QuitDuel();
        }
        else
        {
            GContext.Publish(default(ShowData));
        }
    }

    void OnRewardPanelClose(RewardPanelClose e)
    {
        QuitDuel();
    }

    /// <summary>
    /// Destroys this panel first, then requests the move to FishingAct.
    /// </summary>
    void QuitDuel()
    {
        UIManager.Instance.DestroyUI(UITypes.EventFishingDuelRewardPanel);
        GContext.Publish(new UnloadActToNextAct("FishingAct", null, 0.5f));
    }
}
