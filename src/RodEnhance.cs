/*
 * Drives the rod enhancement view. InitPanel looks up each child widget by path and wires the
 * attribute buttons, Start wires the upgrade and perk buttons, and SetCurData then fills the view
 * for one rod. SetCurData runs Init, which lays out the attribute slots from the rod's enhancement
 * config, and then SetEnhance, which reads the rod's current enhancement count and shows either a
 * next-step preview or a maxed summary. The click handlers use the enhancement config loaded by
 * Init and the list of changing attributes built by SetEnhance, so SetCurData must run before any
 * button is used. A successful upgrade replays the level-up effects and calls SetEnhance again.
 */
using asap.core;
using cfg;
using DG.Tweening;
using GameCore;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RodEnhance : MonoBehaviour
{
    private Tables _tables;
    private FishingRodPanel fishingRodPanel;
    //等级
    private TMP_Text text_level_num_before;
    private GameObject arrow;
    private TMP_Text text_level_num_after;
    private TMP_Text text_level_max;

    //强化值
    private TMP_Text text_num_before;
    private TMP_Text text_num_after;
    private TMP_Text text_num_max;
    private TMP_Text text_num;
    private GameObject levelup;
    //基础属性
    private RodAttributeInfoRoot rodAttributeInfoRoot;
    private GameObject attribute2_empty;
    private GameObject attribute3_empty;

    //技能
    private GameObject skill;
    private GameObject text_title_unlock;//解锁
    private GameObject text_levelup;//下一级
    private GameObject bg_level;
    private Image perk_bg;
    private Image perk_icon;
    private TMP_Text text_level;
    private TMP_Text text_info;
    private List<Perk> perks = new List<Perk>();

    //技能圆点页面
    private GameObject skill_max;
    private List<Button> perk_btns = new List<Button>();
    //level up按钮
    private GameObject btn_levelup;
    private Button btn_upgrade;
    private TMP_Text text_bar;
    //level up置灰按钮
    private GameObject btn_levelup_gray;
    private Button btn_upgrade_gray;
    private TMP_Text text_bar_gray;
    //满级
    private GameObject max_star;

    private GameObject skillLevelup;
    /// <summary>
    /// Caches every widget by a fixed child path, so a renamed or moved child makes Find return
    /// null and the GetComponent call throw. Must run before Start, which adds listeners to the
    /// buttons found here.
    /// </summary>
    public void InitPanel(FishingRodPanel fishingRodPanel)
    {
        _tables = GContext.container.Resolve<Tables>();
        this.fishingRodPanel = fishingRodPanel;
        //等级
        text_level_num_before = transform.Find("star_change/text_level_num_before").GetComponent<TMP_Text>();
        arrow = transform.Find("star_change/arrow").gameObject;
        text_level_num_after = transform.Find("star_change/text_level_num_after").GetComponent<TMP_Text>();
        text_level_max = transform.Find("star_change/text_level_max").GetComponent<TMP_Text>();

        //强化值
        text_num_before = transform.Find("bg_attribute/max_level/text_num_after/text_num_before").GetComponent<TMP_Text>();
        text_num_after = transform.Find("bg_attribute/max_level/text_num_after").GetComponent<TMP_Text>();
        text_num_max = transform.Find("bg_attribute/max_level/text_num_max").GetComponent<TMP_Text>();
        text_num = transform.Find("bg_attribute/max_level/text_num").GetComponent<TMP_Text>();
        levelup = transform.Find("bg_attribute/max_level/fx_ui_fishcard_suffixes_levelup").gameObject;
        //基础属性
        rodAttributeInfoRoot = transform.Find("bg_attribute").GetComponent<RodAttributeInfoRoot>();
        attribute2_empty = transform.Find("bg_attribute/attribute2_empty").gameObject;
        attribute3_empty = transform.Find("bg_attribute/attribute3_empty").gameObject;

        //技能
        skill = transform.Find("bg_attribute/skill").gameObject;
        text_title_unlock = transform.Find("bg_attribute/skill/text_title_unlock").gameObject;

        text_levelup = transform.Find("bg_attribute/skill/text_levelup").gameObject;
        bg_level = transform.Find("bg_attribute/skill/perk/bg/bg_level").gameObject;
        text_level = transform.Find("bg_attribute/skill/perk/bg/text_level").GetComponent<TMP_Text>();
        perk_bg = transform.Find("bg_attribute/skill/perk/bg").GetComponent<Image>();
        perk_icon = transform.Find("bg_attribute/skill/perk/bg/icon").GetComponent<Image>();
        text_info = transform.Find("bg_attribute/skill/text_info").GetComponent<TMP_Text>();
        //技能圆点页面
        skill_max = transform.Find("bg_attribute/skill_max").gameObject;
        // Exactly five perk widgets are collected for the maxed view. SetEnhance hides any beyond
        // the config's perk count, and a config with more than five perks fills only the first
        // five.
        for (int i = 0; i < 5; i++)
        {
            perk_btns.Add(transform.Find($"bg_attribute/skill_max/perks/perk{i + 1}/bg").GetComponent<Button>());
            perks.Add(transform.Find($"bg_attribute/skill_max/perks/perk{i + 1}").GetComponent<Perk>());
        }
        //技能提升动效
        skillLevelup = transform.Find("bg_attribute/skill/fx_ui_fishcard_suffixes_levelup").gameObject;

        //level up按钮
        btn_levelup = transform.Find("enhance_star/btn_enhance").gameObject;
        btn_upgrade = transform.Find("enhance_star/btn_enhance/btn_green").GetComponent<Button>();
        text_bar = transform.Find("enhance_star/btn_enhance/cost/text_progress").GetComponent<TMP_Text>();

        //level up置灰按钮
        btn_levelup_gray = transform.Find("enhance_star/btn_enhance_gray").gameObject;
        btn_upgrade_gray = transform.Find("enhance_star/btn_enhance_gray/btn_green").GetComponent<Button>();
        text_bar_gray = transform.Find("enhance_star/btn_enhance_gray/cost/text_progress").GetComponent<TMP_Text>();

        //满级
        max_star = transform.Find("max_star").gameObject;

        for (int i = 0; i < rodAttributeInfoRoot.rodAttributes.Count; i++)
        {
            // Copies the loop counter so each listener keeps its own slot index rather than the
            // shared loop variable.
            var index = i;
            var btn = rodAttributeInfoRoot.rodAttributes[i].btn;
            btn.onClick.AddListener(() =>
            {
                ShowAttribute(index, btn.transform);
            });
        }
    }
    /// <summary>
    /// Slot positions whose two attribute readings differ in SetEnhance. OnClickUpgrade replays the
    /// level-up effect on these slots before SetEnhance rebuilds the list.
    /// </summary>
    private List<int> upIndexList = new List<int>();
    /// <summary>
    /// Listeners are added once here rather than in SetCurData, so refreshing the rod does not
    /// stack duplicate handlers.
    /// </summary>
    void Start()
    {
        btn_upgrade.onClick.AddListener(OnClickUpgrade);
        btn_upgrade_gray.onClick.AddListener(OnClickUpgradeGray);

        for (int i = 0; i < perk_btns.Count; i++)
        {
            var index = i;
            perk_btns[i].onClick.AddListener(() =>
            {
                ShowPerk(index);
            });
        }
    }

    private RodItemData currentRodItemData;
    private RodEnhancement curRodEnhancement;
    /// <summary>
    /// Pending level-up effects are hidden first so they do not carry over to the new rod. Init
    /// must come before SetEnhance, because SetEnhance reads the enhancement config that Init
    /// loads.
    /// </summary>
    public void SetCurData(RodItemData currentRodItemData, string perkBgName)
    {
        levelup.SetActive(false);
        skillLevelup.SetActive(false);

        this.currentRodItemData = currentRodItemData;

        for (int i = 0; i < perks.Count; i++)
        {
            perks[i].SetBg(perkBgName);
        }

        // The single preview perk copies the sprite that SetBg just gave the first maxed-view
        // perk, so both views share the same background.
        perk_bg.sprite = perks[0].bg.sprite;
        Init();
        SetEnhance();
    }

    /// <summary>
    /// EnhanceBasicStat lists the stat ids to show. Slot i shows the ith id, and slots past the end
    /// of the list are hidden. With two ids, for example, slot three is hidden and only
    /// attribute3_empty is shown.
    /// </summary>
    private void Init()
    {
        RodData config = currentRodItemData.config;
        curRodEnhancement = _tables.TbRodEnhancement.GetOrDefault(config.EnhancementID);
        var EnhanceBasicStat = curRodEnhancement.EnhanceBasicStat;
        attribute2_empty.SetActive(EnhanceBasicStat.Count < 2);
        attribute3_empty.SetActive(EnhanceBasicStat.Count < 3);
        // The sprite comes back through the event object: svent.sprite is read after Publish. One
        // instance is reused for every slot, with only spriteName changed.
        var svent = new GetSpriteEvent() { panelName = BasePanel.PanelName };
        var rodBasics = _tables.TbRodBasicStats.DataMap;

        for (int i = 0; i < rodAttributeInfoRoot.rodAttributes.Count; i++)
        {
            if (i < EnhanceBasicStat.Count)
            {

                // Here the stat id is used directly as the DataMap key, while SetEnhance subtracts
                // one from it to index the attribute arrays.
                var p = rodBasics[EnhanceBasicStat[i]];
                rodAttributeInfoRoot.rodAttributes[i].gameObject.SetActive(true);
                svent.spriteName = p.Icon;
                GContext.Publish(svent);
                rodAttributeInfoRoot.rodAttributes[i].icon.sprite = svent.sprite;
                rodAttributeInfoRoot.rodAttributes[i].text_name.text = LocalizationMgr.GetText(p.Title_l10n_key);
            }
            else
            {
                rodAttributeInfoRoot.rodAttributes[i].gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// The value GetRodPiece returns for the rod's own ID is treated as the current enhancement
    /// count. It indexes the unlock order, milestones and costs, and the rod counts as maxed once
    /// it reaches MaxEnhancement.
    /// </summary>
    private void SetEnhance()
    {
        RodData config = currentRodItemData.config;
        //潜在
        var curValueList = GContext.container.Resolve<PlayerFishData>().GetRodPiece(config.ID);
        RodLevelup curRodLevelup = _tables.TbRodLevelup.GetOrDefault(config.LevelupID);

        var isMaxLevel = curRodEnhancement.MaxEnhancement <= curValueList;
        //---------------level和满级
        btn_levelup.SetActive(!isMaxLevel);
        text_level_num_before.gameObject.SetActive(!isMaxLevel);
        arrow.SetActive(!isMaxLevel);
        text_level_num_after.gameObject.SetActive(!isMaxLevel);
        max_star.SetActive(isMaxLevel);
        text_level_max.gameObject.SetActive(isMaxLevel);
        // The gray button starts hidden and is shown below only when the owned fragments fall
        // short of the next step's cost.
        btn_levelup_gray.gameObject.SetActive(false);

        skill.SetActive(!isMaxLevel);
        skill_max.SetActive(isMaxLevel);

        upIndexList.Clear();
        var Millestones = curRodLevelup.Millestones;
        //-------------等级内容
        if (!isMaxLevel)
        {
            //level
            if (curValueList > 1)
            {
                // The before label uses the _37 key for counts above one and the _24 key
                // otherwise. The after label shows count plus one and switches at zero, so each
                // label chooses by the number it displays. A count of 1 gives "1" with _24 and "2"
                // with _37.
                text_level_num_before.text = string.Format("{0} {1}", curValueList, LocalizationMgr.GetText("UI_FishingRodPanel_Advanced_37"));

            }
            else
            {
                text_level_num_before.text = string.Format("{0} {1}", curValueList, LocalizationMgr.GetText("UI_FishingRodPanel_Advanced_24"));
            }

            if (curValueList > 0)
            {
                text_level_num_after.text = string.Format("{0} {1}", curValueList + 1, LocalizationMgr.GetText("UI_FishingRodPanel_Advanced_37"));
            }
            else
            {
                text_level_num_after.text = string.Format("{0} {1}", curValueList + 1, LocalizationMgr.GetText("UI_FishingRodPanel_Advanced_24"));
            }

            //---------------强化条显示进度条
            text_bar.text = currentRodItemData.progressText;

            // Fragments are counted by the enhancement's FragmentID and compared with
            // EnhancementTransformed at count plus one, the cost of the next step.
            var piext = GContext.container.Resolve<PlayerFishData>().GetRodPiece(curRodEnhancement.FragmentID);
            //显示灰色按钮
            if (piext < curRodEnhancement.EnhancementTransformed[curValueList + 1])
            {
                btn_levelup_gray.gameObject.SetActive(true);
                btn_levelup.gameObject.SetActive(false);

                // For example, owning 3 against a cost of 5 shows a red 3 followed by /5.
                text_bar_gray.text = $"<color=red>{piext}</color>/{curRodEnhancement.EnhancementTransformed[curValueList + 1]}";
            }

            //技能数值
            var perkCount = curRodEnhancement.PerkIDList.Count;
            // Rebuilds each perk's level from the unlock order. The first perk starts at level 1,
            // and each of the first count entries of PerkUnlockOrder, a one-based perk number,
            // raises that perk by one. Entries above the perk count are skipped. With order
            // [2,1,3], count 2 and three perks, the levels are [2,1,0].
            var perksLevelList = new int[perkCount];
            perksLevelList[0] = 1;
            var PerkUnlockOrder = curRodEnhancement.PerkUnlockOrder;

            for (int i = 0; i < curValueList; i++)
            {
                if (PerkUnlockOrder[i] <= perkCount)
                {
                    perksLevelList[PerkUnlockOrder[i] - 1]++;
                }
            }
            // The entry at index count names the perk the next step affects. Continuing the
            // example, entry 3 gives index 2, whose level is 0, so the unlock title shows instead
            // of the level-up title.
            var nextPerkIndex = curRodEnhancement.PerkUnlockOrder[curValueList] - 1;

            // An unlock-order entry beyond the perk list means this step gains no perk.
            skill.SetActive(nextPerkIndex < perkCount);
            if (nextPerkIndex < perkCount)
            {
                text_title_unlock.SetActive(perksLevelList[nextPerkIndex] == 0);
                text_levelup.SetActive(perksLevelList[nextPerkIndex] > 0);
                var perkID = curRodEnhancement.PerkIDList[nextPerkIndex];
                var curRodEnhancePerk = _tables.TbRodEnhancePerk.GetOrDefault(perkID);
                // The label shows the level the perk will reach, one above its current level. The
                // description value comes from PerkDataList at the perk's current level, so a
                // level-0 perk reads the first entry.
                text_level.text = LocalizationMgr.GetFormatTextValue("UI_PlayerGradePopupPanel_1", perksLevelList[nextPerkIndex] + 1);
                var str = curRodEnhancement.PerkDataList[nextPerkIndex][perksLevelList[nextPerkIndex]];
                // A value containing a pipe is passed to the description unchanged. Any other
                // value is parsed with the invariant culture and shown as a percentage, and a
                // string that fails to parse becomes 0.
                if (!str.Contains("|"))
                {
                    float.TryParse(str, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var value);
                    str = value.ToPercentageString();
                }
                text_info.text = LocalizationMgr.GetFormatTextValue(curRodEnhancePerk.Desc_l10n_key, str);
                GContext.container.Resolve<IUIService>().SetImageSprite(perk_icon, curRodEnhancePerk.Icon, BasePanel.PanelName);
            }

            text_num_max.gameObject.SetActive(false);
            // When the next step is the last one, only that step's milestone is shown. Otherwise
            // the current and next milestones are shown as a before and after pair, both indexed
            // by the count.
            if (curValueList + 1 == curRodEnhancement.MaxEnhancement)
            {
                text_num.gameObject.SetActive(true);
                text_num_before.gameObject.SetActive(false);
                text_num_after.gameObject.SetActive(false);
                text_num.text = Millestones[curValueList].ToString();
            }
            else
            {
                text_num.gameObject.SetActive(false);
                text_num_before.gameObject.SetActive(true);
                text_num_after.gameObject.SetActive(true);
                text_num_before.text = Millestones[curValueList].ToString();
                text_num_after.text = Millestones[curValueList + 1].ToString();
            }
            //-------------强化基础属性
            var jibenshuxing = GContext.container.Resolve<PlayerFishData>().GetRodAttribute(config.ID, false, 0, 0);
            // The two readings differ only in the last argument. The first is shown as the before
            // value and the second as the after value.
            var jibenshuxing2 = GContext.container.Resolve<PlayerFishData>().GetRodAttribute(config.ID, false, 0, 1);
            var EnhanceBasicStat = curRodEnhancement.EnhanceBasicStat;
            for (int i = 0; i < EnhanceBasicStat.Count; i++)
            {
                // nextPerkIndex is reused here to hold the zero-based attribute index, which is
                // the stat id minus one.
                nextPerkIndex = EnhanceBasicStat[i] - 1;
                var num = jibenshuxing[nextPerkIndex];
                rodAttributeInfoRoot.rodAttributes[i].text_num.text = num.ToString("F0");
                rodAttributeInfoRoot.rodAttributes[i].text_num_before.text = num.ToString("F0");

                var num2 = jibenshuxing2[nextPerkIndex];
                rodAttributeInfoRoot.rodAttributes[i].text_num_after.text = num2.ToString("F0");

                // State 1 marks an unchanged attribute and state 0 one that changes. Only changing
                // slots are recorded for the upgrade effect.
                rodAttributeInfoRoot.rodAttributes[i].SetState(num == num2 ? 1 : 0);

                if (num != num2)
                {
                    upIndexList.Add(i);
                }
            }
        }
        else
        {
            text_num_max.text = curRodLevelup.MaxLevel.ToString();
            text_num_max.gameObject.SetActive(true);
            text_num_before.gameObject.SetActive(false);
            text_num_after.gameObject.SetActive(false);
            text_num.gameObject.SetActive(false);

            var perkCount = curRodEnhancement.PerkIDList.Count;
            var perksLevelList = new int[perkCount];
            perksLevelList[0] = 1;
            var PerkUnlockOrder = curRodEnhancement.PerkUnlockOrder;
            for (int i = 0; i < curValueList; i++)
            {
                if (PerkUnlockOrder[i] <= perkCount)
                {
                    perksLevelList[PerkUnlockOrder[i] - 1]++;
                }
            }
            // For each perk, holds the one-based position of its first appearance in the whole
            // unlock order, with the first perk fixed at 1. Order [2,1,3] gives [1,1,3]: perk 2
            // first appears at position 1, the first perk keeps its preset 1, and perk 3 first
            // appears at position 3.
            var perksIndexList = new int[perkCount];
            perksIndexList[0] = 1;
            for (int i = 0; i < PerkUnlockOrder.Count; i++)
            {
                if (PerkUnlockOrder[i] <= perkCount)
                {
                    if (perksIndexList[PerkUnlockOrder[i] - 1] == 0)
                    {
                        perksIndexList[PerkUnlockOrder[i] - 1] = i + 1;
                    }
                }
            }

            // Each visible widget gets its perk id, its level and its first-appearance position.
            // Widgets beyond the config's perk count are hidden.
            for (int i = 0; i < perks.Count; i++)
            {
                if (i < perkCount)
                {
                    perks[i].gameObject.SetActive(true);
                    perks[i].SetData(curRodEnhancement.PerkIDList[i], perksLevelList[i], perksIndexList[i]);
                }
                else
                {
                    perks[i].gameObject.SetActive(false);
                }
            }

            text_level_max.text = curValueList.ToString();

            //基础属性
            var jibenshuxing = GContext.container.Resolve<PlayerFishData>().GetRodAttribute(config.ID, false, 0, 0);

            var EnhanceBasicStat = curRodEnhancement.EnhanceBasicStat;
            for (int i = 0; i < EnhanceBasicStat.Count; i++)
            {
                var attrIndex = EnhanceBasicStat[i] - 1;
                var num = jibenshuxing[attrIndex];
                rodAttributeInfoRoot.rodAttributes[i].text_num_max.text = num.ToString("F0");
                // Every slot in the maxed view uses state 2 and shows a single value from one
                // reading.
                rodAttributeInfoRoot.rodAttributes[i].SetState(2);
            }
        }
    }

    private void ShowPerk(int index)
    {
        fishingRodPanel.ShowPerk(index, perks[index]);
    }

    /// <summary>
    /// Maps a slot position to a zero-based attribute index through EnhanceBasicStat and ignores
    /// clicks on slots the config does not use. Needs curRodEnhancement, which SetCurData loads.
    /// </summary>
    private void ShowAttribute(int index, Transform trans)
    {
        //index 排序
        var EnhanceBasicStat = curRodEnhancement.EnhanceBasicStat;
        if (index >= EnhanceBasicStat.Count)
        {
            return;
        }
        fishingRodPanel.ShowAttributes(EnhanceBasicStat[index] - 1, trans);
    }
    /// <summary>
    /// The gray button never attempts an upgrade. It only gives failure feedback through a
    /// vibration and a toast.
    /// </summary>
    private void OnClickUpgradeGray()
    {
        GContext.Publish(new VibrationData(HapticTypes.Failure));
        ToastPanel.Show(LocalizationMgr.GetText("UI_ToastPanel_66"));
        return;
    }
    /// <summary>
    /// The panel performs the upgrade itself. Effects are replayed and the view rebuilt only when
    /// it reports success.
    /// </summary>
    private void OnClickUpgrade()
    {
        if (fishingRodPanel.OnClickUpgrade())
        {
            // Reads upIndexList from the previous SetEnhance, so this must run before the
            // SetEnhance call below clears and refills it. Turning each effect off and then on
            // restarts it even if it is still active.
            for (int i = 0; i < upIndexList.Count; i++)
            {
                rodAttributeInfoRoot.rodAttributes[upIndexList[i]].levelup.SetActive(false);
                rodAttributeInfoRoot.rodAttributes[upIndexList[i]].levelup.SetActive(true);
            }
            levelup.SetActive(false);
            skillLevelup.SetActive(false);
            levelup.SetActive(true);
            skillLevelup.SetActive(true);
            SetEnhance();
        }
    }
}
