/*
 * Level-up section of the fishing rod panel. InitPanel must run first: it resolves the player data
 * and tables, binds the widgets, fills each attribute row's icon and name from TbRodBasicStats,
 * and wires each row button to the parent's ShowAttributes. SetCurData stores the chosen rod and
 * calls SetLevel, which shows either the max-level view or the next-level view with pearl cost and
 * attribute changes. A rod blocked by its piece milestone or by too few pearls gets a gray button
 * and a stored toast message. The green button spends the pearls, tells the parent, replays
 * level-up markers and refreshes. OnEnable refreshes again whenever the panel is shown.
 */
using System;
using System.Collections.Generic;
using cfg;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using GameCore;
using TMPro;
using Convert = System.Convert;
using Object = UnityEngine.Object;

public class RodLevelUpPanel : MonoBehaviour
{
    private Tables _tables;

    private PlayerFishData playerFishData;

    private RodItemData currentRodItemData;
    private FishingRodPanel fishingRodPanel;

    #region 旧的Ui

    private Button btn_questionmark_attributes;
    private TMP_Text text_level_num_before;
    private GameObject arrow;
    private TMP_Text text_level_num_after;
    private TMP_Text text_level_max;

    private GameObject btn_levelup;
    private Button btn_upgrade;
    private TMP_Text text_bar;

    private GameObject btn_levelup_gray;
    private Button btn_upgrade_gray;
    private TMP_Text text_bar_gray;
    private TMP_Text text_tips;

    private GameObject max_level;

    private RodAttributeInfoRoot infoRodAttribute;

    #endregion

    /// <summary>
    /// Set by SetLevel and passed to RodLevelUp on click, so it is the cost for the level shown at
    /// the last refresh.
    /// </summary>
    private int requireNum; //需求升级的真珠数量
    /// <summary>
    /// Indexes of attribute rows whose value differs at the next level. It is rebuilt on each
    /// SetLevel.
    /// </summary>
    private List<int> upIndexList = new List<int>();
    /// <summary>
    /// Message shown by the gray button. Only the two blocked branches of SetLevel set it.
    /// </summary>
    string toastPanelString;
    public void InitPanel(FishingRodPanel fishingRodPanel)
    {
        playerFishData = asap.core.ContainerExtensions.Resolve<PlayerFishData>(asap.core.GContext.container);
        this.fishingRodPanel = fishingRodPanel;
        _tables = asap.core.ContainerExtensions.Resolve<Tables>(asap.core.GContext.container);
        btn_questionmark_attributes = transform.Find("text_attributes/btn_questionmark").GetComponent<Button>();
        btn_levelup = transform.Find("btn_levelup").gameObject;
        text_level_num_before = transform.Find("level_change/text_level_num_before").GetComponent<TMP_Text>();
        arrow = transform.Find("level_change/arrow").gameObject;
        text_level_num_after = transform.Find("level_change/text_level_num_after").GetComponent<TMP_Text>();
        text_level_max = transform.Find("level_change/text_level_max").GetComponent<TMP_Text>();
        btn_upgrade = transform.Find("btn_levelup/btn_green").GetComponent<Button>();
        text_bar = transform.Find("btn_levelup/cost/text_progress").GetComponent<TMP_Text>();
        max_level = transform.Find("max_level").gameObject;
        infoRodAttribute = transform.Find("bg_attribute").GetComponent<RodAttributeInfoRoot>();
        btn_levelup_gray = transform.Find("btn_levelup_gray").gameObject;
        btn_upgrade_gray = transform.Find("btn_levelup_gray/btn_green").GetComponent<Button>();
        text_bar_gray = transform.Find("btn_levelup_gray/cost/text_progress").GetComponent<TMP_Text>();
        text_tips = transform.Find("btn_levelup_gray/text_tips").GetComponent<TMP_Text>();
        var rodAttributes = _tables.TbRodBasicStats.DataList;
        // One event object is reused for every row. ee.sprite is read right after Publish, so a
        // sprite is picked up only if a handler sets it during that call.
        GetSpriteEvent ee = new GetSpriteEvent();
        ee.panelName = BasePanel.PanelName;
        // Rows are matched by position: UI row i shows table stat i, so the root needs at least as
        // many rows as the table has entries.
        for (int i = 0; i < rodAttributes.Count; i++)
        {
            ee.spriteName = rodAttributes[i].Icon;
            GContext.Publish(ee);
            infoRodAttribute.rodAttributes[i].icon.sprite = ee.sprite;
            infoRodAttribute.rodAttributes[i].text_name.text = LocalizationMgr.GetText(rodAttributes[i].Title_l10n_key);
            // A copy of i gives each lambda its own index. The for-loop variable is shared across
            // iterations, so capturing it directly would give every button the final value.
            int num = i;
            var btn = infoRodAttribute.rodAttributes[i].btn;
            btn.onClick.AddListener(()=> {
                fishingRodPanel.ShowAttributes(num, btn.transform);
            });
        }
    }


    /// <summary>
    /// Re-running SetLevel each time the panel is shown keeps pearls and levels current. It is
    /// skipped until SetCurData has chosen a rod.
    /// </summary>
    private void OnEnable()   
    {
        if (currentRodItemData != null)
        {
            SetLevel();
        }
    }

    /// <summary>
    /// Relies on InitPanel having bound these buttons before Start runs.
    /// </summary>
    private void Start()
    {
        btn_questionmark_attributes.onClick.AddListener(ShowTips1);  
        btn_upgrade.onClick.AddListener(OnClickUpgrade);
        btn_upgrade_gray.onClick.AddListener(OnClickUpgradeGray);
    }
    private void ShowTips1()
    {    
        fishingRodPanel.ShowTips1();
    }
    public void SetCurData(RodItemData currentRodItemData)
    {
        this.currentRodItemData = currentRodItemData;
        SetLevel();
    }

    private void SetLevel()
    {
        upIndexList.Clear();
        var config = currentRodItemData.config;
        var levelup = _tables.TbRodLevelup.GetOrDefault(config.LevelupID);
        // The displayed level is one more than GetRodLevel returns. If it returns 4, curLevel is 5
        // and the rod counts as max once MaxLevel <= 5.
        int curLevel = playerFishData.GetRodLevel(config.ID) + 1;
        var isMax = levelup.MaxLevel <= curLevel;
        btn_levelup.SetActive(!isMax);
        // The gray button starts hidden, and only the two blocked branches below show it.
        btn_levelup_gray.SetActive(false);
        text_level_num_before.gameObject.SetActive(!isMax);
        arrow.SetActive(!isMax);
        text_level_num_after.gameObject.SetActive(!isMax);

        max_level.SetActive(isMax);
        text_level_max.gameObject.SetActive(isMax);

        if (!isMax) //没有最大化等级
        {
            text_level_num_before.text = curLevel.ToString();
            text_level_num_after.text = $"{curLevel + 1}";

            ObscuredInt havePearl = asap.core.ContainerExtensions.Resolve<PlayerData>(asap.core.GContext.container).pearl;
            // The cost is indexed by curLevel itself: at curLevel 5 it is LevelupConsume[5].
            requireNum = levelup.LevelupConsume[curLevel];

            string str = $"{havePearl}/{requireNum}";

            text_bar.text = str;


            var beforList = playerFishData.GetRodAttribute(config.ID, false);
            // afterList is requested with an extra argument of 1 and compared entry by entry with
            // beforList. Both lists are assumed to have the same length.
            var afterList = playerFishData.GetRodAttribute(config.ID, false, 1);

            for (int i = 0; i < beforList.Count; i++)
            {
                var value = beforList[i];
                infoRodAttribute.rodAttributes[i].text_num.text = value.ToString("F0");

                infoRodAttribute.rodAttributes[i].text_num_before.text = value.ToString("F0");

                var value2 = afterList[i];
                infoRodAttribute.rodAttributes[i].text_num_after.text = value2.ToString("F0");

                // State 1 means unchanged and 0 means the value changes. The max-level branch uses
                // 2.
                infoRodAttribute.rodAttributes[i].SetState(value == value2 ? 1 : 0);
                if (value != value2)
                {
                    upIndexList.Add(i);
                }
            }

            int pieceLevel = playerFishData.GetRodPiece(config.ID); // 根据碎片获取等级
            var milestonesList = levelup.Millestones;

            // With no matching milestone, the cap defaults to curLevel + 1, which never blocks.
            int upTargetCurLevel = curLevel + 1;
            // This just picks Millestones[pieceLevel] when pieceLevel is in range. With pieceLevel
            // 1 and milestones [10, 20, 30] the cap is 20, so a rod at curLevel 20 is blocked.
            for (int i = 0; i < milestonesList.Count; i++)
            {
                if (i == pieceLevel)
                {
                    upTargetCurLevel = milestonesList[i]; // 获取碎片等级
                }
            }
            // The milestone check runs before the pearl check. A rod short on both shows only the
            // piece requirement, displayed as pieceLevel + 1.
            if (upTargetCurLevel <= curLevel)
            {
                btn_levelup.SetActive(false);
                btn_levelup_gray.SetActive(true);
                text_bar_gray.gameObject.SetActive(false);
                text_tips.gameObject.SetActive(true);

                toastPanelString = LocalizationMgr.GetFormatTextValue("UI_ToastPanel_71", new object[]{pieceLevel+1});
                text_tips.text = LocalizationMgr.GetFormatTextValue("UI_FishingRodPanel_Advanced_28", new object[]{pieceLevel+1});
                return;
            }
            if (havePearl < requireNum)
            {
                btn_levelup.SetActive(false);
                btn_levelup_gray.SetActive(true);
                text_bar_gray.gameObject.SetActive(true);
                text_tips.gameObject.SetActive(false);

                // Only the owned amount is colored red in the rich text. The required amount keeps
                // the default color.
                str = $"<color=red>{havePearl}</color>/{requireNum}";

                text_bar_gray.text = str;
                toastPanelString = LocalizationMgr.GetText("UI_ToastPanel_12");
                return;
            }
        }
        else //已经最大化等级了
        {
            // At max level only the current values are shown, and every row is set to state 2.
            var nums = playerFishData.GetRodAttribute(config.ID, false);
            for (int i = 0; i < nums.Count; i++)
            {
                var value = nums[i];
                infoRodAttribute.rodAttributes[i].text_num_max.text = value.ToString("F0");
                infoRodAttribute.rodAttributes[i].SetState(2);
            }

            text_level_max.text = curLevel.ToString();
        }
    }

    private void OnClickUpgrade()
    {
        // Spends the requireNum stored by the last SetLevel.
        GContext.Resolve<PlayerFishData>().RodLevelUp(currentRodItemData.config.ID, requireNum);

        fishingRodPanel.OnClickLevelUp();

        // upIndexList still holds the rows from before this level-up, because SetLevel clears it
        // only afterwards. Turning each marker off and then on makes it enable again even if it
        // was already active.
        for (int i = 0; i < upIndexList.Count; i++)
        {
            infoRodAttribute.rodAttributes[upIndexList[i]].levelup.SetActive(false);
            infoRodAttribute.rodAttributes[upIndexList[i]].levelup.SetActive(true);
        }
        SetLevel();

    }

    private void OnClickUpgradeGray()
    {
        // Sends a failure haptic, then shows the reason stored by the last SetLevel.
        GContext.Publish<VibrationData>(new VibrationData(HapticTypes.Failure));
        ToastPanel.Show(toastPanelString);
    }
   
}
