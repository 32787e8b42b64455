/*
 * Shows the talent screen: a looped scroll list of talent rows built from TalentData.talentMap,
 * plus a detail panel for the one talent held in selectTalentInfo. Rows report clicks through
 * RefreTalentMsg, which stores the selection and redraws the panel. On show, once the list is
 * filled, PriorSelectItem scrolls to a talent chosen by priority and selects it. The level-up
 * button sends an upgrade request. The view reacts to upgrade, reset and point-change events,
 * which it watches between OnRegister and OnUnRegister.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play;

public class TalentView : UIView
{
    private TalentComponent component;
    private GameObject itemObj;
    private Dictionary<int, List<TalentInfo>> talentInfos;
    private readonly List<float> scrollPos = new List<float>();
    private LoopScrollCellList talentPack;

    /// <summary>
    /// The talent shown in the detail panel. It stays null until a row reports a selection or
    /// PriorSelectItem picks one, and it is cleared again on hide.
    /// </summary>
    public TalentInfo selectTalentInfo;

    private ToggleGroupEX toggleGroup
    {
        get;
        set;
    }

    public TalentView()
    {
        LoadViewPrefab("Talent/Talent.prefab");
        // The row item prefab arrives through this callback and is stored for the row factory set
        // up in OnInited.
        LoadItemPrefab<GameObject>("UI/Talent/Item/TalentItem.prefab", delegate(GameObject asset)
        {
            itemObj = asset;
        });
    }

    protected override void OnInited()
    {
        base.OnInited();
        component = new TalentComponent(Transform);
        toggleGroup = component.talentPack.GetComponent<ToggleGroupEX>();
        (component.talentUp_Btn as S3PressButton).SetInterval(0.16f);
        talentPack = component.talentPack.GetComponent<LoopScrollCellList>();
        // The factory lambda reads itemObj each time a row is created, not when OnInited runs, so
        // rows get the prefab once the load callback has stored it. Each row receives
        // RefreTalentMsg to report a click.
        talentPack.SetItemLogicDelegate(() => new TalentRowItem(this, itemObj, toggleGroup, RefreTalentMsg));

        // The reset button is hidden here, although SetBtnEvent still wires its click.
        component.reset_Btn.SetActive(false);
    }

    protected override void OnFixedLanguage()
    {
        base.OnFixedLanguage();
        // These texts do not depend on the selection, so they are set here rather than in
        // RefreshTalentTips.
        component.lockTxt.text = AOT.Singleton<Lang>.Ins.Get("尚未启用");
        component.maxLevelTxt.text = AOT.Singleton<Lang>.Ins.Get("已满级");
        component.searchTxt.text = AOT.Singleton<Lang>.Ins.Get("属性总览");
    }

    protected override void OnShow()
    {
        base.OnShow();
        // Zero offsets make the view fill the whole area spanned by its anchors.
        RectTransform.offsetMin = Vector2.zero;
        RectTransform.offsetMax = Vector2.zero;
        // The list must be filled before PriorSelectItem runs, because it reads the cells the list
        // created.
        RefreshTalent();
        PriorSelectItem();
    }

    protected override void OnHide()
    {
        base.OnHide();

        (component.talentUp_Btn as S3PressButton).ForcePressUp();
        // Clearing the selection lets the panel start empty on the next show. It also stops the
        // same-item check in RefreTalentMsg from skipping the first report after that show.
        selectTalentInfo = null;
        talentPack.Clear(true);
        base.OnHide();
    }

    protected override void OnRegister()
    {
        base.OnRegister();
        SetBtnEvent();
        // Each event watched here has a matching RemoveEvent in OnUnRegister. Add or drop them in
        // pairs so no handler stays registered after the view is torn down.
        AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.Talent_Level_Upgrade, OnUpgradeOk, -1);
        AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.Talent_Reset_Ok, OnResetOk, -1);
        AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.Talent_Point_Change, RefreTalentPointTxt, -1);
    }

    protected override void OnUnRegister()
    {
        base.OnUnRegister();
        // Turning every toggle off leaves no row marked as selected when the view is registered
        // again.
        toggleGroup.SetAllTogglesOff(true);
        AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.Talent_Level_Upgrade, OnUpgradeOk);
        AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.Talent_Reset_Ok, OnResetOk);
        AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.Talent_Point_Change, RefreTalentPointTxt);
    }

    private void SetBtnEvent()
    {
        component.reset_Btn.OnClickEvent = OnBtnResetTalent;
        (component.talentUp_Btn as S3PressButton).OnPressEvent = OnBtnTalentUp;
        component.point.OnClickEvent = OpenItemPop;
        component.needPoint.OnClickEvent = OpenItemPop;
        component.searchBtn.OnClickEvent = OnOpenAttributeOverview;
    }

    private void RefreshTalent()
    {
        // Points are drawn first. RefreTalentPointTxt also redraws the panel, which does nothing
        // while no talent is selected.
        RefreTalentPointTxt();
        RefreshTalentList();
        RefreshTalentTips();
    }

    private void RefreshTalentList()
    {
        talentPack.SetDataList<TalentRowInfo>(ManagedSingleton<TalentData>.Ins.talentMap);
    }

    private void PriorSelectItem()
    {
        // headIndex and tailIndex are the row indices of the first and last cells the list
        // currently holds. The branches below compare the target row with them.
        var allCellItems = talentPack.GetAllCellItemDelegate();
        var headIndex = allCellItems[0].CellIdx;
        var tailIndex = allCellItems[allCellItems.Count - 1].CellIdx;

        // Four passes pick the target in priority order, and each ends the method at its first
        // match. The order is: an unlearned talent that can be learned and afforded now, a learned
        // one whose next level is affordable, any talent below best level, and last the first
        // talent in the last non-empty row.
        for (var i = 0; i < ManagedSingleton<TalentData>.Ins.talentMap.Count; i++)
        {
            foreach (var talentInfo in ManagedSingleton<TalentData>.Ins.talentMap[i].items)
            {
                //未解锁且可解锁，可学习
                if (talentInfo.isActive == false && talentInfo.CanActive &&
                    ManagedSingleton<TalentData>.Ins.TalentPoint >= talentInfo.db.cost &&
                    talentInfo.level < talentInfo.describe.bestLevel)
                {
                    // When the target row lies more than 5 rows past the first held cell, the data
                    // is reset around row max(i-5, 0) with center alignment, so the scroll covers
                    // only a few rows. For headIndex 0 and i 20, the list jumps to row 15 and then
                    // scrolls to 20.
                    if (i - headIndex > 5)
                    {
                        var merFirstIndex = Mathf.Max(i - 5, 0);
                        talentPack.OnlySetData<TalentRowInfo>(ManagedSingleton<TalentData>.Ins.talentMap, merFirstIndex, Alignment.Center);
                        // After the scroll, the callback selects the talent in row i's cell. The
                        // method returns right after, so the captured loop variable i still names
                        // this row when the callback runs.
                        talentPack.SrollToCell(i, 3000, () =>
                        {
                            (talentPack.GetCellItemDelegate(i) as TalentRowItem).SetSelect(talentInfo);
                        });
                    }
                    else if (tailIndex - i > 5)
                    {
                        // This is the mirror case. A target more than 5 rows before the last held
                        // cell resets the data at row i+5, capped at the last row, so for
                        // tailIndex 30 and i 10 the list jumps to row 15.
                        int merLastIndex = Mathf.Min(i + 5, ManagedSingleton<TalentData>.Ins.talentMap.Count - 1);
                        talentPack.OnlySetData<TalentRowInfo>(ManagedSingleton<TalentData>.Ins.talentMap, merLastIndex, Alignment.Center);
                        talentPack.SrollToCell(i, 3000, () =>
                        {
                            (talentPack.GetCellItemDelegate(i) as TalentRowItem).SetSelect(talentInfo);
                        });
                    }
                    else
                    {
                        // A target within 5 rows of the held range is scrolled to directly, with
                        // no jump.
                        talentPack.SrollToCell(i, 3000, () =>
                        {
                            (talentPack.GetCellItemDelegate(i) as TalentRowItem).SetSelect(talentInfo);
                        });
                    }

                    return;
                }
            }
        }

        // Second pass: the talent is learned, has a next level whose cost the current points
        // cover, and is not at best level.
        for (var i = 0; i < ManagedSingleton<TalentData>.Ins.talentMap.Count; i++)
        {
            foreach (var talentInfo in ManagedSingleton<TalentData>.Ins.talentMap[i].items)
            {
                //已解锁且可学习
                if (talentInfo.isActive && talentInfo.nextDb != null && ManagedSingleton<TalentData>.Ins.TalentPoint >= talentInfo.nextDb.cost &&
                    talentInfo.level != talentInfo.describe.bestLevel)
                {
                    if (i - headIndex > 5)
                    {
                        var merFirstIndex = Mathf.Max(i - 5, 0);
                        talentPack.OnlySetData<TalentRowInfo>(ManagedSingleton<TalentData>.Ins.talentMap, merFirstIndex, Alignment.Center);
                        talentPack.SrollToCell(i, 3000, () =>
                        {
                            (talentPack.GetCellItemDelegate(i) as TalentRowItem).SetSelect(talentInfo);
                        });
                    }
                    else if (tailIndex - i > 5)
                    {
                        int merLastIndex = Mathf.Min(i + 5, ManagedSingleton<TalentData>.Ins.talentMap.Count - 1);
                        talentPack.OnlySetData<TalentRowInfo>(ManagedSingleton<TalentData>.Ins.talentMap, merLastIndex, Alignment.Center);
                        talentPack.SrollToCell(i, 3000, () =>
                        {
                            (talentPack.GetCellItemDelegate(i) as TalentRowItem).SetSelect(talentInfo);
                        });
                    }
                    else
                    {
                        talentPack.SrollToCell(i, 3000, () =>
                        {
                            (talentPack.GetCellItemDelegate(i) as TalentRowItem).SetSelect(talentInfo);
                        });
                    }

                    return;
                }
            }
        }

        // Third pass: any talent below best level, whether affordable or not.
        for (var i = 0; i < ManagedSingleton<TalentData>.Ins.talentMap.Count; i++)
        {
            foreach (var talentInfo in ManagedSingleton<TalentData>.Ins.talentMap[i].items)
            {
                //未满级
                if (talentInfo.level != talentInfo.describe.bestLevel)
                {
                    if (i - headIndex > 5)
                    {
                        int merFirstIndex = Mathf.Max(i - 5, 0);
                        talentPack.OnlySetData<TalentRowInfo>(ManagedSingleton<TalentData>.Ins.talentMap, merFirstIndex, Alignment.Center);
                        talentPack.SrollToCell(i, 3000, () =>
                        {
                            (talentPack.GetCellItemDelegate(i) as TalentRowItem).SetSelect(talentInfo);
                        });
                    }
                    else if (tailIndex - i > 5)
                    {
                        int merLastIndex = Mathf.Min(i + 5, ManagedSingleton<TalentData>.Ins.talentMap.Count - 1);
                        talentPack.OnlySetData<TalentRowInfo>(ManagedSingleton<TalentData>.Ins.talentMap, merLastIndex, Alignment.Center);
                        talentPack.SrollToCell(i, 3000, () =>
                        {
                            (talentPack.GetCellItemDelegate(i) as TalentRowItem).SetSelect(talentInfo);
                        });
                    }
                    else
                    {
                        talentPack.SrollToCell(i, 3000, () =>
                        {
                            (talentPack.GetCellItemDelegate(i) as TalentRowItem).SetSelect(talentInfo);
                        });
                    }

                    return;
                }
            }
        }

        // The last pass runs from the last row backwards and takes the first talent of the first
        // row that has any. It finds nothing only when every row is empty, and then nothing is
        // selected.
        for (var i = ManagedSingleton<TalentData>.Ins.talentMap.Count - 1; i >= 0; i--)
        {
            foreach (var talentInfo in ManagedSingleton<TalentData>.Ins.talentMap[i].items)
            {
                //最后一个
                {
                    if (i - headIndex > 5)
                    {
                        var merFirstIndex = Mathf.Max(i - 5, 0);
                        talentPack.OnlySetData<TalentRowInfo>(ManagedSingleton<TalentData>.Ins.talentMap, merFirstIndex, Alignment.Center);
                        talentPack.SrollToCell(i, 3000, () =>
                        {
                            (talentPack.GetCellItemDelegate(i) as TalentRowItem).SetSelect(talentInfo);
                        });
                    }
                    else if (tailIndex - i > 5)
                    {
                        int merLastIndex = Mathf.Min(i + 5, ManagedSingleton<TalentData>.Ins.talentMap.Count - 1);
                        talentPack.OnlySetData<TalentRowInfo>(ManagedSingleton<TalentData>.Ins.talentMap, merLastIndex, Alignment.Center);
                        talentPack.SrollToCell(i, 3000, () =>
                        {
                            (talentPack.GetCellItemDelegate(i) as TalentRowItem).SetSelect(talentInfo);
                        });
                    }
                    else
                    {
                        talentPack.SrollToCell(i, 3000, () =>
                        {
                            (talentPack.GetCellItemDelegate(i) as TalentRowItem).SetSelect(talentInfo);
                        });
                    }

                    return;
                }
            }
        }
    }

    private void RefreTalentMsg(TalentInfo talentInfo)
    {
        // A repeated report of the already selected talent causes no redraw.
        if (talentInfo == selectTalentInfo)
        {
            return;
        }

        selectTalentInfo = talentInfo;
        RefreshTalentTips();
    }

    private void RefreshTalentTips()
    {
        if (selectTalentInfo == null)
        {
            return;
        }

        // Item 17's icon supplies the point image here, as it does in RefreTalentPointTxt.
        LoadTex2d(UIAssetDefine.AtLoadSkill + selectTalentInfo.describe.icon, component.icon_Ima, null, false);
        LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(17).icon, component.tipsPointIma, null, false);
        component.nameTxt.text = AOT.Singleton<Lang>.Ins.DBGet(selectTalentInfo.describe.name);
        // The effect text fills the current level's underscore-separated describeParam values into
        // the talent's localized description.
        component.addTxt.text = TipsUtils.DescribeChange(selectTalentInfo.db.describeParam.ToStringList('_'), AOT.Singleton<Lang>.Ins.DBGet(selectTalentInfo.describe.describe), selectTalentInfo.describe.id);

        // Both optional sections are hidden first, so only the branch below that applies shows one
        // again.
        component.nextLevek.gameObject.SetActive(false);
        component.maxLevel.gameObject.SetActive(false);

        // Four layouts follow: learned with a next level, learned at max, unlearned but learnable,
        // and locked.
        if (selectTalentInfo.isActive)
        {
            component.level_Ima.gameObject.SetActive(true);
            component.lockTxt.gameObject.SetActive(false);
            component.lockIma.gameObject.SetActive(false);
            component.icon_Ima.Gray(false);
            // A null nextDb means max level. Otherwise the cost shown and checked is the next
            // level's cost.
            if (selectTalentInfo.nextDb != null)
            {
                component.lockTxt.gameObject.SetActive(false);
                component.skillUp_Txt.gameObject.SetActive(true);
                component.skillUp_Txt.text = AOT.Singleton<Lang>.Ins.Get("升级");
                component.nextLevek.gameObject.SetActive(true);
                component.nextLevelTxt.text = $"LV.{selectTalentInfo.level + 1}";
                component.nextAddTxt.text = TipsUtils.DescribeChange(selectTalentInfo.nextDb.describeParam.ToStringList('_'),
                    AOT.Singleton<Lang>.Ins.DBGet(selectTalentInfo.describe.describe),
                    selectTalentInfo.describe.id
                );
                component.level_Txt.text = $"{selectTalentInfo.level}/{selectTalentInfo.describe.bestLevel}";

                component.needPoint.gameObject.SetActive(true);
                component.talentUp_Btn.gameObject.SetActive(true);
                component.needPointTxt.text = $"{selectTalentInfo.nextDb.cost}";

                // With enough points for the next level, the button takes its default look.
                // Otherwise it is grayed but stays visible.
                if (ManagedSingleton<TalentData>.Ins.TalentPoint >= selectTalentInfo.nextDb.cost)
                {
                    component.talentUp_Btn.SetDefault();
                }
                else
                {
                    component.talentUp_Btn.SetGray(false);
                }
            }
            else
            {
                component.level_Txt.text = "MAX";
                component.talentUp_Btn.gameObject.SetActive(false);
                component.maxLevel.gameObject.SetActive(true);
                component.needPoint.gameObject.SetActive(false);
            }
        }
        else
        {
            component.icon_Ima.Gray(true);
            component.level_Ima.gameObject.SetActive(false);
            // An unlearned talent is priced at db.cost, the current row's cost, not at nextDb's
            // cost.
            if (selectTalentInfo.CanActive)
            {
                component.lockTxt.gameObject.SetActive(false);
                component.skillUp_Txt.gameObject.SetActive(true);
                component.skillUp_Txt.text = AOT.Singleton<Lang>.Ins.Get("学习");
                component.lockIma.gameObject.SetActive(false);
                component.needPoint.gameObject.SetActive(true);

                component.needPointTxt.text = $"{selectTalentInfo.db.cost}";

                component.talentUp_Btn.gameObject.SetActive(true);
                if (ManagedSingleton<TalentData>.Ins.TalentPoint < selectTalentInfo.db.cost)
                {
                    component.talentUp_Btn.SetGray(false);
                }
                else
                {
                    component.talentUp_Btn.SetDefault();
                }
            }
            else
            {
                // A locked talent still shows a grayed button. OnBtnTalentUp returns at once for
                // it because CanActive is false.
                component.lockTxt.gameObject.SetActive(true);
                component.skillUp_Txt.gameObject.SetActive(false);
                component.lockIma.gameObject.SetActive(true);
                component.needPoint.gameObject.SetActive(false);
                component.talentUp_Btn.gameObject.SetActive(true);
                component.talentUp_Btn.SetGray(false);
            }
        }
    }

    private void RefreTalentPointTxt()
    {
        // This runs on Talent_Point_Change as well as from RefreshTalent, so the panel's
        // affordability state is redrawn together with the count.
        component.num_Txt.text = ManagedSingleton<TalentData>.Ins.TalentPoint.ToString();

        LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(17).icon, component.point_Ima, null, false);
        RefreshTalentTips();
    }

    private void OnBtnResetTalent()
    {
        AOT.Singleton<WindowManager>.Ins.Open<SkillResetPopWindow>(UIRootType.PopUI,
            new SkillResetPopWindow.Data()
            {
                type = SkillResetPopWindow.WindowType.Talent
            }, null, null);
    }

    private void OnBtnTalentUp()
    {
        if (selectTalentInfo == null)
        {
            return;
        }

        // Checks run before any request is sent, and only the last step sends one. The result
        // comes back through the Talent_Level_Upgrade event handled by OnUpgradeOk.
        if (!selectTalentInfo.CanActive)
        {
            return;
        }

        // In this and the next failure case, ForcePressUp ends the current press on the button
        // before the tip opens.
        if (selectTalentInfo.nextDb == null)
        {
            (component.talentUp_Btn as S3PressButton).ForcePressUp();
            TipsUtils.OpenTips(AOT.Singleton<Lang>.Ins.Get("当前已满级，无法继续升级"));
            return;
        }

        if (ManagedSingleton<TalentData>.Ins.TalentPoint < selectTalentInfo.nextDb.cost)
        {
            (component.talentUp_Btn as S3PressButton).ForcePressUp();
            TipsUtils.OpenCommonItemLackTips(17, "");
            return;
        }

        // The request is keyed by the talent's type field.
        BaseRequester<TalentRequester>.Ins.Upgrade(selectTalentInfo.type);
    }

    private void OnUpgradeOk()
    {
        // Reaching best level moves the selection to the next candidate through PriorSelectItem.
        // Otherwise only the panel is redrawn for the new level.
        if (selectTalentInfo.level >= selectTalentInfo.describe.bestLevel)
        {
            PriorSelectItem();
        }
        else
        {
            RefreshTalentTips();
        }
    }

    private void OnResetOk()
    {
        // A reset re-runs the priority search to pick a new selection.
        PriorSelectItem();
    }

    private void OpenItemPop()
    {
        TipsUtils.OpenCommonItemPop(17, null);
    }

    private void OnOpenAttributeOverview()
    {
        // Opens the overview pop window with the attribute totals from TalentData.
        TipsUtils.OpenCommonAttributeOverviewPopWindow("天赋", ManagedSingleton<TalentData>.Ins.GetAttribute());
    }
}
