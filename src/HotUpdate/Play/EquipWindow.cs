/*
 * Drives a full-screen equipment screen that lists equipment by slot tab, shows the selected
 * piece's stats and costs, and sends put-on, upgrade, compose and strengthen requests. Choosing a
 * tab runs OnSubSwitch into SetCurEquipType, which fills either the two-race split list (tabs 0 to
 * 2) or the single-column mid list (other tabs), picks an equipment id to preselect, and
 * recomputes the tab's summed owned-effect text. Selected equipment reaches the window through
 * OnEquipItemChange, which fills curEquipInfo and redraws the detail panel. Success events from
 * the server re-read the equipment, and the attribute rows and totals are adjusted by the
 * before/after difference held in curAttrDic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using LitJson;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class EquipWindow : DoWindow
    {
        /// <summary>
        /// Tab container's toggle group; fetched in OnInited from the same object as containerRect.
        /// </summary>
        public ToggleGroupEX toggleGroup;
        EquipComponent       component;

        /// <summary>
        /// Race passed in through SwitchView to steer the first selection; 0 means no race was
        /// requested, and SetCurEquipType clears it after one use.
        /// </summary>
        private int                     curRace;
        /// <summary>
        /// Equipment id to select after the next list rebuild; 0 means let the window choose. It is
        /// set by SwitchView, OnBtnSort and the put-on/race search helpers, and reset to 0 at the
        /// end of SetCurEquipType.
        /// </summary>
        private int                     sortedEquipId;
        private LoopScrollCellList      splitPack;
        private LoopScrollCellList      midPack;
        private RectTransform           containerRect;
        private ProcessBar              ProcessBar;
        /// <summary>
        /// Index of the active tab, -1 while hidden. It indexes attrTotalDesc, picks the list style
        /// (below 3 is split), and yields race ids curCell * 2 + 1 and curCell * 2 + 2.
        /// </summary>
        private int                     curCell   = -1;
        /// <summary>
        /// Tab last handled by OnSubSwitch; comparing against it stops a repeated report for the
        /// same tab from rebuilding the lists.
        /// </summary>
        private int                     subType   = -1;
        /// <summary>
        /// 0 lists equipment by ascending db id, 1 by descending; OnBtnSort flips it with 1 -
        /// sortType.
        /// </summary>
        private int                     sortType;
        private EquipInfo               curEquipInfo;
        /// <summary>
        /// Items for the mid list, filled by SetMidListData.
        /// </summary>
        private List<EquipInfo>         curDatas  = new List<EquipInfo>();
        /// <summary>
        /// Rows for the split list: each inner list has six slots, three for the odd race then
        /// three for the even race, padded with null.
        /// </summary>
        private List<List<EquipInfo>>   curDatas2 = new List<List<EquipInfo>>();
        /// <summary>
        /// Pooled attribute rows; fight attributes take the first slots and growth attributes
        /// follow, and the pool only grows.
        /// </summary>
        private List<AttrInfoItem>      attrItems = new List<AttrInfoItem>();
        /// <summary>
        /// Layout last applied by RefreshLayout; starting true means a first request for the
        /// multi-attribute layout changes nothing.
        /// </summary>
        private bool                    showAttr  = true;
        /// <summary>
        /// Number of strengthen calls since the strengthen button was pressed; it sets the
        /// auto-repeat interval.
        /// </summary>
        private int                     starUpCount;
        /// <summary>
        /// Per-tab caption for the owned-effect total, built in OnFixedLanguage so its index
        /// matches attrKey and curCell.
        /// </summary>
        private string[]                attrTotalDesc;
        private string[]                attrKey = new[] { "近距离武器", "中距离武器", "远距离武器", "头盔", "防具", "项链", "戒指" };
        /// <summary>
        /// Growth attribute values of the shown equipment. The success handlers briefly overwrite
        /// it with new-minus-old differences before RefreshAttrTotal(false) consumes them, then
        /// reload the current values.
        /// </summary>
        private Dictionary<int, BigInt> curAttrDic;

        /// <summary>
        /// Sum of growth attributes over every unlocked equipment in the current tab's list, keyed
        /// by attribute id.
        /// </summary>
        private Dictionary<int, BigInt> attrTotalDic;

        public EquipWindow()
        {
            LoadViewPrefab("Equip/Equip.prefab");
        }

        /// <summary>
        /// Builds the component wrapper and caches parts reused on every refresh. The prefab's own
        /// attribute row is added first so the pool always has at least one entry. Each scroll list
        /// gets a factory for its row logic: single items for the mid list and six-slot group rows
        /// for the split list.
        /// </summary>
        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen  = true;
            attrTotalDic  = new Dictionary<int, BigInt>();
            // Sized to attrKey so OnFixedLanguage can fill one caption per tab.
            attrTotalDesc = new string[attrKey.Length];
            component     = new EquipComponent(Transform);
            toggleGroup   = component.container.GetComponent<ToggleGroupEX>();
            ProcessBar    = component.matPro_Grp.GetComponent<ProcessBar>();
            attrItems.Add(new AttrInfoItem(component.attrItem.transform));

            midPack = component.midBagPack.GetComponent<LoopScrollCellList>();
            midPack.SetItemLogicDelegate(() => { return new EquipItem(); });
            splitPack = component.splitBagPack.GetComponent<LoopScrollCellList>();
            splitPack.SetItemLogicDelegate(() => { return new EquipGroupItem(); });
            containerRect = component.container.GetComponent<RectTransform>();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.fightTxt.text   = Lang.Ins.Get("穿戴效果");
            component.growthTxt.text  = Lang.Ins.Get("拥有效果");
            component.notgetTxt.text  = Lang.Ins.Get("未获得");
            component.wearBtnTxt.text = Lang.Ins.Get("穿戴");
            component.wearTxt.text    = Lang.Ins.Get("穿戴中");

            component.starUpMaxTxt.text = Lang.Ins.Get("已满级");
            component.starUpBtnTxt.text = Lang.Ins.Get("强化");
            component.lvUpBtnTxt.text   = Lang.Ins.Get("升级");
            component.mergeBtnTxt.text  = Lang.Ins.Get("合成");

            // Each caption joins the tab's localized slot name with the localized owned-effect
            // text, in the same order as the tabs.
            for (int i = 0; i < attrKey.Length; i++)
            {
                attrTotalDesc[i] = Lang.Ins.Get(attrKey[i]) + Lang.Ins.Get("拥有效果");
            }
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();

            // Registers the child named HD under each type tab with an id built from 30 and the
            // tab index. OnUnRegisterHD releases the same ids, so both loops must cover the same
            // tabs.
            for (int i = 0; i < component.typeGroup.childs.Count; i++)
            {
                HDManager.Ins.RegisterHD(HDManager.GetHDID(30, i), component.typeGroup.childs[i].transform.Find("HD").gameObject);
            }
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();

            for (int i = 0; i < component.typeGroup.childs.Count; i++)
            {
                HDManager.Ins.ReleaseHD(HDManager.GetHDID(30, i));
            }
        }

        public GameObject GetEquipItem()
        {
            return component.container.transform.Find("EquipItem").gameObject;
        }

        /// <summary>
        /// Entry point for a selection made in either list. It skips the redraw when the same
        /// equipment is already shown, so it only redraws on an actual change of id. A change
        /// triggers a full redraw of details, attribute rows and totals.
        /// </summary>
        public void OnEquipItemChange(int id)
        {
            if (curEquipInfo == null || curEquipInfo.db.id != id)
            {
                curEquipInfo = ManagedSingleton<EquipData>.Ins.GetEquipById(id);
                RefreshShowEquip();
            }
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            InitBtnEvents();
            // Turns every tab off so the next tab turned on is reported as a real switch.
            component.typeGroup.SetAllTogglesOff();
            EventModule.Ins.WatchEvent(EventId.View_CurrencyChange, ReFreshCurrencyText);
            EventModule.Ins.WatchEvent(EventId.Equip_LvUp_OK, OnEquipLvUpOk);
            EventModule.Ins.WatchEvent(EventId.Equip_Strength_OK, OnEquipStrengthOk);
            EventModule.Ins.WatchEvent(EventId.Equip_Compose_OK, OnEquipComposeOk);
            // Put-on, take-off and activation only change which buttons and states are shown, so
            // they redraw the detail panel without touching attribute totals.
            EventModule.Ins.WatchEvent(EventId.Equip_PutOn_OK, RefreshEquipInfo);
            EventModule.Ins.WatchEvent(EventId.Equip_TakeOff_OK, RefreshEquipInfo);
            EventModule.Ins.WatchEvent(EventId.Equip_Active, RefreshEquipInfo);
        }

        protected override void OnUnRegister()
        {
            // Removes exactly the handlers added in OnRegister before the base teardown, so a
            // reopened window does not get duplicate callbacks.
            EventModule.Ins.RemoveEvent(EventId.View_CurrencyChange, ReFreshCurrencyText);
            EventModule.Ins.RemoveEvent(EventId.Equip_LvUp_OK, OnEquipLvUpOk);
            EventModule.Ins.RemoveEvent(EventId.Equip_Strength_OK, OnEquipStrengthOk);
            EventModule.Ins.RemoveEvent(EventId.Equip_Compose_OK, OnEquipComposeOk);
            EventModule.Ins.RemoveEvent(EventId.Equip_PutOn_OK, RefreshEquipInfo);
            EventModule.Ins.RemoveEvent(EventId.Equip_TakeOff_OK, RefreshEquipInfo);
            EventModule.Ins.RemoveEvent(EventId.Equip_Active, RefreshEquipInfo);
            base.OnUnRegister();
        }

        /// <summary>
        /// Clears lists and selection state so the next show starts with no tab and no
        /// preselection. subType = -1 makes the next tab report rebuild even if it is the same tab.
        /// Clearing the strengthen timer stops a held-button repeat from firing while hidden.
        /// </summary>
        protected override void OnHide()
        {
            base.OnHide();
            splitPack.Clear();
            midPack.Clear();
            curCell       = -1;
            curRace       = 0;
            subType       = -1;
            sortedEquipId = 0;
            Timer.Clear(OnBtnStarUp);
        }

        protected override void OnShow()
        {
            base.OnShow();
            InitView();
        }

        /// <summary>
        /// Hides the detail widgets that need a selected equipment, and resets sorting to ascending
        /// each time the window is shown.
        /// </summary>
        private void InitView()
        {
            GameObjectUtil.SetActive(component.lackGrp.gameObject, false);
            GameObjectUtil.SetActive(component.notgetTxt.gameObject, false);
            GameObjectUtil.SetActive(component.btnGrp.gameObject, false);
            GameObjectUtil.SetActive(component.gold, false);
            GameObjectUtil.SetActive(component.gold_Img, false);
            GameObjectUtil.SetActive(component.gold_Txt, false);
            GameObjectUtil.SetActive(component.equipStar_Grp, false);
            GameObjectUtil.SetActive(component.starUp_Grp, false);
            sortType = 0;
            RefreshSortView();
        }

        /// <summary>
        /// data, when present, must be a Data; a different type makes the as-cast null and
        /// Refresh's field access throws.
        /// </summary>
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (data != null)
            {
                Data temp = data as Data;
                Refresh(temp.cell, temp.equipId, temp.race);
            }
        }

        /// <summary>
        /// Only stores the request and turns the tab on. The lists are rebuilt by OnSubSwitch,
        /// which InitBtnEvents wires to the tab group's switch callback; that rebuild reads
        /// sortedEquipId and curRace set here. curCell must be a valid tab index for the childs
        /// lookup.
        /// </summary>
        private void Refresh(int cell, int equipId, int race)
        {
            curCell = cell;

            sortedEquipId = equipId;
            curRace       = race;
            component.typeGroup.childs[curCell].isOn = true;
        }

        /// <summary>
        /// data is the boxed id of the currency that changed; only the strengthen currency of the
        /// shown equipment updates its text.
        /// </summary>
        private void ReFreshCurrencyText(object data)
        {
            int id = (int)data;
            if (curEquipInfo == null) return;
            if (id == curEquipInfo.strengthCostId)
            {
                component.gold_Txt.text = ManagedSingleton<BagData>.Ins.GetValuesStr(curEquipInfo.strengthCostId);
            }
        }

        /// <summary>
        /// Runs after the server confirms a level-up. RefreshEquipInfo re-reads the equipment, so
        /// both dictionaries here already hold the new values even though their names say old. The
        /// attribute rows then show the new values in RefreshAttrGroup's order: fight first, growth
        /// after. curAttrDic still holds the growth values from before the change, so each entry
        /// becomes new minus old. Example: 120 before and 150 after gives 30, which
        /// RefreshAttrTotal(false) adds to the tab total. Finally curAttrDic is reloaded for the
        /// next change.
        /// </summary>
        private void OnEquipLvUpOk(object data)
        {
            RefreshEquipInfo();
            PlayEquipEffect();
            Dictionary<int, BigInt> oldFightData  = ManagedSingleton<EquipData>.Ins.GetFightAttrValue(curEquipInfo);
            Dictionary<int, BigInt> oldGrowthData = ManagedSingleton<EquipData>.Ins.GetGrowthAttrValue(curEquipInfo);
            // Depends on attrItems already holding at least fight + growth rows from the last
            // RefreshAttrGroup for this equipment.
            for (int i = 0; i < oldFightData.Count; i++)
            {
                attrItems[i].SetAttrUp(oldFightData.ElementAt(i).Value);
            }

            for (int i = 0; i < oldGrowthData.Count; i++)
            {
                attrItems[oldFightData.Count + i].SetAttrUp(oldGrowthData.ElementAt(i).Value);
            }

            foreach (var k in oldGrowthData)
            {
                // Every growth key must already be in curAttrDic, or the indexer throws.
                curAttrDic[k.Key] = k.Value.Subtract(curAttrDic[k.Key]);
            }

            RefreshAttrTotal(false);
            curAttrDic = ManagedSingleton<EquipData>.Ins.GetGrowthAttrValue(curEquipInfo);
        }

        /// <summary>
        /// Same flow as OnEquipLvUpOk for a strengthen result. It also recomputes the layout from
        /// the new fight count and the pre-change growth count before updating the rows in place.
        /// </summary>
        private void OnEquipStrengthOk(object data)
        {
            RefreshEquipInfo();
            PlayEquipEffect();
            Dictionary<int, BigInt> oldFightData  = ManagedSingleton<EquipData>.Ins.GetFightAttrValue(curEquipInfo);
            Dictionary<int, BigInt> oldGrowthData = ManagedSingleton<EquipData>.Ins.GetGrowthAttrValue(curEquipInfo);
            RefreshLayout(oldFightData.Count() > 1 || curAttrDic.Count() > 1);
            for (int i = 0; i < oldFightData.Count; i++)
            {
                attrItems[i].SetAttrUp(oldFightData.ElementAt(i).Value);
            }

            for (int i = 0; i < oldGrowthData.Count; i++)
            {
                attrItems[oldFightData.Count + i].SetAttrUp(oldGrowthData.ElementAt(i).Value);
            }

            foreach (var k in oldGrowthData)
            {
                curAttrDic[k.Key] = k.Value.Subtract(curAttrDic[k.Key]);
            }

            RefreshAttrTotal(false);
            curAttrDic = ManagedSingleton<EquipData>.Ins.GetGrowthAttrValue(curEquipInfo);
        }

        private void OnEquipComposeOk()
        {
            RefreshEquipInfo();
        }

        /// <summary>
        /// Assigns rather than adds handlers, so calling this on every OnRegister does not stack
        /// duplicates. Holding the strengthen button starts the repeat chain in OnPointerDown, and
        /// releasing it cancels the timer.
        /// </summary>
        public void InitBtnEvents()
        {
            component.close_Btn.OnClickEvent     = Close;
            component.info_Btn.OnClickEvent      = OnBtnInfo;
            component.wear_Btn.OnClickEvent      = OnBtnWear;
            component.merge_Btn.OnClickEvent     = OnBtnMerge;
            component.lvUp_Btn.OnClickEvent      = OnBtnLvUp;
            component.sortBtn.OnClickEvent       = OnBtnSort;
            component.typeGroup.onChildSwitch    = OnSubSwitch;
            component.starUp_Btn.OnClickDownEvent = OnPointerDown;
            component.starUp_Btn.OnClickUpEvent   = () => { Timer.Clear(OnBtnStarUp); };
        }

        /// <summary>
        /// Handles only a tab turning on that differs from the last handled one. The active tab
        /// index is also copied into curCell before the lists are rebuilt.
        /// </summary>
        private void OnSubSwitch(int index, bool isOn, object d)
        {
            if (subType == index) return;
            if (isOn)
            {
                subType = index;
                curCell = subType;
                OnChooseEquipType();
            }
        }

        /// <summary>
        /// Requires a selected equipment. equipType 0 is treated as bound to a race, and the player
        /// must own an actor of that race. If the main team's cell for that race holds no actor of
        /// the race, the strongest actor of the race (per GetMaxAttrActorByRace) is added to that
        /// cell before the put-on request is sent. If the cell is not open, the method returns
        /// without a message. Other types go straight to EquipPutOn.
        /// </summary>
        private void OnBtnWear()
        {
            if (curEquipInfo.db.equipType == 0)
            {
                if (!ManagedSingleton<ActorData>.Ins.CheckHaveActorByRace(curEquipInfo.db.race))
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("您未拥有对应职业的古神，无法穿戴"));
                    return;
                }

                int cell = ManagedSingleton<ActorData>.Ins.GetCellIdByRace(curEquipInfo.db.race);
                var localActor = ManagedSingleton<ActorData>.Ins.GetActorByTeamCell(ManagedSingleton<ActorData>.Ins.MainTeamId, cell);
                if (localActor == null || localActor.db.race != curEquipInfo.db.race)
                {
                    var actorInfo = ManagedSingleton<ActorData>.Ins.GetMaxAttrActorByRace(curEquipInfo.db.race, out _);
                    if (actorInfo == null)
                    {
                        TipsUtils.OpenTips(Lang.Ins.Get("没有上阵对应职业的古神"));
                        return;
                    }
                    if (!ManagedSingleton<ActorData>.Ins.CellIsOpen(cell))
                    {
                        return;
                    }
                    
                    BaseRequester<ActorRequester>.Ins.OnTeamAddMember(ManagedSingleton<ActorData>.Ins.MainTeamId, cell, actorInfo.proto.Id, false);
                }
            }

            BaseRequester<EquipRequester>.Ins.EquipPutOn(curEquipInfo, ManagedSingleton<ActorData>.Ins.MainTeamId);
        }

        /// <summary>
        /// Flips the order and rebuilds the current tab. It records the shown equipment's id first
        /// so the same piece stays selected after the reorder; curEquipInfo must not be null here.
        /// </summary>
        private void OnBtnSort()
        {
            sortType = 1 - sortType;
            RefreshSortView();
            sortedEquipId = curEquipInfo.db.id;
            SetCurEquipType();
        }

        /// <summary>
        /// Order 0 is labelled ascending and flips the arrow by scaling y to -1; order 1 restores
        /// the normal scale.
        /// </summary>
        private void RefreshSortView()
        {
            if (sortType == 0)
            {
                component.sortTxt.text                  = Lang.Ins.Get("阶数升序");
                component.sortImg.transform.localScale = new Vector3(1, -1, 1);
            }
            else
            {
                component.sortTxt.text = Lang.Ins.Get("阶数降序");
                component.sortImg.transform.localScale = new Vector3(1, 1, 1);
            }
        }

        /// <summary>
        /// Sends the upgrade only when the bag holds enough of the upgrade material.
        /// CheckItemEnough is passed true and a formatted message, which it uses when the material
        /// falls short.
        /// </summary>
        private void OnBtnLvUp()
        {
            int needMatNum = ManagedSingleton<EquipData>.Ins.GetNeedMatNum(curEquipInfo);

            if (TipsUtils.CheckItemEnough(curEquipInfo.upgradeCostId, needMatNum, true, Lang.Ins.Get("{0}不足，无法升级")))
            {
                BaseRequester<EquipRequester>.Ins.EquipUpgrade(curEquipInfo.db.id);
            }
        }

        /// <summary>
        /// Each press or timer tick tries one strengthen, first checking the max level and then the
        /// currency. starUpCount is raised before rescheduling, so the interval shrinks as 0.5 /
        /// count: 0.5s, 0.25s, about 0.167s, 0.125s, then 0.1s. Timer.Loop is only called for
        /// counts 1 to 5. An early return skips both the request and the rescheduling.
        /// </summary>
        private void OnBtnStarUp()
        {
            if (curEquipInfo.strength >= curEquipInfo.db.maxStrengthen)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("该装备强化等级已满，无法继续强化"));
                return;
            }

            long needGold = ManagedSingleton<EquipData>.Ins.GetNeedGold(curEquipInfo);
            if (!TipsUtils.CheckItemEnough(curEquipInfo.strengthCostId, needGold, true, Lang.Ins.Get("{0}不足，无法强化"))) return;
            starUpCount++;
            if (starUpCount < 6)
            {
                Timer.Loop(0.5f / starUpCount, OnBtnStarUp);
            }

            BaseRequester<EquipRequester>.Ins.EquipStrength(curEquipInfo.db.id);
        }

        /// <summary>
        /// Compose reuses the upgrade material and amount from GetNeedMatNum. It is offered instead
        /// of level-up once the equipment is at max level and has a targetId.
        /// </summary>
        private void OnBtnMerge()
        {
            int needMatNum = ManagedSingleton<EquipData>.Ins.GetNeedMatNum(curEquipInfo);
            if (TipsUtils.CheckItemEnough(curEquipInfo.upgradeCostId, needMatNum, true, Lang.Ins.Get("{0}不足，无法合成")))
            {
                BaseRequester<EquipRequester>.Ins.EquipCompose(curEquipInfo.db.id);
            }
        }

        private void OnBtnInfo()
        {
            TipsUtils.OpenCommonRulePop(6);
        }

        /// <summary>
        /// Full redraw for a newly selected equipment: details, then attribute rows (which also
        /// reload curAttrDic), then the tab total.
        /// </summary>
        private void RefreshShowEquip()
        {
            RefreshEquipInfo();
            RefreshAttrGroup();
            RefreshAttrTotal();
        }

        /// <summary>
        /// Redraws the detail panel from curEquipInfo, which must be set. Level 0 counts as not
        /// obtained: the action buttons and progress are hidden and the lock and missing-item hints
        /// are shown. Otherwise the method decides which buttons to show and whether to gray them
        /// or show their HD markers. Strengthen follows currency against GetNeedGold, level-up and
        /// compose follow upgrade material against GetNeedMatNum, and wear follows put-on state and
        /// race ownership.
        /// </summary>
        private void RefreshEquipInfo()
        {
            component.gold_Txt.text = ManagedSingleton<BagData>.Ins.GetValuesStr(curEquipInfo.strengthCostId);
            component.gold.OnClickEvent = () => { TipsUtils.OpenCommonItemPop(curEquipInfo.strengthCostId); };
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(curEquipInfo.strengthCostId).icon, component.gold_Img);
            LoadTex2d(UIAssetDefine.AtLoadItem + curEquipInfo.db.BigIcon, component.equipIcon_ima);
            component.equipName_tm.text = Lang.Ins.DBGet(curEquipInfo.db.name);
            component.equipQua_tm.text  = UIConfigure.NumToSprite(curEquipInfo.db.jieLevel, curEquipInfo.db.quality);
            // Starts from the not-maxed strengthen state; the max branch below flips it.
            GameObjectUtil.SetActive(component.starUpMax.gameObject, false);
            GameObjectUtil.SetActive(component.starUpGold.gameObject, true);

            bool isLock = curEquipInfo.lv == 0;
            GameObjectUtil.SetActive(component.btnGrp, isLock == false);
            GameObjectUtil.SetActive(component.lackGrp.gameObject, isLock);
            GameObjectUtil.SetActive(component.notgetTxt.gameObject, isLock);
            GameObjectUtil.SetActive(component.matPro_Grp.gameObject, !isLock);
            GameObjectUtil.SetActive(component.equipLock_ima.gameObject, isLock);
            GameObjectUtil.SetActive(component.pro_Txt.gameObject, !isLock);
            GameObjectUtil.SetActive(component.lv_Txt.gameObject, !isLock);

            bool equip = curEquipInfo.IsPutOn(ManagedSingleton<ActorData>.Ins.MainTeamId);
            GameObjectUtil.SetActive(component.wearTxt.gameObject, equip);
            GameObjectUtil.SetActive(component.state_Grp.gameObject, equip);

            // Uses the configured attribute structures rather than computed values to choose
            // between the tall and the short attribute layout.
            RefreshLayout(curEquipInfo.db.GROWTH_INIT_AttributeStruct.Count() > 1 || curEquipInfo.db.FIGHT_INIT_AttributeStruct.Count() > 1);
            if (curEquipInfo.lv == 0)
            {
                component.star_Txt.text = "+0";
            }
            else
            {
                // When worn, the wear button is hidden and the worn state shown. Otherwise
                // race-bound gear (equipType 0) is grayed when no actor of its race is owned.
                if (curEquipInfo.IsPutOn(ManagedSingleton<ActorData>.Ins.MainTeamId))
                {
                    GameObjectUtil.SetActive(component.wear_Btn.gameObject, false);
                    GameObjectUtil.SetActive(component.state_Grp.gameObject, true);
                }
                else
                {
                    GameObjectUtil.SetActive(component.wear_Btn.gameObject, true);
                    if (curEquipInfo.db.equipType == 0)
                    {
                        if (ManagedSingleton<ActorData>.Ins.CheckHaveActorByRace(curEquipInfo.db.race))
                        {
                            component.wear_Btn.GetComponent<Image>().Gray(false);
                        }
                        else
                        {
                            component.wear_Btn.GetComponent<Image>().Gray();
                        }
                    }
                    else
                    {
                        component.wear_Btn.GetComponent<Image>().Gray(false);
                    }
                }


                // At max strengthen, the cost display and its HD marker give way to the max-level
                // label.
                if (curEquipInfo.strength >= curEquipInfo.db.maxStrengthen)
                {
                    GameObjectUtil.SetActive(component.starUpMax.gameObject, true);
                    GameObjectUtil.SetActive(component.starUpGold.gameObject, false);
                    GameObjectUtil.SetActive(component.strengHD.gameObject, false);
                }
                else
                {
                    long money = ManagedSingleton<EquipData>.Ins.GetNeedGold(curEquipInfo);
                    component.matNeed_Txt.text        = BigInt.ToString(money);
                    LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(curEquipInfo.strengthCostId).icon, component.mat_img);
                    component.starUpGold.OnClickEvent = () => { TipsUtils.OpenCommonItemPop(curEquipInfo.strengthCostId); };

                    if (ManagedSingleton<BagData>.Ins.GetValues(curEquipInfo.strengthCostId) < money)
                    {
                        component.starUp_Btn.SetGray();
                        GameObjectUtil.SetActive(component.strengHD.gameObject, false);
                    }
                    else
                    {
                        component.starUp_Btn.SetDefault();
                        GameObjectUtil.SetActive(component.strengHD.gameObject, true);
                    }
                }

                //升级
                int needHaveNum = ManagedSingleton<EquipData>.Ins.GetNeedMatNum(curEquipInfo);
                component.lv_Txt.text = curEquipInfo.lv.ToString();

                component.star_Txt.text = $"+{curEquipInfo.strength}";

                // Progress is owned material over required. Example: 3 owned of 5 needed gives 0.6
                // and the text "3/5"; holding more than needed gives a fraction above 1.
                float process = (float)ManagedSingleton<BagData>.Ins.GetBagItemCount(curEquipInfo.upgradeCostId) / needHaveNum;
                ProcessBar.SetProcess(process);
                component.pro_Txt.text = ManagedSingleton<BagData>.Ins.GetBagItemCount(curEquipInfo.upgradeCostId) + "/" + needHaveNum;

                // The strengthen group sits at x 38 beside the level-up or compose button. It only
                // moves to x 228 when neither button is shown.
                component.starUp_Grp.GetComponent<RectTransform>().anchoredPosition = new Vector2(38, 15);
                int maxLv = curEquipInfo.db.maxLevel;
                // Below max level, level-up is offered. At max level, compose is offered if the
                // equipment has a nonzero targetId, and otherwise neither is.
                if (curEquipInfo.lv < maxLv)
                {
                    GameObjectUtil.SetActive(component.merge_Btn.gameObject, false);
                    GameObjectUtil.SetActive(component.lvUp_Btn.gameObject, true);
                    if (ManagedSingleton<BagData>.Ins.GetBagItemCount(curEquipInfo.upgradeCostId) >= needHaveNum)
                    {
                        component.lvUp_Btn.SetDefault();
                        GameObjectUtil.SetActive(component.upgradeHD.gameObject, true);
                    }
                    else
                    {
                        component.lvUp_Btn.SetGray();
                        GameObjectUtil.SetActive(component.upgradeHD.gameObject, false);
                    }
                }
                else
                {
                    //满级
                    if (curEquipInfo.db.targetId == 0)
                    {
                        GameObjectUtil.SetActive(component.merge_Btn.gameObject, false);
                        GameObjectUtil.SetActive(component.lvUp_Btn.gameObject, false);
                        component.starUp_Grp.GetComponent<RectTransform>().anchoredPosition = new Vector2(228, 15);
                    }
                    else
                    {
                        component.starUp_Grp.GetComponent<RectTransform>().anchoredPosition = new Vector2(38, 15);
                        GameObjectUtil.SetActive(component.lvUp_Btn.gameObject, false);
                        GameObjectUtil.SetActive(component.merge_Btn.gameObject, true);
                        if (ManagedSingleton<BagData>.Ins.GetBagItemCount(curEquipInfo.upgradeCostId) >= needHaveNum)
                        {
                            component.merge_Btn.SetDefault();
                            GameObjectUtil.SetActive(component.mergeHD.gameObject, true);
                        }
                        else
                        {
                            component.merge_Btn.SetGray();
                            GameObjectUtil.SetActive(component.mergeHD.gameObject, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the attribute rows from the shown equipment: all pooled rows are hidden and
        /// reset, fight attributes fill the first rows under fightAttr, and growth attributes fill
        /// the next rows under growthAttr. The pool is extended by cloning the template when it
        /// runs short. Also reloads curAttrDic, which the success handlers later rely on.
        /// </summary>
        private void RefreshAttrGroup()
        {
            foreach (AttrInfoItem item in attrItems)
            {
                item.SetActive(false);
                item.ResetData();
            }

            Dictionary<int, BigInt> oldFightData = ManagedSingleton<EquipData>.Ins.GetFightAttrValue(curEquipInfo);
            curAttrDic = ManagedSingleton<EquipData>.Ins.GetGrowthAttrValue(curEquipInfo);

            RefreshLayout(oldFightData.Count() > 1 || curAttrDic.Count() > 1);

            int cell = 0;
            for (int i = 0; i < oldFightData.Count; i++)
            {
                if (attrItems.Count < cell + 1)
                {
                    // Clones start under fightAttr; SetParent below moves each one to its section.
                    GameObject clone = GameObject.Instantiate(component.attrItem, component.fightAttr.transform);
                    attrItems.Add(new AttrInfoItem(clone.transform));
                }

                attrItems[cell].SetParent(component.fightAttr.transform);
                attrItems[cell].SetActive(true);
                attrItems[cell].SetData(oldFightData.ElementAt(i).Key, oldFightData.ElementAt(i).Value);
                cell++;
            }

            for (int i = 0; i < curAttrDic.Count; i++)
            {
                if (attrItems.Count < cell + 1)
                {
                    GameObject clone = GameObject.Instantiate(component.attrItem, component.fightAttr.transform);
                    attrItems.Add(new AttrInfoItem(clone.transform));
                }

                attrItems[cell].SetParent(component.growthAttr.transform);
                attrItems[cell].SetActive(true);
                attrItems[cell].SetData(curAttrDic.ElementAt(i).Key, curAttrDic.ElementAt(i).Value);
                cell++;
            }
        }

        /// <summary>
        /// Resizes only when the requested layout differs from the cached one. The multi-attribute
        /// layout makes the attribute box 148 high and raises the container to y 15; the single
        /// layout uses 103 and y 62. The container height is then half the window height plus its
        /// y. Example: a window 1600 high gives 800 + 15 = 815, or 862 for the single layout.
        /// </summary>
        private void RefreshLayout(bool multiAttr)
        {
            if (multiAttr != showAttr)
            {
                showAttr = multiAttr;
                if (multiAttr)
                {
                    component.attrInfo.GetComponent<RectTransform>().sizeDelta = new Vector2(710, 148);
                    component.topBotGrp.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 25);
                    containerRect.anchoredPosition                             = new Vector2(0, 15);
                }
                else
                {
                    component.attrInfo.GetComponent<RectTransform>().sizeDelta = new Vector2(710, 103);
                    component.topBotGrp.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 72);
                    containerRect.anchoredPosition = new Vector2(0, 62);
                }

                float height = RectTransform.rect.height / 2;
                height += containerRect.anchoredPosition.y;
                containerRect.sizeDelta = new Vector2(containerRect.sizeDelta.x, height);
            }
        }

        private void PlayEquipEffect()
        {
            EffectUtils.PlayEffect(2100002, component.equipIcon_ima.transform, Vector3.zero);
        }

        private void OnChooseEquipType()
        {
            SetCurEquipType();
        }

        /// <summary>
        /// Rebuilds the active tab in a fixed order. Tabs below 3 cover two races (tab 1 covers
        /// races 3 and 4): fill curDatas2, choose sortedEquipId, then select that row. Other tabs
        /// do the same through the mid list. The selection step needs the data and the id from the
        /// first two steps, and the total is computed from the new list. sortedEquipId and curRace
        /// are then cleared so the next switch makes its own choice.
        /// </summary>
        private void SetCurEquipType()
        {
            bool isTwoRace = curCell < 3;
            GameObjectUtil.SetActive(component.midBag.gameObject, !isTwoRace);
            GameObjectUtil.SetActive(component.splitBag.gameObject, isTwoRace);
            GameObjectUtil.SetActive(component.leftTxt.gameObject, isTwoRace);
            GameObjectUtil.SetActive(component.rightTxt.gameObject, isTwoRace);
            if (curCell < 3)
            {
                RaceDB leftDB = DB.Get<RaceDB>(curCell * 2 + 1);
                component.leftTxt.text = Lang.Ins.DBGet(leftDB.name);
                LoadTex2d(UIAssetDefine.AtLoadCommon + leftDB.icon, component.leftIcon);
                LoadTex2d(UIAssetDefine.AtLoadActor + leftDB.iconFrame, component.leftTip);

                RaceDB rightDB = DB.Get<RaceDB>(curCell * 2 + 2);
                component.rightTxt.text = Lang.Ins.DBGet(rightDB.name);
                LoadTex2d(UIAssetDefine.AtLoadCommon + rightDB.icon, component.rightIcon);
                LoadTex2d(UIAssetDefine.AtLoadActor + rightDB.iconFrame, component.rightTip);

                SetSplitListData();
                SelectSplitEquipId();
                SetSplitPackSelectItem();
            }
            else
            {
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetTitleIcon(curCell), component.midIcon);
                SetMidListData();
                SelectMidEquipId();
                SetMidPackSelectItem();
            }

            RefreshAttrTotal();
            
            sortedEquipId = 0;
            curRace       = 0;
        }

        /// <summary>
        /// With no id requested, selects the first mid item. Otherwise it scrolls to the start of
        /// the row of six that holds the id, for example index 14 scrolls to 12, and selects that
        /// item.
        /// </summary>
        private void SetMidPackSelectItem()
        {
            if (sortedEquipId == 0 && curDatas.Count > 0)
            {
                (midPack.GetCellItemDelegate(0) as EquipItem).SetSelect();
                return;
            }

            ManagedSingleton<EquipData>.Ins.GetEquipById(sortedEquipId);

            int index = curDatas.FindIndex(x => { return x.db.id == sortedEquipId; });
            midPack.MoveToCell(index - index % 6, Alignment.Top);
            (midPack.GetCellItem(index).delegater as EquipItem).SetSelect();
        }

        /// <summary>
        /// With no id requested, selects the last slot whose race matches curRace, or else slot 0
        /// of the first row. Otherwise it finds the row and slot of sortedEquipId, scrolls that row
        /// to the top and selects the slot. Each search keeps the last match in row-major order,
        /// and the layout is resized from the matched equipment's configuration.
        /// </summary>
        private void SetSplitPackSelectItem()
        {
            int fristIndex  = 0;
            int secondIndex = 0;

            if (sortedEquipId == 0 && curDatas2.Count > 0)
            {
                if (curRace != 0)
                {
                    for (int i = 0; i < curDatas2.Count; i++)
                    {
                        for (int j = 0; j < curDatas2[i].Count; j++)
                        {
                            if (curDatas2[i][j] != null && curDatas2[i][j].db.race == curRace)
                            {
                                fristIndex  = i;
                                secondIndex = j;
                                RefreshLayout(curDatas2[i][j].db.GROWTH_INIT_AttributeStruct.Count() > 1 || curDatas2[i][j].db.FIGHT_INIT_AttributeStruct.Count() > 1);
                            }
                        }
                    }

                    (splitPack.GetCellItemDelegate(fristIndex) as EquipGroupItem)?.SetItemSelect(secondIndex);
                }
                else
                {
                    (splitPack.GetAllCellItemDelegate()[0] as EquipGroupItem)?.SetItemSelect(0);
                }


                return;
            }

            var equipInfo = ManagedSingleton<EquipData>.Ins.GetEquipById(sortedEquipId);

            RefreshLayout(equipInfo.db.GROWTH_INIT_AttributeStruct.Count() > 1 || equipInfo.db.FIGHT_INIT_AttributeStruct.Count() > 1);
            for (int i = 0; i < curDatas2.Count; i++)
            {
                for (int j = 0; j < curDatas2[i].Count; j++)
                {
                    if (curDatas2[i][j] != null && curDatas2[i][j].db.id == sortedEquipId)
                    {
                        fristIndex  = i;
                        secondIndex = j;
                    }
                }
            }

            splitPack.MoveToCell(fristIndex, Alignment.Top);
            (splitPack.GetCellItem(fristIndex).delegater as EquipGroupItem).SetItemSelect(secondIndex);
        }

        /// <summary>
        /// Keeps an id already requested. Otherwise it prefers equipment worn by the main team for
        /// the requested race or the tab's two races, and falls back to the best unlocked piece of
        /// one race.
        /// </summary>
        private void SelectSplitEquipId()
        {
            if (sortedEquipId != 0) return;

            if (!CheckHasEquipPutOn())
            {
                SetSplitPackEquipIdByRace();
            }
        }

        /// <summary>
        /// Checks curRace first, then the tab's odd race, then its even race. The first hit writes
        /// sortedEquipId as a side effect of CheckHasPutOnByRace.
        /// </summary>
        private bool CheckHasEquipPutOn()
        {
            if (curRace != 0)
            {
                if (CheckHasPutOnByRace(curRace))
                {
                    return true;
                }
            }

            if (CheckHasPutOnByRace(curCell * 2 + 1))
            {
                return true;
            }

            if (CheckHasPutOnByRace(curCell * 2 + 2))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Scans the main team's equipment slots, skipping empty ones, and stores the first
        /// matching race's equipment id in sortedEquipId before returning true.
        /// </summary>
        private bool CheckHasPutOnByRace(int race)
        {
            EquipInfo[] equipInfos = ManagedSingleton<EquipData>.Ins.GetEquipByTeamId(ManagedSingleton<ActorData>.Ins.MainTeamId);
            for (int i = 0; i < equipInfos.Length; i++)
            {
                if (equipInfos[i] != null && equipInfos[i].db.race == race)
                {
                    sortedEquipId = equipInfos[i].db.id;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same as CheckHasPutOnByRace but matches by equipType; it also writes sortedEquipId on a
        /// hit.
        /// </summary>
        private bool CheckHasPutOnByType(int type)
        {
            EquipInfo[] equipInfos = ManagedSingleton<EquipData>.Ins.GetEquipByTeamId(ManagedSingleton<ActorData>.Ins.MainTeamId);
            for (int i = 0; i < equipInfos.Length; i++)
            {
                if (equipInfos[i] != null && equipInfos[i].db.equipType == type)
                {
                    sortedEquipId = equipInfos[i].db.id;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Picks the highest-id unlocked (lv &gt; 0) equipment of curRace, or of the tab's odd race
        /// when no race was requested. In ascending order the last match is the highest id, so that
        /// loop keeps overwriting. In descending order the first match is the highest id, so that
        /// loop returns at once. With no unlocked match, sortedEquipId stays 0.
        /// </summary>
        private void SetSplitPackEquipIdByRace()
        {
            if (curDatas2 == null) return;
            int race = curRace == 0 ? curCell * 2 + 1 : curRace;
            if (sortType == 0)
            {
                for (int index = 0; index < curDatas2.Count; index++)
                {
                    for (int j = 0; j < curDatas2[index].Count; j++)
                    {
                        if (curDatas2[index][j] != null && curDatas2[index][j].db.race == race && curDatas2[index][j].lv > 0)
                        {
                            sortedEquipId = curDatas2[index][j].db.id;
                        }
                    }
                }
            }
            else
            {
                for (int index = 0; index < curDatas2.Count; index++)
                {
                    for (int j = 0; j < curDatas2[index].Count; j++)
                    {
                        if (curDatas2[index][j] != null && curDatas2[index][j].db.race == race && curDatas2[index][j].lv > 0)
                        {
                            sortedEquipId = curDatas2[index][j].db.id;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps a requested id; otherwise prefers the equipment the main team wears in this tab's
        /// type, and falls back to the highest-id unlocked piece of that type.
        /// </summary>
        private void SelectMidEquipId()
        {
            if (sortedEquipId != 0) return;
            if (!CheckHasPutOnByType(ManagedSingleton<EquipData>.Ins.CellToEquipType(curCell)))
            {
                SetMidPackEquipIdByType();
            }
        }

        /// <summary>
        /// Same highest-id rule as SetSplitPackEquipIdByRace, applied to curDatas filtered by the
        /// tab's equipment type.
        /// </summary>
        private void SetMidPackEquipIdByType()
        {
            if (curDatas == null) return;
            int type = ManagedSingleton<EquipData>.Ins.CellToEquipType(curCell);
            if (sortType == 0)
            {
                for (int i = 0; i < curDatas.Count; i++)
                {
                    if (curDatas[i].db.equipType == type && curDatas[i].lv > 0)
                    {
                        sortedEquipId = curDatas[i].db.id;
                    }
                }
            }
            else
            {
                for (int i = 0; i < curDatas.Count; i++)
                {
                    if (curDatas[i].db.equipType == type && curDatas[i].lv > 0)
                    {
                        sortedEquipId = curDatas[i].db.id;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Copies each race's equipment so sorting and draining do not change the lists
        /// GetEquipByRace returned. The (b, a) comparator swaps the arguments to give descending id
        /// order. Both queues are then drained into rows of three odd-race then three even-race
        /// slots, padded with null. Example: 5 and 2 items give row 0 = A0 A1 A2 B0 B1 null and row
        /// 1 = A3 A4 null null null null.
        /// </summary>
        private void SetSplitListData()
        {
            if (curCell >= 3) return;
            GameObjectUtil.SetActive(component.splitBag.gameObject, true);
            int race1 = curCell * 2 + 1;
            List<EquipInfo> datas1 = new List<EquipInfo>(ManagedSingleton<EquipData>.Ins.GetEquipByRace(race1));
            int race2 = curCell * 2 + 2;
            List<EquipInfo> datas2 = new List<EquipInfo>(ManagedSingleton<EquipData>.Ins.GetEquipByRace(race2));

            if (sortType == 1)
            {
                datas1.Sort((b, a) => { return a.db.id - b.db.id; });
                datas2.Sort((b, a) => { return a.db.id - b.db.id; });
            }
            else
            {
                datas1.Sort((a, b) => { return a.db.id - b.db.id; });
                datas2.Sort((a, b) => { return a.db.id - b.db.id; });
            }

            int count = datas1.Count / 3;

            curDatas2.Clear();

            while (datas1.Count != 0 || datas2.Count != 0)
            {
                List<EquipInfo> temp = new List<EquipInfo>();
                for (int i = 0; i < 3; i++)
                {
                    if (datas1.Count > 0)
                    {
                        temp.Add(datas1[0]);
                        datas1.RemoveAt(0);
                    }
                    else
                    {
                        temp.Add(null);
                    }
                }

                for (int i = 0; i < 3; i++)
                {
                    if (datas2.Count > 0)
                    {
                        temp.Add(datas2[0]);
                        datas2.RemoveAt(0);
                    }
                    else
                    {
                        temp.Add(null);
                    }
                }

                curDatas2.Add(temp);
            }

            splitPack.SetDataList(curDatas2);
        }

        private void SetMidListData()
        {
            if (curCell < 3) return;

            GameObjectUtil.SetActive(component.splitBag.gameObject, false);
            GameObjectUtil.SetActive(component.midBag.gameObject, true);
            // Sorts the list returned by GetEquipByCell directly, without copying it; the (b, a)
            // comparator gives descending id order.
            curDatas = ManagedSingleton<EquipData>.Ins.GetEquipByCell(curCell);

            if (sortType == 1)
            {
                curDatas.Sort((b, a) => { return a.db.id - b.db.id; });
            }
            else
            {
                curDatas.Sort((a, b) => { return a.db.id - b.db.id; });
            }

            midPack.SetDataList(curDatas);
        }
        
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        /// <summary>
        /// Starts a fresh hold: resetting the counter restarts the repeat interval at 0.5s before
        /// the first strengthen.
        /// </summary>
        private void OnPointerDown()
        {
            starUpCount = 0;
            OnBtnStarUp();
        }

        /// <summary>
        /// Full mode clears and re-sums growth attributes of every unlocked equipment in the tab's
        /// list. Incremental mode adds curAttrDic, which callers set to differences, onto the
        /// totals. Keys not already in attrTotalDic are not added in incremental mode. Either way
        /// the caption text is rebuilt.
        /// </summary>
        private void RefreshAttrTotal(bool isFull = true)
        {
            if (isFull)
            {
                attrTotalDic.Clear();
                if (curCell < 3)
                {
                    foreach (List<EquipInfo> item1 in curDatas2)
                    {
                        foreach (EquipInfo item2 in item1)
                        {
                            // Padding entries are null and are skipped, since AddTotalAttr reads
                            // equipInfo.lv.
                            if (item2 != null) AddTotalAttr(item2);
                        }
                    }
                }
                else
                {
                    foreach (EquipInfo item1 in curDatas)
                    {
                        AddTotalAttr(item1);
                    }
                }
            }
            else
            {
                foreach (var item in attrTotalDic)
                {
                    if (curAttrDic.ContainsKey(item.Key))
                    {
                        item.Value.Add(curAttrDic[item.Key]);
                    }
                }
            }

            SetAttrTxt();
        }

        /// <summary>
        /// Needs curCell in 0..6 to index attrTotalDesc. Entries are separated by six spaces with
        /// none after the last; for example, two attributes read "caption：NameA+x      NameB+y". An
        /// empty total shows the no-effect text instead.
        /// </summary>
        private void SetAttrTxt()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(ColorUtil.GetColorStr(attrTotalDesc[curCell] + "：", "823939"));
            if (attrTotalDic.Count > 0)
            {
                var index = 0;
                foreach (var item in attrTotalDic)
                {
                    stringBuilder.Append(AttrUtils.GetAttrName(item.Key));
                    stringBuilder.Append("+");
                    stringBuilder.Append(AttrUtils.GetAttrValueStr(item.Key, item.Value));
                    index++;
                    if (attrTotalDic.Count > 1 && index != attrTotalDic.Count)
                    {
                        stringBuilder.Append("      ");
                    }
                }
            }
            else
            {
                stringBuilder.Append(ColorUtil.GetColorStr(Lang.Ins.Get("暂无效果"), "823939"));
            }

            component.attrTotalTxt.text = stringBuilder.ToString();
        }

        /// <summary>
        /// Only unlocked equipment (lv &gt; 0) counts. The first time a key is met, the equipment's
        /// value object itself is stored; later values for that key are added onto it with
        /// BigInt.Add.
        /// </summary>
        private void AddTotalAttr(EquipInfo equipInfo)
        {
            if (equipInfo.lv > 0)
            {
                foreach (var item in ManagedSingleton<EquipData>.Ins.GetGrowthAttrValue(equipInfo))
                {
                    if (attrTotalDic.ContainsKey(item.Key))
                    {
                        attrTotalDic[item.Key].Add(item.Value);
                    }
                    else
                    {
                        attrTotalDic.Add(item.Key, item.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Payload for SwitchView: the tab to open, an equipment id to preselect (0 for none) and a
        /// race to steer the selection (0 for none).
        /// </summary>
        public class Data
        {
            public int cell;
            public int equipId;
            public int race;
        }
    }
}
