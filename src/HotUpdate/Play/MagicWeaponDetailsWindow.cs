/*
 * Shows a detail popup for one magic weapon: its basic and passive attributes, the change the next
 * upgrade would bring, the items that upgrade costs, and one action button whose label picks the
 * action (compose when not owned, resonance, star upgrade or sublimation). The weapon shown is
 * looked up from the MagicWeaponData singleton by its CurMagicWeaponId, so SwitchView, the
 * previous/next buttons and the tab toggle all end in OnShowDetail reading that id.
 * Upgrade-success events run OnRefreshDetail, and bag changes re-run OnShowDetail after a
 * one-second timer. Attribute rows and cost slots are cached and reused across redraws, not
 * destroyed. The button's label text is also the state that OnUpgrade and OnAutoValueChanged read
 * to decide which action applies.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class MagicWeaponDetailsWindow : DoWindow
    {
        /// <summary>
        /// Built in OnInited from the window Transform; nearly every other method reads it, so they
        /// depend on OnInited having run first.
        /// </summary>
        private MagicWeaponDetailsComponent component;

        /// <summary>
        /// The weapon whose details are drawn. SwitchView and OnShowDetail reload it by
        /// CurMagicWeaponId; the previous/next handlers take it from activeList.
        /// </summary>
        private MagicWeaponInfo curInfo;
        /// <summary>
        /// Header widget over component.magicWeaponItem; it is refreshed only by SwitchView and the
        /// previous/next handlers, not by OnShowDetail.
        /// </summary>
        private MagicWeaponItem curItem;

        /// <summary>
        /// Two-tab group. Child 0 is the resonance tab and child 1 the star tab, and OnInited
        /// stores each child's index as its data.
        /// </summary>
        private ToggleGroupEX labToggle;
        /// <summary>
        /// When on, a resonance shortfall counts as covered if the compose sources can make up the
        /// missing items; OnHide turns it off.
        /// </summary>
        private ToggleEX autoToggle;

        /// <summary>
        /// Cost slots cloned from costItem. The list only grows: compose and resonance use slot 0,
        /// and star or sublimation uses slots 0 to n-1.
        /// </summary>
        private List<GameObject> costList; //消耗道具集合
        private GameObject costItem;
        /// <summary>
        /// -1 means no tab is selected. OnChildSwitch sets it and OnHide resets it. It is passed to
        /// GetStarAttr and GetPassiveOffset, and it picks the cost builder; -1 matches neither
        /// case, so no costs are shown.
        /// </summary>
        private int curType = -1; //当前选择的栏目

        /// <summary>
        /// Position of curInfo in MagicWeaponData.activeList; the previous/next handlers step it
        /// and OnShowSwitchBtn reads it to hide the buttons at either end.
        /// </summary>
        private int curMagicWeaponIndex; //当前法宝在已激活列表中的索引

        /// <summary>
        /// Basic attribute rows keyed by attribute id, cloned from attribute_txt under
        /// basic_attribute_group; a redraw hides them rather than removing them.
        /// </summary>
        private Dictionary<int, MagicWeaponAttrItem>
            basicAttrDic; //当前激活的基础属性

        /// <summary>
        /// Passive attribute rows keyed the same way, cloned under passive_attribute_group.
        /// </summary>
        private Dictionary<int, MagicWeaponAttrItem>
            passiveAttrDic; //当前激活的被动属性

        public MagicWeaponDetailsWindow() : base()
        {
            // Only queues the prefab path; the view parts are found later, in OnInited.
            LoadViewPrefab("MagicWeapon/MagicWeaponDetails.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // The popup area is the prefab's mainArea, read through the component.
            areas.Add(AreaType.PopArea, component.mainArea.GetComponent<RectTransform>());
        }

        public override void SwitchView(int systemId, object data = null)
        {
            // data is expected to be a MagicWeaponInfo; null leaves the window showing whatever it
            // showed before.
            if (data == null) return;

            curInfo = data as MagicWeaponInfo;
            // The header shows the passed info, but the body is redrawn from the weapon that
            // CurMagicWeaponId names after the sort.
            curItem.SetData(curInfo);
            ManagedSingleton<MagicWeaponData>.Ins.SortMagicWeapon();
            curInfo = ManagedSingleton<MagicWeaponData>.Ins.GetInfoById(ManagedSingleton<MagicWeaponData>.Ins.CurMagicWeaponId);

            if (curInfo.IsActive)
            {
                // Stored so the previous/next buttons step from this weapon's place in the sorted
                // active list.
                curMagicWeaponIndex = ManagedSingleton<MagicWeaponData>.Ins.GetMagicWeaponIndexById(curInfo.Id);

                // Tab choice for an owned weapon: resonance if a resonance upgrade is available,
                // otherwise star if a star or sublimation upgrade is, otherwise resonance. No
                // OnShowDetail call is made here, so drawing an owned weapon is left to
                // OnChildSwitch, which is bound to the tab group.
                if (curInfo.IsResonanceUpgrade)
                {
                    labToggle.childs[0].isOn = true;
                }
                else
                {
                    if (curInfo.IsStarUpgrade || curInfo.IsSublimationUpgrade)
                    {
                        labToggle.childs[1].isOn = true;
                    }
                    else
                    {
                        labToggle.childs[0].isOn = true;
                    }
                }
            }
            else
            {
                // An unowned weapon is drawn at once; OnShowDetail hides the tab group for it and
                // shows the compose cost instead.
                OnShowDetail();
                labToggle.childs[0].isOn = true;
            }
        }

        protected override void OnInited()
        {
            base.OnInited();

            // Order matters: the header, tabs, cost template and toggle must exist before BindBtn
            // wires handlers to them.
            component = new MagicWeaponDetailsComponent(Transform);
            curItem = new MagicWeaponItem(this);
            curItem.Initialize(null, component.magicWeaponItem.transform);

            labToggle = component.toggle_group.GetComponent<ToggleGroupEX>();
            // Non-null data is needed because OnChildSwitch ignores any switch whose data is null.
            labToggle.childs[0].data = 0;
            labToggle.childs[1].data = 1;

            costList = new List<GameObject>();
            costItem = component.cost_item.gameObject;
            autoToggle = component.auto_toggle.GetComponent<ToggleEX>();

            basicAttrDic = new Dictionary<int, MagicWeaponAttrItem>();
            passiveAttrDic = new Dictionary<int, MagicWeaponAttrItem>();

            BindBtn();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            // Each tab's label lives in a child named "Txt". The action button's label is set by
            // the cost builders through the same Lang keys that OnUpgrade compares against.
            component.title_txt.text = Lang.Ins.Get("法宝详情");
            component.full_txt.text = Lang.Ins.Get("已满级");
            component.basic_attribute_bg_imgTitle_txtT.text = Lang.Ins.Get("基础属性");
            component.passive_attribute_bg_imgTitle_txtT.text = Lang.Ins.Get("被动效果");
            component.ascending_attribute_bg_imgTitle_txtT.text = Lang.Ins.Get("升星效果");
            component.des_txt.text = Lang.Ins.Get("升星可提升");
            component.passive_attribute_bg_imgDes_txtT.text = Lang.Ins.Get("共鸣可提升");
            component.ascending_attribute_bg_imgDes_txtT.text = Lang.Ins.Get("升星可提升");
            labToggle.childs[0].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("共鸣");
            labToggle.childs[1].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("升星");
        }

        #region override

        protected override void OnShow()
        {
            base.OnShow();
            // The full-screen mask is shown with the window; BindBtn makes clicking it close the
            // window.
            GameObjectUtil.SetActive(component.mask.gameObject, true);
        }

        protected override void OnHide()
        {
            GameObjectUtil.SetActive(component.mask.gameObject, false);
            // All tabs off and curType back to -1, so on the next SwitchView, turning a tab on is
            // not dropped by OnChildSwitch's same-tab check.
            ToggleGroupExtend.SetAllToggleExOff(labToggle);
            autoToggle.isOn = false;
            curType = -1;
            base.OnHide();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // All three upgrade-success events share one redraw; a bag change goes through
            // OnCostChange, which redraws only when a watched item changed.
            EventModule.Ins.WatchEvent(EventId.MagicWeapon_StarUpgradeOk, OnRefreshDetail);
            EventModule.Ins.WatchEvent(EventId.MagicWeapon_ResonanceUpgradeOk, OnRefreshDetail);
            EventModule.Ins.WatchEvent(EventId.MagicWeapon_SublimationUpgradeOk, OnRefreshDetail);
            EventModule.Ins.WatchEvent(EventId.View_BagItemChange, OnCostChange);
        }

        protected override void OnUnRegister()
        {
            // Removes exactly the four handlers OnRegister added, so repeated show/hide cycles do
            // not stack them.
            EventModule.Ins.RemoveEvent(EventId.MagicWeapon_StarUpgradeOk, OnRefreshDetail);
            EventModule.Ins.RemoveEvent(EventId.MagicWeapon_ResonanceUpgradeOk, OnRefreshDetail);
            EventModule.Ins.RemoveEvent(EventId.MagicWeapon_SublimationUpgradeOk, OnRefreshDetail);
            EventModule.Ins.RemoveEvent(EventId.View_BagItemChange, OnCostChange);
            base.OnUnRegister();
        }

        #endregion

        #region onClick

        private void BindBtn()
        {
            // Both the mask and the close button close the window.
            component.mask.OnClickEvent = Close;
            component.close_btn.OnClickEvent = Close;
            component.upgrade_btn.OnClickEvent = OnUpgrade;
            component.previous_btn.OnClickEvent = OnSwitchPrevious;
            component.next_btn.OnClickEvent = OnSwitchNext;
            autoToggle.onValueChanged.AddListener(OnAutoValueChanged);
            // The tab group reports every child switch here as an index, an on/off flag and the
            // child's data.
            labToggle.onChildSwitch = OnChildSwitch;
        }

        private void OnChildSwitch(int index, bool isOn, object data)
        {
            // Only children given data in OnInited take part.
            if (data == null)
            {
                return;
            }

            // Turning on the tab that is already current does nothing, so no redraw is repeated.
            if (index == curType && isOn)
            {
                return;
            }

            // curType changes only on an "on" switch, so an "off" switch for the old tab, whatever
            // its order, cannot clear the new choice.
            if (isOn)
                curType = index;
            var labTxt = labToggle.childs[index].transform.Find("Txt").GetComponent<Text>();

            if (labTxt != null)
                labTxt.color = isOn ? ColorUtil.HexToColor("823939") : ColorUtil.HexToColor("f3efe7");
            var labRedDotImg = labToggle.childs[index].transform.Find("selece_img").GetComponent<Image>();

            // The "selece_img" child is hidden while its tab is on and shown while it is off.
            if (labRedDotImg != null)
                GameObjectUtil.SetActive(labRedDotImg, !isOn);
            // Only an "on" switch redraws; an "off" switch just restyles its own tab.
            if (isOn)
                OnShowDetail();
        } 

        #endregion

        #region Function

        /// <summary>
        /// 展示数据
        /// </summary>
        private void OnShowDetail()
        {
            // Reloading by id is what makes a previous/next step or a SwitchView call land on the
            // weapon set in MagicWeaponData.
            curInfo = ManagedSingleton<MagicWeaponData>.Ins.GetInfoById(ManagedSingleton<MagicWeaponData>.Ins.CurMagicWeaponId);
            OnShowSwitchBtn();

            //清除原有属性
            foreach (var attrItem in basicAttrDic.Values)
            {
                // Rows are hidden and cleared, not destroyed, so a weapon with fewer attributes
                // leaves the extra rows hidden for later reuse.
                attrItem.SetActive(false);
                attrItem.Reset();
            }

            foreach (var attrItem in passiveAttrDic.Values)
            {
                attrItem.SetActive(false);
                attrItem.Reset();
            }

            var k = 0;
            //基础信息
            var attrList = curInfo.GetBasicAttr(); //基础属性列表
            // The offsets depend on the open tab, so switching tabs changes the shown deltas even
            // for the same weapon.
            var selfOffsetList = curInfo.GetStarAttr(curType); //自身属性变化量
            foreach (var attr in attrList)
            {
                // A row is cloned the first time an attribute id appears and is reused from then
                // on.
                if (!basicAttrDic.ContainsKey(attr.Key))
                {
                    var go = Object.Instantiate(component.attribute_txt.gameObject, component.basic_attribute_group.transform);
                    basicAttrDic.Add(attr.Key, new MagicWeaponAttrItem(go.transform));
                }

                basicAttrDic[attr.Key].SetActive(true);
                basicAttrDic[attr.Key].SetData(attr.Key, attr.Value);
                k++;
            }

            k = 0;
            // Offsets are laid over the base rows. An existing row gets only the value; a row made
            // here also gets its id, since SetData never ran for it. Example: base ids {1,2} and
            // offset ids {2,5} give three visible rows, where row 2 has a base and an offset and
            // row 5 has only an offset.
            foreach (var attr in selfOffsetList)
            {
                if (!basicAttrDic.ContainsKey(attr.Key))
                {
                    var go = Object.Instantiate(component.attribute_txt.gameObject, component.basic_attribute_group.transform);
                    basicAttrDic.Add(attr.Key, new MagicWeaponAttrItem(go.transform));
                    basicAttrDic[attr.Key].SetOffsetData(attr.Value, attr.Key);
                }
                else
                {
                    basicAttrDic[attr.Key].SetOffsetData(attr.Value);
                }

                basicAttrDic[attr.Key].SetActive(true);
                k++;
            }

            k = 0;
            var passiveList = curInfo.GetPassiveAttr(); //被动属性列表
            var passiveOffsetList = curInfo.GetPassiveOffset(curType); //被动属性变化量 
            // Same two passes as for basic attributes, filling the passive rows.
            foreach (var attr in passiveList)
            {
                if (!passiveAttrDic.ContainsKey(attr.Key))
                {
                    var go = Object.Instantiate(component.attribute_txt.gameObject, component.passive_attribute_group.transform);
                    passiveAttrDic.Add(attr.Key, new MagicWeaponAttrItem(go.transform));
                }

                passiveAttrDic[attr.Key].SetActive(true);
                passiveAttrDic[attr.Key].SetData(attr.Key, attr.Value);
                k++;
            }

            k = 0;
            // As with basic rows, an id missing from the base list gets a new row that carries
            // only its offset.
            foreach (var attr in passiveOffsetList)
            {
                if (!passiveAttrDic.ContainsKey(attr.Key))
                {
                    var go = Object.Instantiate(component.attribute_txt.gameObject, component.passive_attribute_group.transform);
                    passiveAttrDic.Add(attr.Key, new MagicWeaponAttrItem(go.transform));
                    passiveAttrDic[attr.Key].SetOffsetData(attr.Value, attr.Key);
                }
                else
                {
                    passiveAttrDic[attr.Key].SetOffsetData(attr.Value);
                }

                passiveAttrDic[attr.Key].SetActive(true);
                k++;
            }

            //刷新组件
            LayoutRebuilder.ForceRebuildLayoutImmediate(component.basic_attribute_group.GetComponent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(component.passive_attribute_group.GetComponent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(component.content.GetComponent<RectTransform>());

            //隐藏带有升级的相关信息
            //1.消耗道具隐藏
            foreach (var obj in costList) GameObjectUtil.SetActive(obj, false);
            GameObjectUtil.SetActive(component.ascending_attribute_group, false);
            GameObjectUtil.SetActive(component.ascending_attribute_bg_img, false);
            GameObjectUtil.SetActive(component.upgrade_btn, true);
            GameObjectUtil.SetActive(component.full_img, false);
            GameObjectUtil.SetActive(component.auto_group, false);
            GameObjectUtil.SetActive(component.toggle_group, false);
            GameObjectUtil.SetActive(component.resonance_hd, false);
            GameObjectUtil.SetActive(component.star_hd, false);

            //未激活的特殊处理
            if (curInfo.IsActive == false)
            {
                OnShowDisActiveCom();
                return;
            }
            GameObjectUtil.SetActive(component.toggle_group, true);
            // With curType -1 neither builder runs, so the cost slots stay hidden.
            switch (curType)
            {
                case 0: //共鸣
                    OnShowResonanceCom();
                    break;
                case 1: //升星
                    OnShowStarCom();
                    break;
            }

            //红点提示
            GameObjectUtil.SetActive(component.resonance_hd, curInfo.IsResonanceUpgrade);
            GameObjectUtil.SetActive(component.star_hd, curInfo.IsStarUpgrade || curInfo.IsSublimationUpgrade);
        }

        /// <summary>
        /// 刷新
        /// </summary>
        private void OnRefreshDetail()
        {
            // Runs after an upgrade succeeds. Unlike OnShowDetail it does not reload curInfo; it
            // hides the rows and clears their offsets before updating them.
            foreach (var attrItem in basicAttrDic.Values)
            {
                attrItem.SetActive(false);
                // Each row's offset is set to zero before the offsets for the current tab are laid
                // on again.
                attrItem.SetOffsetData(new BigInt(0));
            }

            foreach (var attrItem in passiveAttrDic.Values)
            {
                attrItem.SetActive(false);
                attrItem.SetOffsetData(new BigInt(0));
            }

            var k = 0;
            //基础信息
            var attrList = curInfo.GetBasicAttr(); //基础属性列表
            var selfOffsetList = curInfo.GetStarAttr(curType); //自身属性变化量
            foreach (var attr in attrList)
            {
                // A new row gets the full SetData. An existing row has its id set again and gets
                // SetAttrUp, whose flag is true on the star tab for basic rows.
                if (!basicAttrDic.ContainsKey(attr.Key))
                {
                    var go = Object.Instantiate(component.attribute_txt.gameObject, component.basic_attribute_group.transform);
                    basicAttrDic.Add(attr.Key, new MagicWeaponAttrItem(go.transform));
                    basicAttrDic[attr.Key].SetData(attr.Key, attr.Value);
                }
                else
                {
                    basicAttrDic[attr.Key].attr = attr.Key;
                    basicAttrDic[attr.Key].SetAttrUp(attr.Value, curType == 1);
                }

                basicAttrDic[attr.Key].SetActive(true);
                k++;
            }

            k = 0;
            // Offsets are laid on exactly as in OnShowDetail.
            foreach (var attr in selfOffsetList)
            {
                if (!basicAttrDic.ContainsKey(attr.Key))
                {
                    var go = Object.Instantiate(component.attribute_txt.gameObject, component.basic_attribute_group.transform);
                    basicAttrDic.Add(attr.Key, new MagicWeaponAttrItem(go.transform));
                    basicAttrDic[attr.Key].SetOffsetData(attr.Value, attr.Key);
                }
                else
                {
                    basicAttrDic[attr.Key].SetOffsetData(attr.Value);
                }

                basicAttrDic[attr.Key].SetActive(true);
                k++;
            }

            k = 0;
            var passiveList = curInfo.GetPassiveAttr(); //被动属性列表
            var passiveOffsetList = curInfo.GetPassiveOffset(curType); //被动属性变化量
            foreach (var attr in passiveList)
            {
                if (!passiveAttrDic.ContainsKey(attr.Key))
                {
                    var go = Object.Instantiate(component.attribute_txt.gameObject, component.passive_attribute_group.transform);
                    passiveAttrDic.Add(attr.Key, new MagicWeaponAttrItem(go.transform));
                    passiveAttrDic[attr.Key].SetData(attr.Key, attr.Value);
                }
                else
                {
                    passiveAttrDic[attr.Key].attr = attr.Key;
                    // For passive rows the SetAttrUp flag is true on the resonance tab instead.
                    passiveAttrDic[attr.Key].SetAttrUp(attr.Value, curType == 0);
                }

                passiveAttrDic[attr.Key].SetActive(true);
                k++;
            }

            k = 0;
            // Passive offsets are laid on as in OnShowDetail, cloning a row for any id the passive
            // list lacked.
            foreach (var attr in passiveOffsetList)
            {
                if (!passiveAttrDic.ContainsKey(attr.Key))
                {
                    var go = Object.Instantiate(component.attribute_txt.gameObject, component.passive_attribute_group.transform);
                    passiveAttrDic.Add(attr.Key, new MagicWeaponAttrItem(go.transform));
                    passiveAttrDic[attr.Key].SetOffsetData(attr.Value, attr.Key);
                }
                else
                {
                    passiveAttrDic[attr.Key].SetOffsetData(attr.Value);
                }

                passiveAttrDic[attr.Key].SetActive(true);
                k++;
            }

            //刷新组件
            LayoutRebuilder.ForceRebuildLayoutImmediate(component.basic_attribute_group.GetComponent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(component.passive_attribute_group.GetComponent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(component.content.GetComponent<RectTransform>());

            //隐藏带有升级的相关信息
            //1.消耗道具隐藏
            foreach (var obj in costList) GameObjectUtil.SetActive(obj, false);
            GameObjectUtil.SetActive(component.ascending_attribute_group, false);
            GameObjectUtil.SetActive(component.ascending_attribute_bg_img, false);
            GameObjectUtil.SetActive(component.upgrade_btn, true);
            GameObjectUtil.SetActive(component.full_img, false);
            GameObjectUtil.SetActive(component.auto_group, false);
            GameObjectUtil.SetActive(component.toggle_group, false);
            GameObjectUtil.SetActive(component.resonance_hd, false);
            GameObjectUtil.SetActive(component.star_hd, false);
            //未激活的特殊处理
            if (curInfo.IsActive == false)
            {
                OnShowDisActiveCom();
                return;
            }
            GameObjectUtil.SetActive(component.toggle_group, true);
            switch (curType)
            {
                case 0: //共鸣
                    OnShowResonanceCom();
                    break;
                case 1: //升星
                    OnShowStarCom();
                    break;
            }

            //红点提示
            GameObjectUtil.SetActive(component.resonance_hd, curInfo.IsResonanceUpgrade);
            GameObjectUtil.SetActive(component.star_hd, curInfo.IsStarUpgrade || curInfo.IsSublimationUpgrade);
        }

        private void OnShowDisActiveCom()
        {
            // Compose uses a single slot, and it is created on first need.
            if (costList.Count < 1)
            {
                GameObject go = Object.Instantiate(costItem, component.ViewportContent.transform);
                costList.Add(go);
            }

            // The compose cost comes from the weapon's own Db record; when the bag is short, the
            // button is grayed.
            var isCostEnough = LoadCostItem(costList[0].transform, curInfo.Db.costItemId, curInfo.Db.costCount);
            UpgradeIsGray(isCostEnough);
            // This label is what routes OnUpgrade to the compose request.
            component.upgrade_btn_txt.text = Lang.Ins.Get("合成");
        }

        private void OnShowResonanceCom()
        {
            // The label is set before the max check so that OnAutoValueChanged, which requires it,
            // still matches when fully upgraded.
            component.upgrade_btn_txt.text = Lang.Ins.Get("共鸣");
            if (costList.Count < 1)
            {
                GameObject go = Object.Instantiate(costItem, component.ViewportContent.transform);
                costList.Add(go);
            }

            // No next resonance record means resonance is maxed: the button and auto toggle are
            // hidden and the full badge is shown.
            if (curInfo.NextResonanceDB == null)
            {
                GameObjectUtil.SetActive(component.upgrade_btn, false);
                GameObjectUtil.SetActive(component.auto_group, false);
                GameObjectUtil.SetActive(component.full_img, true);
            }
            else
            {
                var composeInfo = ManagedSingleton<MagicWeaponData>.Ins.GetComposeInfo(curInfo.NextResonanceDB.costItemId);
                // The auto-compose option appears only when the resonance material's compose info
                // is not primary.
                GameObjectUtil.SetActive(component.auto_group, !composeInfo.IsPrimary);
                var itemInfo = ManagedSingleton<BagData>.Ins.GetItemBaseDB(composeInfo.TargetId);
                component.auto_txt.text = string.Format(Lang.Ins.Get("自动合成{0}"), Lang.Ins.DBGet(itemInfo.name));
                // Slot 0 shows the plain bag count, even when auto-compose could cover the rest.
                var isCostEnough = LoadCostItem(costList[0].transform, curInfo.NextResonanceDB.costItemId, curInfo.NextResonanceDB.costCount);

                var haveNum = ManagedSingleton<BagData>.Ins.GetBagItemCount(curInfo.NextResonanceDB.costItemId);
                var needNum = curInfo.NextResonanceDB.costCount;
                // If the bag is short and auto is on, every source must cover the shortfall times
                // its own cost. Example: need 5 and have 2 give a shortfall of 3; with CostNumList
                // {2,1} the sources need at least 6 and 3. One short source ends the loop with
                // false, and an empty source list also gives false.
                if (!isCostEnough)
                {
                    if (!autoToggle.isOn)
                        isCostEnough = false;
                    else
                    {
                        bool isEnough = false;
                        for (var i = 0; i < composeInfo.SourceIdList.Count; i++)
                            if (ManagedSingleton<BagData>.Ins.GetBagItemCount(composeInfo.SourceIdList[i]) >=
                                (needNum - haveNum) * composeInfo.CostNumList[i])
                                isEnough = true;
                            else
                            {
                                isEnough = false;
                                break;
                            }

                        isCostEnough = isEnough;
                    }
                }

                UpgradeIsGray(isCostEnough);
            }
        }

        private void OnShowStarCom()
        {
            Dictionary<int, int> costItemDic = null;
            // Below max star, the cost is the star record's item list plus the weapon's fragment
            // item. COST_item must not already contain costItemId, because Dictionary.Add throws
            // on a duplicate key.
            if (curInfo.StarLevel < curInfo.MAX_StarLevel)
            {
                component.upgrade_btn_txt.text = Lang.Ins.Get("升星");
                costItemDic = curInfo.GetCostItem(curInfo.NextStarDB.COST_item);
                costItemDic.Add(curInfo.Db.costItemId, curInfo.NextStarDB.fragmentCount);
            }
            else
            {
                // At max star, the same tab turns into sublimation, and at max sublimation it
                // shows the full badge with no button.
                component.upgrade_btn_txt.text = Lang.Ins.Get("升华");
                if (curInfo.SublimationLevel < curInfo.MAX_SublimationLevel)
                {
                    costItemDic = curInfo.GetCostItem(curInfo.NextSublimationDB.COST_item);
                }
                else
                {
                    costItemDic = null;
                    GameObjectUtil.SetActive(component.upgrade_btn, false);
                    GameObjectUtil.SetActive(component.full_img, true);
                }
            }

            // A null or empty cost map returns before UpgradeIsGray, so the button keeps its look
            // from before.
            if (costItemDic is not { Count: > 0 }) return;
            var k = 0;
            var isEnough = true;
            foreach (var cost in costItemDic)
            {
                // Slots are cloned to match the entry count. Every entry is loaded even after one
                // falls short, so all counts show.
                if (costList.Count < k + 1)
                {
                    GameObject go = Object.Instantiate(costItem, component.ViewportContent.transform);
                    costList.Add(go);
                }

                if (!LoadCostItem(costList[k++].transform, cost.Key, cost.Value)) isEnough = false;
            }

            UpgradeIsGray(isEnough);
        }

        /// <summary>
        /// 刷新前后切换按钮
        /// </summary>
        private void OnShowSwitchBtn()
        {
            // Both buttons start visible and are hidden below as the checks require.
            GameObjectUtil.SetActive(component.previous_btn, true);
            GameObjectUtil.SetActive(component.next_btn, true);
            // The pattern checks also match a null curInfo; the buttons are hidden unless the
            // weapon is owned or can be composed.
            if (curInfo is not { IsActive: true } && curInfo is not { IsCanComposeItem: true })
            {
                GameObjectUtil.SetActive(component.previous_btn, false);
                GameObjectUtil.SetActive(component.next_btn, false);
                return;
            }
            curMagicWeaponIndex = ManagedSingleton<MagicWeaponData>.Ins.GetMagicWeaponIndexById(curInfo.Id);
            // Example: with three active weapons, index 0 shows only next, index 2 shows only
            // previous, and index 1 shows both.
            if (curMagicWeaponIndex <= 0)
                GameObjectUtil.SetActive(component.previous_btn, false);
            if (curMagicWeaponIndex >= ManagedSingleton<MagicWeaponData>.Ins.activeList.Count - 1)
                GameObjectUtil.SetActive(component.next_btn, false);
        }

        /// <summary>
        /// 返回消耗是否足够
        /// </summary>
        /// <param name="transform"></param>
        /// <param name="itemId"></param>
        /// <param name="costCount"></param>
        /// <returns></returns>
        private bool LoadCostItem(Transform transform, int itemId, int costCount)
        {
            var bg_img = transform.GetComponent<Image>();
            var icon_img = transform.Find("cost_icon_img").GetComponent<Image>();
            var cost_txt = transform.Find("cost_num_txt").GetComponent<Text>();
            // The slot may have been hidden by the baseline step of a redraw, so loading it shows
            // it again.
            GameObjectUtil.SetActive(transform.gameObject, true);

            var itemBaseDb = ManagedSingleton<BagData>.Ins.GetItemBaseDB(itemId);
            // The background comes from the item's quality and the icon from its icon name, both
            // read through BagData.
            LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemBaseDb.quality), bg_img);
            LoadTex2d(UIAssetDefine.AtLoadItem + itemBaseDb.icon, icon_img);
            var haveNum = ManagedSingleton<BagData>.Ins.GetBagItemCount(itemId);
            // Example: have 3 and cost 5 give "3/5" with the 3 in red, and the method returns
            // false; have 5 gives a plain "5/5" and returns true.
            cost_txt.text = haveNum >= costCount
                ? $"{haveNum}/{costCount}"
                : string.Format("<color=#FF0000>{0}</color>/{1}", haveNum, costCount);
            // The handler is replaced on each load, so a reused slot always opens the item it
            // shows now.
            transform.GetComponent<S3Button>().OnClickEvent = () =>
            {
                OnOpenItemPop(itemId, costCount);
            };
            return haveNum >= costCount;
        }

        /// <summary>
        /// 消耗变化
        /// </summary>
        /// <param name="data"></param>
        private void OnCostChange(object data)
        {
            // Bag events that arrive before any weapon was shown are ignored.
            if (curInfo == null) return;
            // data is expected to be the list of item ids that changed.
            var itemIdList = data as List<int>;
            foreach (var cost in curInfo.CostIdList)
                if (itemIdList.Contains(cost))
                {
                    // One match is enough: the redraw is scheduled once, one second later, and the
                    // loop stops. Each matching event schedules its own timer.
                    Timer.Once(1f, OnShowDetail);
                    return;
                }
        }

        /// <summary>
        /// 合成按钮是否置灰
        /// </summary>
        /// <param name="isShow"></param>
        private void UpgradeIsGray(bool isShow)
        {
            // true restores the button's default look with no text outline; false grays it and
            // gives the label a one-unit outline.
            if (isShow)
            {
                component.upgrade_btn.SetDefault();
                component.upgrade_btn_txt.GetComponent<TextOutline>().ModifyOutlineWidth(0);
            }
            else
            {
                component.upgrade_btn.SetGray(false);
                component.upgrade_btn_txt.GetComponent<TextOutline>().ModifyOutlineWidth(1);
            }
        }
        #endregion

        #region ButtonClick

        /// <summary>
        /// 自动合成开关变化
        /// </summary>
        /// <param name="isOn"></param>
        private void OnAutoValueChanged(bool isOn)
        {
            // Acts only while the button is in resonance mode; in any other mode flipping the
            // toggle changes nothing.
            if (component.upgrade_btn_txt.text != Lang.Ins.Get("共鸣"))
            {
                return;
            }

            // At max resonance there is nothing to check.
            if (curInfo.NextResonanceDB == null)
            {
                return;
            }

            var composeInfo = ManagedSingleton<MagicWeaponData>.Ins.GetComposeInfo(curInfo.NextResonanceDB.costItemId);
            var haveNum = ManagedSingleton<BagData>.Ins.GetBagItemCount(curInfo.NextResonanceDB.costItemId);
            var needNum = curInfo.NextResonanceDB.costCount;
            // Uses the isOn passed in and the same per-source shortfall rule as
            // OnShowResonanceCom, but it only restyles the button and leaves the cost slot text
            // unchanged.
            var isCostEnough = haveNum >= needNum;
            if (!isCostEnough)
            {
                if (!isOn)
                    isCostEnough = false;
                else
                {
                    var isEnough = false;
                    for (int i = 0; i < composeInfo.SourceIdList.Count; i++)
                        if (ManagedSingleton<BagData>.Ins.GetBagItemCount(composeInfo.SourceIdList[i]) >=
                            (needNum - haveNum) * composeInfo.CostNumList[i])
                            isEnough = true;
                        else
                        {
                            isEnough = false;
                            break;
                        }

                    isCostEnough = isEnough;
                }
            }

            UpgradeIsGray(isCostEnough);
        }

        /// <summary>
        /// 切换上一个法宝
        /// </summary>
        private void OnSwitchPrevious()
        {
            // Clamped at 0. Example: stepping back from index 0 gives -1, which is set to 0, so
            // the same weapon is redrawn.
            curMagicWeaponIndex--;
            if (curMagicWeaponIndex <= 0)
            {
                curMagicWeaponIndex = 0;
            }

            //切换法宝
            curInfo = ManagedSingleton<MagicWeaponData>.Ins.activeList[curMagicWeaponIndex];
            // Setting the id is needed because OnShowDetail reloads curInfo by CurMagicWeaponId.
            ManagedSingleton<MagicWeaponData>.Ins.CurMagicWeaponId = curInfo.Id; //设置当前法宝图鉴id
            curItem.SetData(curInfo);
            OnShowDetail();
        }

        /// <summary>
        /// 切换下一个法宝
        /// </summary>
        private void OnSwitchNext()
        {
            // Clamped at the last index. Example: with four active weapons, stepping from 3 gives
            // 4, which is set to 3.
            curMagicWeaponIndex++;
            if (curMagicWeaponIndex >= ManagedSingleton<MagicWeaponData>.Ins.activeList.Count - 1)
            {
                curMagicWeaponIndex = ManagedSingleton<MagicWeaponData>.Ins.activeList.Count - 1;
            }

            //切换法宝
            curInfo = ManagedSingleton<MagicWeaponData>.Ins.activeList[curMagicWeaponIndex];
            // As with the previous button, the id must be set before OnShowDetail reloads by it.
            ManagedSingleton<MagicWeaponData>.Ins.CurMagicWeaponId = curInfo.Id; //设置当前法宝图鉴id
            curItem.SetData(curInfo);
            OnShowDetail();
        }

        /// <summary>
        /// 合成按钮处理
        /// </summary>
        private void OnUpgrade()
        {
            // The action is chosen by comparing the label with the Lang output for each key, so
            // these keys must match the ones the builders used.
            if (component.upgrade_btn_txt.text == Lang.Ins.Get("合成"))
            {
                if (curInfo.IsActive)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("当前法宝已拥有"));
                    return;
                }

                if (ManagedSingleton<BagData>.Ins.GetBagItemCount(curInfo.Db.costItemId) < curInfo.Db.costCount)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("合成所需数量不足"));
                    return;
                }
                // Compose is requested only for an unowned weapon whose fragment count covers
                // Db.costCount.
                BaseRequester<MagicWeaponRequester>.Ins.OnMagicWeaponActive(curInfo.Id);
                return;
            }
            else if (component.upgrade_btn_txt.text == Lang.Ins.Get("共鸣"))
            {
                if (!curInfo.IsActive)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("当前法宝未拥有"));
                    return;
                }

                // This branch is reached only while the button is shown, and OnShowResonanceCom
                // shows it only when NextResonanceDB exists.
                var haveNum = ManagedSingleton<BagData>.Ins.GetBagItemCount(curInfo.NextResonanceDB.costItemId);
                var needNum = curInfo.NextResonanceDB.costCount;
                if (haveNum >= needNum)
                {
                    // The second argument is 0 when the bag alone covers the cost and 1 when
                    // auto-compose covers the shortfall.
                    BaseRequester<MagicWeaponRequester>.Ins.OnMagicWeaponResonanceUpgrade(curInfo.Id, 0);
                    return;
                }

                if (!autoToggle.isOn)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("共鸣材料数量不足"));
                    return;
                }

                var composeInfo = ManagedSingleton<MagicWeaponData>.Ins.GetComposeInfo(curInfo.NextResonanceDB.costItemId);
                var isEnough = false;
                // The same per-source rule as in OnShowResonanceCom: every source must cover the
                // shortfall times its cost.
                for (var i = 0; i < composeInfo.SourceIdList.Count; i++)
                {
                    if (ManagedSingleton<BagData>.Ins.GetBagItemCount(composeInfo.SourceIdList[i]) >=
                        (needNum - haveNum) * composeInfo.CostNumList[i])
                        isEnough = true;
                    else
                    {
                        isEnough = false;
                        break;
                    }
                }

                if (isEnough)
                {
                    BaseRequester<MagicWeaponRequester>.Ins.OnMagicWeaponResonanceUpgrade(curInfo.Id,1);
                    return;
                }

                TipsUtils.OpenTips(Lang.Ins.Get("共鸣材料数量不足"));
                return;
            }
            else if (component.upgrade_btn_txt.text == Lang.Ins.Get("升星"))
            {
                if (!curInfo.IsActive)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("当前法宝未拥有"));
                    return;
                }

                // The same cost map as OnShowStarCom: the item list plus the fragment. The check
                // stops at the first short item.
                var costItemDic = curInfo.GetCostItem(curInfo.NextStarDB.COST_item);
                costItemDic.Add(curInfo.Db.costItemId, curInfo.NextStarDB.fragmentCount);

                var isEnough = true;
                foreach (var cost in costItemDic)
                    if (ManagedSingleton<BagData>.Ins.GetBagItemCount(cost.Key) < cost.Value)
                    {
                        isEnough = false;
                        break;
                    }

                if (!isEnough)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("升星材料数量不足"));
                    return;
                }
                BaseRequester<MagicWeaponRequester>.Ins.OnMagicWeaponStarUpgrade(curInfo.Id);
            }
            else if (component.upgrade_btn_txt.text == Lang.Ins.Get("升华"))
            {
                // Sublimation needs max star; the max-sublimation case hides this button in
                // OnShowStarCom.
                if (curInfo.StarLevel < curInfo.MAX_StarLevel)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("当前法宝未满星，无法升华"));
                    return;
                }

                var costItemDic = curInfo.GetCostItem(curInfo.NextSublimationDB.COST_item);
                var isEnough = true;
                foreach (var cost in costItemDic)
                    if (ManagedSingleton<BagData>.Ins.GetBagItemCount(cost.Key) < cost.Value)
                    {
                        isEnough = false;
                        break;
                    }

                if (!isEnough)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("升华材料数量不足"));
                    return;
                }
                BaseRequester<MagicWeaponRequester>.Ins.OnMagicWeaponSublimationUpgrade(curInfo.Id);
            }
        }

        /// <summary>
        /// 打开物品信息弹窗
        /// </summary>
        private void OnOpenItemPop(int itemId, int costCount)
        {
            var haveCount = ManagedSingleton<BagData>.Ins.GetBagItemCount(itemId);
            // The item id is recorded in MagicWeaponData before either popup opens.
            ManagedSingleton<MagicWeaponData>.Ins.CurComposeTargetId = itemId;
            // The plain item popup opens when the bag covers the cost, and the lack popup with a
            // shortage note opens when it does not.
            if (haveCount >= costCount)
                TipsUtils.OpenCommonItemPop(itemId);
            else
                TipsUtils.OpenCommonItemLackTips(itemId, Lang.Ins.Get("材料不足"));
        }

        #endregion
    }
}
