/*
 * Drives the meridian panel: a row of acupoint buttons under component.acupoints, a detail area
 * for the selected point, and buttons that light one point, auto-light repeatedly, or advance the
 * stage. The selected point is kept in type as a 1-based number, so child i of acupoints is point
 * i+1 both for clicks and for MeridianData.GetInfo. Refresh picks a starting point from
 * MeridianData.GetInitData, then ForgeRefaresh repaints everything. ForgeRefaresh also handles the
 * Meridian_Upgrade and Meridian_UpUp events, so each upgrade result repaints the panel. Auto mode
 * hands FastUPUP to a 0.2-second timer until no point qualifies, Stop is pressed or the view
 * hides.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AOT;
using HotUpdate.Event;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class MerdianView : UIView
    {
        /// <summary>
        /// Built in OnInited from the view's Transform; every handler below reads it, so none of
        /// them may run before initialisation.
        /// </summary>
        private MeridianViewComponent component;

        /// <summary>
        /// Recycled list of attribute rows for the selected point, refilled by setForgeView with
        /// ForgeAttrInfo entries.
        /// </summary>
        LoopScrollCellList FrogeEquipAtt;
        /// <summary>
        /// True while auto mode runs; SetButtons reads it to keep the manual buttons and cost icon
        /// hidden during the loop.
        /// </summary>
        bool IsAutoFastActive = false;
        /// <summary>
        /// 1-based number of the selected acupoint, or 0 until SetdefultEquipidx sets it.
        /// </summary>
        public int type = 0;
        /// <summary>
        /// Item id of the current upgrade cost, or -1 until setForgeView loads a point; both cost
        /// images open the item popup for this id.
        /// </summary>
        int costId = -1;
        public MerdianView()
        {
            LoadViewPrefab("Meridian/MeridianView.prefab");
        }
        /// <summary>
        /// Hides Stop on entry, because auto mode is not running at this point (OnHide ends it),
        /// then reselects the default point.
        /// </summary>
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);

            GameObjectUtil.SetActive(component.stopBtn, false);
            Refresh();
        }

        /// <summary>
        /// Ends auto mode so the timer stops sending upgrade requests once the panel is hidden.
        /// </summary>
        protected override void OnHide()
        {
            base.OnHide();
            OnStopClick();
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new MeridianViewComponent(Transform);
            component.help_Btn.OnClickEvent = OnOpenRulePop;
            component.autoBtn.OnClickEvent = OnForgeEquip;
            component.fastAutoBtn.OnClickEvent = OnFJClick;
            component.stopBtn.OnClickEvent = OnStopClick;
            component.upBtn.OnClickEvent = OnUPClick;
            component.searchBtn.OnClickEvent = OnPropertyShow;
            component.cos_img.OnClickEvent = () => {

                TipsUtils.OpenCommonItemPop(costId);
            };
            component.cost_bg_img.OnClickEvent = () => {

                TipsUtils.OpenCommonItemPop(costId);
            };
            FrogeEquipAtt = component.meridianArrlist.GetComponent<LoopScrollCellList>();

            // Each recycled attribute row gets its own AwakenEquipFrogeAttItem bound to this view.
            FrogeEquipAtt.SetItemLogicDelegate(() => { return new AwakenEquipFrogeAttItem(this); });

            InitEquipsClick();
        }
        /// <summary>
        /// Each child is wired once to select its own point. The copy into idx gives every closure
        /// its own value; capturing i would leave all buttons on the loop's final count.
        /// </summary>
        void InitEquipsClick()
        {
            int count = component.acupoints.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                Transform child = component.acupoints.transform.GetChild(i);
                int idx = i + 1;
                child.GetComponent<S3Button>().OnClickEvent = () =>
                {
                    EquipClick(idx);
                };
            }
        }

        /// <summary>
        /// Resets the selection to the default point on every call, so a point picked earlier is
        /// not kept.
        /// </summary>
        public void Refresh()
        {
            OpenForgeEquip();
            SetCostInfo();
        }

        protected override void DoClose()
        {
            base.DoClose();
        }
        protected override void OnShow()
        {
            base.OnShow();
            // Zero offsets stretch the rect to exactly its anchors, so the panel fills its parent
            // area.
            RectTransform.offsetMin = Vector2.zero;
            RectTransform.offsetMax = Vector2.zero;
        }
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.auto_txt.text = Lang.Ins.Get("点亮");
            component.fastAuto_txt.text = Lang.Ins.Get("自动点亮");
            component.meridian_txt.text = Lang.Ins.Get("任脉效果");
            component.stop_txt.text = Lang.Ins.Get("停止点亮");
            component.up_txt.text = Lang.Ins.Get("进阶");
            component.searchTxt.text = Lang.Ins.Get("属性总览");
            component.maxtxt.text = Lang.Ins.Get("已满级");
        }
        /// <summary>
        /// Both events repaint through ForgeRefaresh; non-null event data is cast to a
        /// List&lt;int&gt; of 1-based point numbers.
        /// </summary>
        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.Meridian_Upgrade, ForgeRefaresh);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Meridian_UpUp, ForgeRefaresh);
        }
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Meridian_Upgrade, ForgeRefaresh);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Meridian_UpUp, ForgeRefaresh);

        }
        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
            // The red dot on the auto button; OnUnRegisterHD releases the same id and object.
            Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID(136, 136), component.FastAutoBtnHDI.gameObject);
        }
        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
            Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID(136, 136), component.FastAutoBtnHDI.gameObject);
        }

        /// <summary>
        /// Passes null so the repaint plays no effects and leaves the selection alone.
        /// </summary>
        private void OpenForgeEquip()
        {

            SetdefultEquipidx();
            ForgeRefaresh(null);
        }
        void SetCostInfo()
        {
        }
        /// <summary>
        /// With null data it only repaints. With data it first plays an effect on each listed
        /// point, then repaints, then moves the selection to the point IsCanFastUp returns. For
        /// example, data {2, 5} plays the effect on children 1 and 4.
        /// </summary>
        private void ForgeRefaresh(object data)
        {
            component.group_Txt.text = Lang.Ins.DBGet(ManagedSingleton<MeridianData>.Ins.MeridianStageDB.titleName);
            if (data != null)
            {
                foreach (var item in (data as List<int>))
                {
                    // Turns a 1-based point number into a child index; a number outside
                    // 1..childCount has no child.
                    Transform prant = component.acupoints.transform.GetChild(item - 1);
                    EffectUtils.PlayEffect(2100008, prant, Vector3.zero);
                }
            }
            RefreshAllEquips();
            setForgeView();
            // A result of 0 means no point can be upgraded; otherwise, after an upgrade event,
            // the selection jumps to that point.
            var idx = ManagedSingleton<MeridianData>.Ins.IsCanFastUp();
            if (idx == 0 || data == null)
                return;
            EquipClick(idx);
        }
        /// <summary>
        /// The hD red dot is shown only when the cost is affordable and both conditions hold, which
        /// are the same checks OnForgeEquip makes before it sends a request.
        /// </summary>
        private void setForgeView()
        {
            var info = ManagedSingleton<MeridianData>.Ins.GetInfo(type);
            GameObjectUtil.SetActive(component.hD.gameObject, false);
            if (info != null)
            {
                GameObjectUtil.SetActive(component.hD.gameObject, info.CanCost && info.GetCondition1Status() && info.GetCondition2Status());
                FrogeEquipAtt.Clear();
                if (info.Level != 0)
                {
                    component.meridianLevel_txt.text = string.Format(Lang.Ins.Get("当前等级：{0}级"), info.Level);
                    // A point at its top level shows "Max" instead of a next level.
                    component.meridiannextLevel_txt.text = (!info.IsMaxLevel) ? string.Format(Lang.Ins.Get("{0}级"), info.Level + 1) : "Max";
                }
                else
                {

                    component.meridianLevel_txt.text = Lang.Ins.Get("未点亮");
                    component.meridiannextLevel_txt.text = Lang.Ins.Get("点亮");
                }


                List<ForgeAttrInfo> attrs = new List<ForgeAttrInfo>();
                // An unlit point has no current table, so it shows "0%" now and takes the next
                // value from NextDb. A lit point shows its current value from Db and the next
                // value from NextDb under the same attribute key. For example, Db 100 and NextDb
                // 150 give "+100" now and "+150" next, formatted by AttrUtils.
                if (info.Level == 0)
                {
                    foreach (var item in info.NextDb.ATTR_AttributeStruct)
                    {
                        ForgeAttrInfo forgeAttrInfo = new ForgeAttrInfo();
                        forgeAttrInfo.name = AttrUtils.GetAttrName(item.Key) + "\n";
                        forgeAttrInfo.value = "0%";
                        forgeAttrInfo.nextValue = "+" + AttrUtils.GetAttrValueStr(item.Key, item.Value, false);
                        attrs.Add(forgeAttrInfo);
                    }
                }
                else
                {
                    foreach (var item in info.Db.ATTR_AttributeStruct)
                    {
                        ForgeAttrInfo forgeAttrInfo2 = new ForgeAttrInfo();
                        forgeAttrInfo2.name = AttrUtils.GetAttrName(item.Key) + "\n";
                        forgeAttrInfo2.value = "+" + AttrUtils.GetAttrValueStr(item.Key, item.Value, false);
                        if (info.IsMaxLevel)
                        {
                            forgeAttrInfo2.nextValue = "Max";
                        }
                        else
                        {
                            // Expects NextDb to list every attribute key that Db lists.
                            forgeAttrInfo2.nextValue = "+" + AttrUtils.GetAttrValueStr(item.Key, info.NextDb.ATTR_AttributeStruct[item.Key], false);
                        }
                        attrs.Add(forgeAttrInfo2);
                    }
                }
                FrogeEquipAtt.SetDataList(attrs);
                // Both cost icons show the same item's icon. costId is stored here for the click
                // handlers.
                LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(info.CostItem).icon, component.costicon);
                LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(info.CostItem).icon, component.cost_icon_img);
                costId = info.CostItem;
                // The order matters: SetCostList may show upBtn, and SetButtons, which runs after
                // it, settles the final visibility of every button.
                SetCostList();
                SetCondition();
            }
            else
            {
                FrogeEquipAtt.Clear();
            }
            SetButtons();
        }
        /// <summary>
        /// Picks one of three button states. If the whole meridian and the stage are both maxed,
        /// only the max marker shows. If the stage has reached max level, the advance button and
        /// marker show. Otherwise the light and auto buttons show, subject to auto mode and the
        /// selected point's level.
        /// </summary>
        public void SetButtons()
        {
            if (ManagedSingleton<MeridianData>.Ins.ReachMax && ManagedSingleton<MeridianData>.Ins.ReachMaxLevel)//满级
            {
                GameObjectUtil.SetActive(component.meridianBtns, false);
                GameObjectUtil.SetActive(component.upBtn, false);
                GameObjectUtil.SetActive(component.max, true);
                return;
            }
            if(ManagedSingleton<MeridianData>.Ins.ReachMaxLevel)//升阶界面
            {
                GameObjectUtil.SetActive(component.autoBtn, false);
                GameObjectUtil.SetActive(component.fastAutoBtn, false);
                GameObjectUtil.SetActive(component.upBtn, true);
                GameObjectUtil.SetActive(component.max, true);
                return;
            }
           
            GameObjectUtil.SetActive(component.autoBtn, !IsAutoFastActive);
            GameObjectUtil.SetActive(component.fastAutoBtn, !IsAutoFastActive);
            GameObjectUtil.SetActive(component.cos_img, !IsAutoFastActive);
            GameObjectUtil.SetActive(component.upBtn, false);
            var info = ManagedSingleton<MeridianData>.Ins.GetInfo(type);
            // The lighting buttons disappear once the selected point itself is at max level.
            GameObjectUtil.SetActive(component.meridianBtns, !info.IsMaxLevel);
            GameObjectUtil.SetActive(component.max, info.IsMaxLevel&& !IsAutoFastActive);
            if (!info.CanCost)
            {
                component.autoBtn.GetComponent<S3Button>().SetGray(false);
            }
            else
            {
                component.autoBtn.GetComponent<S3Button>().SetDefault();
            }
        }
        /// <summary>
        /// Shows how many cost items the bag holds next to the required count. The required count
        /// turns red whenever info.CanCost is false, for example holding 3 while 5 are needed.
        /// </summary>
        public void SetCostList()
        {
            var info = ManagedSingleton<MeridianData>.Ins.GetInfo(type);
            if (info == null)
            {
                return;
            }
            var count = ManagedSingleton<BagData>.Ins.GetBagItemCount(info.CostItem);
            component.cost_num_txt.text = count.ToString();
            // At max level the cost icon is hidden and the advance button is offered instead.
            GameObjectUtil.SetActive(component.cos_img, !info.IsMaxLevel);
            GameObjectUtil.SetActive(component.upBtn,info.IsMaxLevel);
            if (!info.IsMaxLevel)
            {
                component.costnum.text = info.CostCount.ToString();
                component.costnum.color = info.CanCost ? Color.white : Color.red;

            }
}
        /// <summary>
        /// Takes the default point from MeridianData; RefreshAllEquips and setForgeView both key
        /// off this value.
        /// </summary>
        private void SetdefultEquipidx()
        {
            type = ManagedSingleton<MeridianData>.Ins.GetInitData();

        }
        public void RefreshAllEquips()
        {
            int count = component.acupoints.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                RefreshEquipItem(i);
            }
        }
        /// <summary>
        /// idx is the 0-based child index, and info is read for point idx+1. Only one of select,
        /// light or common stays visible: select for the chosen point, light for a point above
        /// level 0, common otherwise.
        /// </summary>
        public void RefreshEquipItem(int idx)
        {
            Transform child = component.acupoints.transform.GetChild(idx);
            GameObject common = child.Find("common").gameObject;
            GameObject light = child.Find("light").gameObject;
            GameObject select = child.Find("select").gameObject;
            Text name = child.Find("name").GetComponent<Text>();
            Text level = child.Find("level").GetComponent<Text>();

            var info = ManagedSingleton<MeridianData>.Ins.GetInfo(idx + 1);
            GameObjectUtil.SetActive(select, false);
            GameObjectUtil.SetActive(light, false);
            GameObjectUtil.SetActive(common, false);
            if (type == idx + 1)
            {
                GameObjectUtil.SetActive(select, true);

            }
            else
            {
                // The property pattern is false for a null info, so a point with no data counts as
                // unlit.
                if (info is { Level: > 0 })
                {
                    GameObjectUtil.SetActive(light, true);

                }
                else
                {
                    GameObjectUtil.SetActive(common, true);
                }

            }
            // The max label appears only when the whole meridian is maxed and this point is maxed.
            // Level 0 shows a blank label, and any other level shows its number.
            if (ManagedSingleton<MeridianData>.Ins.ReachMax && info.IsMaxLevel)
            {
                level.text = Lang.Ins.Get("满级");
            }
            else
            {
            level.text = info.Level == 0 ? "" : info.Level.ToString();
            }
            // Names come from beadName in child order, so beadName[0] labels point 1.
            name.text = Lang.Ins.DBGet(ManagedSingleton<MeridianData>.Ins.MeridianStageDB.beadName[idx]);
        }
 
        private void OnViewChange(object data)
        {
            if ((int)data == 11)
                return;
            Close();
        }

        private void OnOpenRulePop()
        {
            //打开规则弹窗文案
            TipsUtils.OpenCommonRulePop(97);
        }

        /// <summary>
        /// Checks the cost first, then both conditions, and shows a tip for the first one that
        /// fails. Only then does it send the request; the result comes back through
        /// Meridian_Upgrade and repaints the panel.
        /// </summary>
        private void OnForgeEquip()
        {
            var info = ManagedSingleton<MeridianData>.Ins.GetInfo(type);
            if (!info.CanCost)
            {
                var db = ManagedSingleton<BagData>.Ins.GetItemBaseDB(info.CostItem);
                TipsUtils.OpenTips(string.Format(Lang.Ins.Get("{0}不足，无法升级"), db.name));
                return;
            }
            if (!info.GetCondition1Status() || !info.GetCondition2Status())
            {
                TipsUtils.OpenTips(Lang.Ins.Get("未满足升级条件，无法升级"));
                return;
            }
            BaseRequester<MeridianRequester>.Ins.LevelUpgrade(type);
        }
        /// <summary>
        /// Makes no client-side checks; SetButtons shows this button only once ReachMaxLevel is
        /// set.
        /// </summary>
        private void OnUPClick() {

            BaseRequester<MeridianRequester>.Ins.UpUpgrade();
        }

        /// <summary>
        /// Does nothing for the point already selected or for a point with no info. Otherwise it
        /// selects the point and repaints without effects.
        /// </summary>
        public void EquipClick(int idx)
        {
            if (type == idx)//当前选中的装备
            {
                return;
            }
            var info = ManagedSingleton<MeridianData>.Ins.GetInfo(idx);
            if (info == null)
            {
                return;
            }
            type = idx;
            ForgeRefaresh(null);
        }

        /// <summary>
        /// Shows Stop, hides the manual buttons and the cost icon, then starts the loop.
        /// </summary>
        private void OnFJClick()
        {
            IsAutoFastActive = true;
            GameObjectUtil.SetActive(component.stopBtn, IsAutoFastActive);
            GameObjectUtil.SetActive(component.autoBtn, !IsAutoFastActive);
            GameObjectUtil.SetActive(component.fastAutoBtn, !IsAutoFastActive);
            GameObjectUtil.SetActive(component.cos_img, !IsAutoFastActive);
            FastAutoActive();
        }

        /// <summary>
        /// The flag check lets OnHide and OnPropertyShow call this freely when auto mode is off.
        /// Timer.Clear takes the same method group that FastAutoActive registered.
        /// </summary>
        private void OnStopClick()
        {
            if (IsAutoFastActive)
            {
                IsAutoFastActive = false;
                GameObjectUtil.SetActive(component.stopBtn, IsAutoFastActive);
                GameObjectUtil.SetActive(component.autoBtn, !IsAutoFastActive);
                GameObjectUtil.SetActive(component.fastAutoBtn, !IsAutoFastActive);
                GameObjectUtil.SetActive(component.cos_img, !IsAutoFastActive); 
                Timer.Clear(FastUPUP);
            }
        }
        private void FastAutoActive()
        {
            // Registers FastUPUP with a 0.2 interval. Both stop paths remove it with
            // Timer.Clear(FastUPUP).
            Timer.Loop(0.2f, FastUPUP);

        }
        /// <summary>
        /// On each tick it asks MeridianData for a point that can be lit. A result of 0 ends auto
        /// mode with a tip. Otherwise the tick selects that point, which repaints the panel, and
        /// sends the upgrade request for it.
        /// </summary>
        private void FastUPUP()
        {

            int idx = ManagedSingleton<MeridianData>.Ins.IsCanFastUp();
            if (idx == 0)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("未有满足条件的经脉"));
                IsAutoFastActive = false;
                GameObjectUtil.SetActive(component.stopBtn, IsAutoFastActive);
                // Unlike OnStopClick, this re-shows the button group; the SetButtons call that
                // follows then decides each button inside it.
                GameObjectUtil.SetActive(component.meridianBtns, !IsAutoFastActive);
                Timer.Clear(FastUPUP);
                SetButtons();
                return;
            }
            EquipClick(idx);
            BaseRequester<MeridianRequester>.Ins.LevelUpgrade(idx);
        }

  
        /// <summary>
        /// Lays out the requirement rows for 0, 1 or 2 conditions, with each tick shown only when
        /// its condition holds. Any other count leaves the rows as they were.
        /// </summary>
        private void SetCondition()
        {
            var info = ManagedSingleton<MeridianData>.Ins.GetInfo(type);
            switch (info.GetConditionCount())
            {
                case 0:
                    GameObjectUtil.SetActive(component.condition_group, false);
                    break;
              
                case 1:
                    GameObjectUtil.SetActive(component.condition_group, true);
                    GameObjectUtil.SetActive(component.condition1_img, true);
                    GameObjectUtil.SetActive(component.condition1_txt, true);
                    GameObjectUtil.SetActive(component.condition2_img, false);
                    GameObjectUtil.SetActive(component.condition2_txt, false);
                    GameObjectUtil.SetActive(component.tick1_img, info.GetCondition1Status());
                    component.condition1_txt.text = info.GetCondition1Des();
                    break;
                case 2:
                    GameObjectUtil.SetActive(component.condition_group, true);
                    GameObjectUtil.SetActive(component.condition1_img, true);
                    GameObjectUtil.SetActive(component.condition1_txt, true);
                    GameObjectUtil.SetActive(component.condition2_img, true);
                    GameObjectUtil.SetActive(component.condition2_txt, true);
                    GameObjectUtil.SetActive(component.tick1_img, info.GetCondition1Status());
                    component.condition1_txt.text = info.GetCondition1Des();
                    GameObjectUtil.SetActive(component.tick2_img, info.GetCondition2Status());
                    component.condition2_txt.text = info.GetCondition2Des();
                    break;
            }
        }
        private void OnPropertyShow() {
            // Ends auto mode before the popup opens on top of the panel.
            OnStopClick();
            Singleton<WindowManager>.Ins.Open<MeridianSearchPropertyView>(UIRootType.PopUI);
        }
    }


}
