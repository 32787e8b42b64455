/*
 * Shows a bag item's tip popup and lets the player use a chosen quantity of that item. SwitchView
 * receives a Data object and fills the view in this order: Refresh/BagEquipInfo for name, icons,
 * description and owned count; SetActiveUse for which quantity controls are visible; SetProgress
 * for the slider range and starting quantity; and RefreshItemWays for the list of acquisition
 * paths. The slider, the min/max buttons and OnClickBtn all share InputNum, the quantity to use.
 * OnClickBtn checks per-type unlock conditions, then either sends a use request, opens the
 * select-chest window, or shows a tip, and closes the popup.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class BagPropTipPop : Window
    {
        /// <summary>
        /// Checked only in BagEquipInfo, where it decides whether the quality color name gets a '#'
        /// prefix.
        /// </summary>
        EquipTipShowType showType;
        BagItemTipPopComponent component;
        public ItemEntity itemdata;
        /// <summary>
        /// Set from Data on each SwitchView and cleared in OnUnRegister; while it is non-null the
        /// cancel button is shown.
        /// </summary>
        private System.Action cancleCallback;
        /// <summary>
        /// Quantity passed to UseItem or SelectChestWindow; the buttons and the slider keep it
        /// between 1 and itemdata.count.
        /// </summary>
        private long InputNum = 1;
        NormalLoopScrollCellList itemWays;// 获取途径
        
        /// <summary>
        /// LoadPrefab is virtual and runs from this constructor, so a subclass can override it to
        /// load a different prefab.
        /// </summary>
        public BagPropTipPop()
        {
            LoadPrefab();
        }
        protected virtual void LoadPrefab()
        {
            LoadViewPrefab("Bag/BagItemTipPop.prefab");
        }
        protected override void OnInited()
        {
            base.OnInited();
            // component must be built before any handler is wired or text is set, because every
            // later step reads its fields.
            component = new BagItemTipPopComponent(Transform);
            InitLanguage();
            component.bg_Btn.OnClickEvent = () => Close();
            component.ways_Btn2.OnClickEvent = () => OnClickBtn();
            component.minBtn.OnClickEvent = () => OnMinBtn();
            component.maxBtn.OnClickEvent = () => OnMaxBtn();
            component.volume_slider.GetComponent<Slider>().onValueChanged.AddListener(OnSliderChangeVolume);
            component.cancelBtn.OnClickEvent = () => OnCancle();
            itemWays = component.itemWayScroller.GetComponent<NormalLoopScrollCellList>();
            // The loop list builds one ItemWayElement per cell through this factory; SetDataList
            // in RefreshItemWays supplies the path ids.
            itemWays.SetItemLogicDelegate(() => { return new ItemWayElement(); });
        }

        private void InitLanguage()
        {
            component.bagPositionDes_Txt.text = Lang.Ins.Get("类型:");
            component.bagBaseAttrTitle_Txt.text = Lang.Ins.Get("描述");
            component.ways_txt2.text = Lang.Ins.Get("使用");
            component.fromTxt.text = Lang.Ins.Get("获取途径>>");
            component.cancleBtnTxt.text = Lang.Ins.Get("取消选择");
        }
        /// <summary>
        /// data is expected to be a Data instance; when data is null the view keeps whatever was
        /// shown before.
        /// </summary>
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (data != null)
            {
                var tipsdata = data as Data;
                InputNum = 1;
                // Assigned before Refresh, which reads cancleCallback to decide whether the cancel
                // button is visible.
                cancleCallback = tipsdata.cancleCallback;
                Refresh(tipsdata.itemData);
                SetActiveUse();
                // SetProgress runs after SetActiveUse and resets InputNum again, to 1 or to the
                // full count depending on the batch flag.
                SetProgress();
                RefreshItemWays();
            }
        }
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            // Clearing the callback stops a later opening without a callback from reusing the
            // previous caller's callback.
            cancleCallback = null;
        }
        /// <summary>
        /// Public so the item can be redrawn directly; DebugData also receives the item id and
        /// type.
        /// </summary>
        public void Refresh(ItemEntity item)
        {
            itemdata = item;
            DebugData.ItemID = item.itemId;
            DebugData.ItemType = (int)item.itemType;
            GameObjectUtil.SetActive(component.cancel, cancleCallback != null);
            BagEquipInfo(itemdata.stashType);
        }

        /// <summary>
        /// Payload for SwitchView: the item to show and an optional action for the cancel button.
        /// </summary>
        public class Data 
        {
            public ItemEntity itemData;
            public System.Action cancleCallback;
        }
        
        private void BagEquipInfo(StashType mtype)
        {
            // Example: when showType is JiQing, a quality color name "X" becomes "#X" before it
            // goes into the rich-text color tag.
            var qualityColorText = showType == EquipTipShowType.JiQing ? $"#{UIConfigure.GetQualityColorName(itemdata.itemBaseDB.quality)}" : UIConfigure.GetQualityColorName(itemdata.itemBaseDB.quality);
            component.bagEquipTitle_Txt.text ="<color="+qualityColorText+">"+Lang.Ins.DBGet(itemdata.itemBaseDB.name)+"</color>";
            LoadTex2d(UIAssetDefine.AtLoadItem + itemdata.itemBaseDB.icon, component.bagEquipIcon_Ima);
            LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemdata.itemBaseDB.quality), component.bagEquipQuality_Ima);
            LoadTex2d(UIAssetDefine.AtLoadAwakenEquip + UIConfigure.GetAwakenEquipQualityName(itemdata.itemBaseDB.quality), component.bagTitleQuality_Ima);
            component.bagPosition_Txt.text = Lang.Ins.Get("普通物品");
            if (itemdata.itemType == ItemType.ImmortalStone)
            {
                // Immortal stones take their description from the ImmortalStoneDB row; every other
                // type uses the base useDescribe text.
                component.bagBaseAttrDes_Txt.text = Lang.Ins.DBGet(((ImmortalStoneDB)itemdata.itemBaseDB).describe);//基础属性
            }
            else
            {
                component.bagBaseAttrDes_Txt.text =Lang.Ins.DBGet(itemdata.itemBaseDB.useDescribe);//基础属性
            }
            // A count of zero hides the count label, although its text is still set.
            GameObjectUtil.SetActive(component.propNum,itemdata.count!=0);
            component.propNum.text = itemdata.count.ToString();
            
        }

        private void RefreshItemWays()
        {
            // An empty sourceDescribe hides the whole acquisition list instead of showing an empty
            // one.
            if (string.IsNullOrEmpty(itemdata.itemBaseDB.sourceDescribe))
            {
                GameObjectUtil.SetActive(component.itemWayScroller, false);
                return;
            }
            GameObjectUtil.SetActive(component.itemWayScroller, true);
            // sourceDescribe holds '='-separated JumpPathDB ids. Only ids that have a row are
            // kept: for "3=9=12" with no row for 9, the list gets [3, 12].
            var baseWaysArr = itemdata.itemBaseDB.sourceDescribe.ToIntList('=');
            var items = new List<int>();
            for (int i = 0, length = baseWaysArr.Count; i < length; i++)
            {
                var db = DB.Get<JumpPathDB>(baseWaysArr[i]);
                if (db != null)
                {
                    items.Add(baseWaysArr[i]);
                }
            }
            itemWays.SetDataList(items);
        }

        private void OnClickBtn()
        {
            // For Call items, calls is a '_'-separated list of "kind=..." entries, and only the
            // kind number before the first '=' is read. The first listed kind whose system is open
            // uses the item at once. sysId keeps the first listed kind so the not-open tip names
            // it.
            if (itemdata.itemType == ItemType.Call)
            {
                var arrs = (itemdata.itemBaseDB as CallItemDB).calls.Split('_');
                var sysId = 0;
                for (int i = 0; i < arrs.Length; i++)
                {
                    // Example: calls "2=5_0=3". Entry 1 sets sysId to CALL_PET and uses the item
                    // if that system is open. Otherwise entry 2 checks CALL_ACTOR while sysId
                    // stays CALL_PET. If neither is open, the tip names the pet system.
                    var idlist = arrs[i].Split("=");
                    switch (idlist[0].ToInt())
                    {
                        case 0:
                            if (sysId == 0)
                                sysId = (int)SystemId.CALL_ACTOR;
                            if (AOT.Singleton<SystemOpener>.Ins.IsOpened((int)SystemId.CALL_ACTOR))
                            {
                                BaseRequester<ItemRequester>.Ins.UseItem(itemdata.idx, (int)InputNum);
                                Close();
                                return;
                            }
                            break;
                        case 1:
                            if (sysId == 0)
                                sysId = (int)SystemId.CALL_EQUIP;
                            if (AOT.Singleton<SystemOpener>.Ins.IsOpened((int)SystemId.CALL_EQUIP))
                            {
                                BaseRequester<ItemRequester>.Ins.UseItem(itemdata.idx, (int)InputNum);
                                Close();
                                return;
                            }
                            break;
                        case 2:
                            if (sysId == 0)
                                sysId = (int)SystemId.CALL_PET;
                            if (AOT.Singleton<SystemOpener>.Ins.IsOpened((int)SystemId.CALL_PET))
                            {
                                BaseRequester<ItemRequester>.Ins.UseItem(itemdata.idx, (int)InputNum);
                                Close();
                                return;
                            }
                            break;
                        case 3:
                            if (sysId == 0)
                                sysId = (int)SystemId.CALL_CARD;
                            if (AOT.Singleton<SystemOpener>.Ins.IsOpened((int)SystemId.CALL_CARD))
                            {
                                BaseRequester<ItemRequester>.Ins.UseItem(itemdata.idx, (int)InputNum);
                                Close();
                                return;
                            }
                            break;
                        case 4:
                            if (sysId == 0)
                                sysId = (int)SystemId.CALL_RUNE;
                            if (AOT.Singleton<SystemOpener>.Ins.IsOpened((int)SystemId.CALL_RUNE))
                            {
                                BaseRequester<ItemRequester>.Ins.UseItem(itemdata.idx, (int)InputNum);
                                Close();
                                return;
                            }
                            break;
                        case 5:
                            if (sysId == 0)
                                sysId = (int)SystemId.CALL_RING;
                            if (AOT.Singleton<SystemOpener>.Ins.IsOpened((int)SystemId.CALL_RING))
                            {
                                BaseRequester<ItemRequester>.Ins.UseItem(itemdata.idx, (int)InputNum);
                                Close();
                                return;
                            }
                            break;
                        case 6:
                            if (sysId == 0)
                                sysId = (int)SystemId.ENCOUNTER;
                            if (AOT.Singleton<SystemOpener>.Ins.IsOpened((int)SystemId.ENCOUNTER))
                            {
                                BaseRequester<ItemRequester>.Ins.UseItem(itemdata.idx, (int)InputNum);
                                Close();
                                return;
                            }
                            break;
                        case 7:
                            if (sysId == 0)
                                sysId = (int)SystemId.CALL_NECKLACE;
                            if (AOT.Singleton<SystemOpener>.Ins.IsOpened((int)SystemId.CALL_NECKLACE))
                            {
                                BaseRequester<ItemRequester>.Ins.UseItem(itemdata.idx, (int)InputNum);
                                Close();
                                return;
                            }
                            break;
                    }
                }
                // Reached only when no listed system was open; sysId stays 0 if no entry matched a
                // known kind.
                var db = DB.Get<SystemDB>(sysId);
                TipsUtils.OpenTips(string.Format(Lang.Ins.Get("{0}功能未开启"),Lang.Ins.DBGet(db.name)));
            }
            else if (itemdata.itemType == ItemType.SelectChest)
            {
                // For select chests, item[0] may start with a "type=stage" condition before a '$';
                // with no '$' there is no condition and the chest window opens directly.
                var arrs = (itemdata.itemBaseDB as SelectChestDB).item[0].Split('$');
                if (arrs.Length > 1)
                {
                    var condition = arrs[0].Split('=');
                    // Type 1 gates on awaken stage and type 2 on meridian stage. Example:
                    // "1=3$..." with awaken stage 2 shows the stage-3 tip and closes without
                    // opening the chest.
                    if (condition[0].ToInt() == 1)
                    {
                        if (ManagedSingleton<AwakenData>.Ins.Stage < condition[1].ToInt())
                        {
                            var awakenStageDb = DB.Get<AwakenStageDB>(condition[1].ToInt());
                            TipsUtils.OpenTips(string.Format(Lang.Ins.Get("觉醒达到{0}阶段才可开启"), awakenStageDb.titleName));
                            Close();
                            return;
                        }
                    }
                    else if (condition[0].ToInt() == 2)
                    {
                        if (ManagedSingleton<MeridianData>.Ins.Stage < condition[1].ToInt())
                        {
                            var meridianStageDb = DB.Get<MeridianStageDB>(condition[1].ToInt());
                            TipsUtils.OpenTips(string.Format(Lang.Ins.Get("经脉达到{0}阶段才可开启"), meridianStageDb.titleName));
                            Close();
                            return;
                        }
                    }
                }
                
                // The chest window takes InputNum as maxCount and makes its own use request;
                // returning here skips the generic UseItem below.
                AOT.Singleton<WindowManager>.Ins.Open<SelectChestWindow>(UIRootType.PopUI, new SelectChestWindow.Data()
                {
                    itemData = itemdata,
                    maxCount = (int)InputNum
                });
                Close();
                return;
            }
            else if (itemdata.itemType == ItemType.PrizeItem)
            {
                // Prize items keep the condition directly in prize[0] as "type=stage", with no '$'
                // part. When the condition passes or is absent, control falls through to the
                // generic use request.
                var arrs = (itemdata.itemBaseDB as PrizeItemDB).prize[0].Split('=');
                if (arrs.Length > 1)
                {
                    if (arrs[0].ToInt() == 1)
                    {
                        if (ManagedSingleton<AwakenData>.Ins.Stage < arrs[1].ToInt())
                        {
                            var awakenStageDb = DB.Get<AwakenStageDB>(arrs[1].ToInt());
                            TipsUtils.OpenTips(string.Format(Lang.Ins.Get("觉醒达到{0}阶段才可开启"), awakenStageDb.titleName));
                            Close();
                            return;
                        }
                    }
                    else if (arrs[0].ToInt() == 2)
                    {
                        if (ManagedSingleton<MeridianData>.Ins.Stage < arrs[1].ToInt())
                        {
                            var meridianStageDb = DB.Get<MeridianStageDB>(arrs[1].ToInt());
                            TipsUtils.OpenTips(string.Format(Lang.Ins.Get("经脉达到{0}阶段才可开启"), meridianStageDb.titleName));
                            Close();
                            return;
                        }
                    }
                }
            }
       
            // All other item types, and prize items that pass their stage check, use InputNum
            // items straight away.
            BaseRequester<ItemRequester>.Ins.UseItem(itemdata.idx, (int)InputNum);
            Close();
        }

        private void OnMaxBtn()
        {
            // Example: with count 5 and InputNum 5, InputNum becomes 6, is clamped back to 5, and
            // the tip shows; the early return skips refreshing the slider.
            InputNum++;
            if (InputNum > itemdata.count)
            {
                InputNum = itemdata.count;
                TipsUtils.OpenTips(Lang.Ins.Get("您没有足够数量的道具"));
                return;
            }
            RefreshProgress();
        }

        private void OnMinBtn()
        {
            // Example: InputNum 1 drops to 0, is reset to 1 with a tip, and the slider is still
            // moved back to 1.
            InputNum--;
            if (InputNum <= 0)
            {
                InputNum = 1;
                TipsUtils.OpenTips(Lang.Ins.Get("不能再少了"));
            }
            RefreshProgress();
        }

        /// <summary>
        /// Also fires when RefreshProgress sets Slider.value to a new value, because Unity's Slider
        /// raises onValueChanged from the value setter.
        /// </summary>
        private void OnSliderChangeVolume(float value)
        {
            // The float is truncated, so 3.9 becomes 3; a value below 1 is raised to 1 and pushed
            // back into the slider.
            InputNum = (int) value;
            if (InputNum <= 0)
            {
                InputNum = 1;
                RefreshProgress();
                return;
            }
            RefreshNum();
        }

        /// <summary>
        /// 设置使用进度条
        /// </summary>
        private void SetProgress()
        {
            // The slider runs from 0 to the owned count; a 0 position is lifted to 1 by
            // OnSliderChangeVolume.
            component.volume_slider.GetComponent<Slider>().maxValue = itemdata.count;
            component.volume_slider.GetComponent<Slider>().minValue = 0;
            // batch 0 means one item per use, so the starting quantity is 1; otherwise it starts
            // at the full count, e.g. 7 owned gives InputNum 7.
            if (itemdata.itemBaseDB.batch == 0)
            {
                InputNum = 1;
                
            }else
            {
                InputNum = itemdata.count;
            }
            RefreshProgress();
        }
        
        /// <summary>
        /// 刷新进度条
        /// </summary>
        private void RefreshProgress()
        {
            // Setting the value moves the slider handle and can call OnSliderChangeVolume again,
            // which sets InputNum from the same value.
            component.volume_slider.GetComponent<Slider>().value = InputNum;
            RefreshNum();

        }

        private void RefreshNum()
        {
            component.useNum.text = string.Format(Lang.Ins.Get("使用数量：{0}"), InputNum);
        }

        private void SetActiveUse()
        {
            // With no items owned, the whole use area is hidden, whatever the type.
            if (itemdata.count <= 0)
            {
                GameObjectUtil.SetActive(component.progress,false);
                return;
            }
            switch (itemdata.itemType)
            {
                case ItemType.Specialitem:
                case ItemType.BuffItem:
                case ItemType.PrizeItem:
                case ItemType.AddFrameItem:
                case ItemType.AddTitleItem:
                case ItemType.Call:
                case ItemType.Idle:
                case ItemType.SelectChest:
                    // Only these item types get the use area; the batch flag decides whether the
                    // quantity slider, min/max buttons and count label are shown inside it.
                    GameObjectUtil.SetActive(component.progress,true);
                    if (itemdata.itemBaseDB.batch != 0)
                    {
                        GameObjectUtil.SetActive(component.volume_slider,true);
                        GameObjectUtil.SetActive(component.minBtn,true);
                        GameObjectUtil.SetActive(component.maxBtn,true);
                        GameObjectUtil.SetActive(component.useNum,true);
                    }else
                    {
                        GameObjectUtil.SetActive(component.volume_slider,false);
                        GameObjectUtil.SetActive(component.minBtn,false);
                        GameObjectUtil.SetActive(component.maxBtn,false);
                        GameObjectUtil.SetActive(component.useNum,false);
                    }
                    break;
                default:
                    GameObjectUtil.SetActive(component.progress,false);
                    break;
            }
        }

        private void OnCancle()
        {
            // The callback runs before Close, so the caller reacts while the popup is still open.
            cancleCallback?.Invoke();
            Close();
        }
    }
}
