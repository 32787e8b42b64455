/*
 * Runs the full-screen illustration screen, where two bottom tabs, each gated by a system unlock,
 * choose which illustration type fills a recycled scroll list. On show, the lock state of each tab
 * is refreshed. The first unlocked tab holding an upgradable entry is then selected, falling back
 * to the first tab. The tab callback stores curType as the tab index, slides the share panel in or
 * out and reloads the list for type curType + 1. An upgrade-success event scrolls the list to the
 * next upgradable entry, and the per-tab hotspots are registered and released along with the
 * window.
 */
using AOT;
using HotUpdate.UI;
using HotUpdate.Event;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using HotUpdate.UIExtern;
using DG.Tweening;

namespace HotUpdate.Play
{
    public class IllustrationMainWindow : DoWindow
    {
        public IllustrationMainComponent component;

        private SliderToggleGroupEX labelToggleGroup;
        private LoopScrollCellList item_Group;

        /// <summary>
        /// Index of the open tab, or -1 when none; the data layer's illustration type is this value
        /// plus one.
        /// </summary>
        private int curType = -1;

        public IllustrationMainWindow()
        {
            LoadViewPrefab("Illustration/IllustrationMain.prefab");
        }
        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;

            component = new IllustrationMainComponent(Transform);
            InitToggle();

            GameObjectUtil.SetActive(component.hZbtn.gameObject, false);

            item_Group = component.item_Grp.GetComponent<LoopScrollCellList>();
            // Each recycled cell gets an IllustrationItem bound to this window.
            item_Group.SetItemLogicDelegate(()=> { return new IllustrationItem(this); });
        }

        private void InitToggle()
        {
            labelToggleGroup = component.labelBtn_ToggleGroup.GetComponent<SliderToggleGroupEX>();
            labelToggleGroup.onChildSwitch = OnChildSwitch;

            // Tab data holds system ids, which are checked against SystemOpener to lock or unlock
            // each tab.
            labelToggleGroup.childs[0].data = 21;
            labelToggleGroup.childs[1].data = 22;
        }

        protected override void OnShow()
        {
            base.OnShow();
            RefreshSystemOpen();
            PriorSelectTab();
        }

        private void RefreshSystemOpen()
        {
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                var id = (int)labelToggleGroup.childs[i].data;
                var isOpen = SystemOpener.Ins.IsOpened(id, false);
                // Locked tabs show Lock_Ima, and the callback passed to ToggleStateChange opens
                // the unlock tip for that id.
                GameObjectUtil.SetActive(labelToggleGroup.childs[i].transform.Find("Lock_Ima").gameObject, !isOpen);
                labelToggleGroup.childs[i].ToggleStateChange(isOpen, true, () => TipsUtils.OpenTips(SystemOpener.Ins.GetUnSystemOpenTip(id)));
            }
        }

        protected override void OnRegister()
        {
            InitBtnEvents();

            labelToggleGroup.SetAllTogglesOff(true);
            // Paired with RemoveEvent in OnUnRegister so that the handler does not stay registered
            // after the window closes.
            Singleton<EventModule>.Ins.WatchEvent(EventId.Illustration_Upgrade_OK, CheckHasUpgrade);
            base.OnRegister();
        }

        protected override void OnUnRegister()
        {
            // Resetting to -1 lets the next show reselect the same tab without hitting the early
            // return in OnChildSwitch.
            curType = -1;
            item_Group.Clear(true); 
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Illustration_Upgrade_OK, CheckHasUpgrade);
            base.OnUnRegister();
        }

        //热点
        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                GameObject hdObj = labelToggleGroup.childs[i].transform.Find("HD").gameObject;
                // One hotspot per tab, keyed by 7 and the tab index; 7 is the systemId that
                // IllustrationModule sets.
                HDManager.Ins.RegisterHD(HDManager.GetHDID(7L, i), hdObj);
            }
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                // Releases the same ids that OnRegisterHD registered.
                HDManager.Ins.ReleaseHD(HDManager.GetHDID(7L, i));
            }
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            
            if (data != null)
            {
                // data is an IllustrationType (1 古神, 2 宠物); its tab is type - 1, as the data layer's type is index + 1.
                var type = (int)data - 1;
                // Indexes past the tab count are ignored.
                if(type < labelToggleGroup.childs.Count)
                {
                    labelToggleGroup.childs[type].isOn = true;
                }
            }
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.group_Txt.text = Lang.Ins.Get("图鉴");
            component.hZTxt.text = Lang.Ins.Get("绘卷");
            component.searchTxt.text = Lang.Ins.Get("属性总览");
            labelToggleGroup.childs[0].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("古神");
            labelToggleGroup.childs[1].transform.Find("Txt").GetComponent<Text>().text = Lang.Ins.Get("宠物");
        }

        public void InitBtnEvents()
        {
            component.goBack_Btn.OnClickEvent = Close;
            component.hZbtn.OnClickEvent = OnBtnOpenShareWind;
            component.help_Btn.OnClickEvent = OnOpenRulePop;
            component.searchBtn.OnClickEvent = OnOpenAttributeOverview;
        }

        private void PriorSelectTab()
        {
            //--默认优先选中有红点的标签
            foreach (var d in ManagedSingleton<IllustrationData>.Ins.GetIllustrationDic())
            {
                // The dictionary key is the illustration type, so key 1 maps to tab 0 and key 2 to
                // tab 1.
                var group = labelToggleGroup.childs[d.Key - 1];
                var data = (int)group.data;
                if (SystemOpener.Ins.IsOpened(data, false))
                {
                    var list = d.Value;
                    for (int j = 0; j < list.Count; j++)
                    {
                        // An entry counts if it has a next level and CheckHD reports a hotspot for
                        // it.
                        if (list[j].nextDb != null && ManagedSingleton<IllustrationData>.Ins.CheckHD(list[j], false))
                        {
                            group.isOn = true;
                            // Stops at the first match, after turning its tab on and moving the
                            // list to that entry's row j.
                            item_Group.MoveToCell(j);
                            return;
                        }
                    }
                }
            }

            // No unlocked tab has an upgradable entry, so the first tab is used.
            labelToggleGroup.childs[0].isOn = true;
        }

        private void OnChildSwitch(int index, bool isOn, object d)
        {
            if (d == null)
                return;

            // Reselecting the open tab is ignored, and switch-off events do nothing here.
            if (index == curType && isOn)
                return;

            if (isOn == true)
            {
                curType = index; //0古神 1宠物
                // Only tab 0 shows the share panel and its button.
                if (curType == 0)
                {
                    ShowHJPage();
                }
                else
                {
                    HideHJPage();
                }

                LoadillustrationItem();
            }
        }

        //--打开绘卷窗口
        private void OnBtnOpenShareWind()
        {
            Singleton<WindowManager>.Ins.Open<ActorShareWindow>();
        }

        public void LoadillustrationItem()
        {
            item_Group.StopScroll();

            List<IllustrationInfo> data = ManagedSingleton<IllustrationData>.Ins.GetIllustrationInfosByType(curType+1);
            if (data == null)
            {
                return;
            }

            int index = 0;
            // Starts the list at the first upgradable entry, or at row 0 when there is none.
            for (int i = 0; i < data.Count; i++)
            {
                if (data[i].nextDb != null && ManagedSingleton<IllustrationData>.Ins.CheckHD(data[i], false))
                {
                    index = i;
                    break;
                }
            }

            item_Group.OnlySetData(data, index);
        }

        private void CheckHasUpgrade()
        {
            OnCheckHasUpgrade(5000);
        }

        private void OnCheckHasUpgrade(int speed = 5000)
        {
            List<IllustrationInfo> data = ManagedSingleton<IllustrationData>.Ins.GetIllustrationInfosByType(curType + 1);
            if (data == null)
            {
                return;
            }

            // Row index of the first cell the list currently holds; this expects at least one cell
            // to exist.
            var idx = item_Group.GetAllCellItemDelegate()[0].CellIdx;

            for (int i = 0; i < data.Count; i++)
            {
                if (data[i].nextDb != null && ManagedSingleton<IllustrationData>.Ins.CheckHD(data[i], false))
                {
                    // If the target is more than five rows past that cell, the data is reset
                    // around five rows before it so the scroll stays short. For example, a first
                    // cell of 2 and a target of 10 give a reset at 5, then a scroll to 10.
                    if(i - idx > 5)
                    {
                        item_Group.OnlySetData(data, i - 5, Alignment.Center);
                    }
                    // Scrolls at the given speed; if no entry is upgradable, nothing moves.
                    item_Group.SrollToCell(i, speed, null);
                    return;
                }
            }
        }

        private void ShowHJPage()
        {
            GameObjectUtil.SetActive(component.hZbtn.gameObject, true);

            RectTransform rect = component.pop.GetComponent<RectTransform>();
            // The panel slides up to y 260 over 0.3 seconds, and the list's bottom edge is raised
            // to match only once the tween completes.
            DOTween.To(() => rect.anchoredPosition, v => rect.anchoredPosition = v, new Vector2(0, 260), 0.3f).onComplete = () =>
            {
                RectTransform rectItem = component.item_Grp.GetComponent<RectTransform>();
                rectItem.offsetMin = new Vector2(rectItem.offsetMin.x, 260);
            };
        }

        private void HideHJPage()
        {
            RectTransform rect = component.pop.GetComponent<RectTransform>();

            RectTransform rectItem = component.item_Grp.GetComponent<RectTransform>();
            // On hide, the list's bottom edge drops to 200 at once, before the panel moves, and
            // the button is hidden only after the slide finishes.
            rectItem.offsetMin = new Vector2(rectItem.offsetMin.x, 200);

            DOTween.To(() => rect.anchoredPosition, v => rect.anchoredPosition = v, new Vector2(0, 200), 0.3f)
            .OnComplete(() =>
            {
                GameObjectUtil.SetActive(component.hZbtn.gameObject, false);
            });
        }

        /// <summary>
        /// 打开规则界面
        /// </summary>
        private void OnOpenRulePop()
        {
            TipsUtils.OpenCommonRulePop(3);
        }

        /// <summary>
        /// 打开属性总览弹窗
        /// </summary>
        private void OnOpenAttributeOverview()
        {
            string aotName = string.Empty;
            // Tabs 0 and 1 give the popup title, and any other curType leaves it empty; the
            // attributes are fetched for type curType + 1.
            switch (curType)
            {
                case 0:
                    aotName = "古神";
                    break;
                case 1:
                    aotName = "宠物";
                    break;
            }

            TipsUtils.OpenCommonAttributeOverviewPopWindow(aotName, ManagedSingleton<IllustrationData>.Ins.GetIllustrationAddAttributesByType(curType + 1));
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
		{
			areas.Add(AreaType.MainArea, RectTransform);
		}
	}
}
