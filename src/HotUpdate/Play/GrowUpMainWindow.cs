/*
 * Runs the full-screen grow-up hub: a five-tab strip where turning a tab on opens its sub-view
 * (train, talent, pet or skill) inside tabInfo and turning it off closes that view. Each tab's
 * data holds a system id, which drives the open checks, lock icons, HD nodes, rule pop-ups and the
 * click handling in OnChildSwitch. curSystemId records the current tab so that a repeated
 * selection is ignored, and it is reset on close. The window listens for MainBot_Change so that
 * choosing another bottom-bar entry, or clicking the mask, closes it.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class GrowUpMainWindow : DoWindow
    {
        private const int GrowUpSystemId = 11;
        private const int TrainSystemId = 15;
        private const int TalentSystemId = 16;
        private const int SkillSystemId = 17;
        private const int SpiritSystemId = 18;
        private const int OrnamentSystemId = 19;
        /// <summary>
        /// Data value for tab 4. It is not OrnamentSystemId, so clicking that tab only shows a tip,
        /// and the open check looks up this id.
        /// </summary>
        private const int OrnamentToggleId = 9999;
        /// <summary>
        /// Event value meaning the main bottom entry; raised by the mask click and handled in
        /// OnViewChange.
        /// </summary>
        private const int MainBotMain = -1;

        private GrowUpMainComponent component;
        /// <summary>
        /// The system id of the tab that is on, or -1 when none is. Used by the repeat guard and by
        /// the rule pop-up.
        /// </summary>
        private int curSystemId = -1;

        private SliderToggleGroupEX labelToggleGroup;

        public GrowUpMainWindow()
        {
            LoadViewPrefab("GrowUp/GrowUpMain.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (data != null)
            {
                // Expects a boxed int system id. Note the pet tab sits at index 2 and skill at
                // index 3.
                switch ((int)data)
                {
                    case TrainSystemId:
                        // Turning a child on selects the tab; OnChildSwitch, set as the group's
                        // switch callback in InitToggle, then opens the matching view. An id
                        // outside these cases selects nothing.
                        labelToggleGroup.childs[0].isOn = true;
                        break;
                    case TalentSystemId:
                        labelToggleGroup.childs[1].isOn = true;
                        break;
                    case SkillSystemId:
                        labelToggleGroup.childs[3].isOn = true;
                        break;
                    case SpiritSystemId:
                        labelToggleGroup.childs[2].isOn = true;
                        break;
                    case OrnamentSystemId:
                        labelToggleGroup.childs[4].isOn = true;
                        break;
                }
            }
            else
            {
                // With no data the first tab, train, is selected by default.
                labelToggleGroup.childs[0].isOn = true;
            }
        }


        protected override void OnInited()
        {
            base.OnInited();
            // Set on init so the window is treated as full screen.
            IsFullScreen = true;

            component = new GrowUpMainComponent(Transform);
            InitToggle();
            component.help_Btn.OnClickEvent = OnOpenRulePop;

            component.mask.OnClickEvent = () =>
            {
                Singleton<EventModule>.Ins.TriggerEvent(EventId.MainBot_Change, null, MainBotMain, false);
            };
        }

        public override bool LoadedCheck()
        {
            var systemNode = Singleton<SystemOpener>.Ins.GetSystemItemBySystemId(GrowUpSystemId);
            // Returns true when the grow-up system has no entry node or that node is inactive, and
            // false only when the node exists and is active.
            return systemNode == null || !systemNode.transform.gameObject.activeSelf;
        }

        protected override void DoClose()
        {
            // Turns every tab off and resets curSystemId, so that reopening onto the same tab is
            // not swallowed by the repeat guard in OnChildSwitch.
            ToggleGroupExtend.SetAllToggleExOff(labelToggleGroup);
            curSystemId = -1;
            base.DoClose();
        }

        protected override void OnShow()
        {
            base.OnShow();
            RefreshSystemOpen();
            Singleton<ViewManager>.Ins.Get<MainTask>().PlayUpTween();
            Singleton<ViewManager>.Ins.Get<MainFunctionPreview>().PlayUpTween();
            // Applies the current map type's vertical camera offset while the hub is shown; OnHide
            // resets it to 0.
            Singleton<CameraManager>.Ins.UpdatePosYOffsetConfig(MapType.GetPosYOffsetConfig(Singleton<SceneModule>.Ins.MapType));
        }

        protected override void OnHide()
        {
            base.OnHide();
            Singleton<ViewManager>.Ins.Get<MainFunctionPreview>().PlayDownTween();
            Singleton<ViewManager>.Ins.Get<MainTask>().PlayDownTween();
            Singleton<CameraManager>.Ins.UpdatePosYOffsetConfig(0);
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.MainBot_Change, OnViewChange, -1);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.MainBot_Change, OnViewChange);
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();

            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                GameObject hdNode = labelToggleGroup.childs[i].transform.Find("HD").gameObject;
                // Each tab's HD node is registered under an id derived from its data, so
                // InitToggle must have run first. A child with no data would make the int cast
                // throw.
                Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID((int)labelToggleGroup.childs[i].data), hdNode);
            }
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();

            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID((int)labelToggleGroup.childs[i].data));
            }
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            labelToggleGroup.childs[0].transform.Find("Txt").GetComponent<Text>().text = Singleton<Lang>.Ins.Get("训练");
            labelToggleGroup.childs[1].transform.Find("Txt").GetComponent<Text>().text = Singleton<Lang>.Ins.Get("天赋");
            labelToggleGroup.childs[2].transform.Find("Txt").GetComponent<Text>().text = Singleton<Lang>.Ins.Get("宠物");
            labelToggleGroup.childs[3].transform.Find("Txt").GetComponent<Text>().text = Singleton<Lang>.Ins.Get("职业技能");
            // Tab 4 gets a single-space label rather than translated text.
            labelToggleGroup.childs[4].transform.Find("Txt").GetComponent<Text>().text = " ";
        }

        private void InitToggle()
        {
            labelToggleGroup = component.labelBtn_ToggleGroup.GetComponent<SliderToggleGroupEX>();
            labelToggleGroup.onChildSwitch = OnChildSwitch;
            // The index-to-id order here is what SwitchView, OnRegisterHD and RefreshSystemOpen
            // depend on. Index 2 holds the pet id and index 3 holds the skill id.
            labelToggleGroup.childs[0].data = TrainSystemId;
            labelToggleGroup.childs[1].data = TalentSystemId;
            labelToggleGroup.childs[2].data = SpiritSystemId;
            labelToggleGroup.childs[3].data = SkillSystemId;
            labelToggleGroup.childs[4].data = OrnamentToggleId;
        }

        /// <summary>
        /// Runs on each show, so the lock state follows changes to which systems are open.
        /// </summary>
        private void RefreshSystemOpen()
        {
            for (int i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                int systemId = (int)labelToggleGroup.childs[i].data;
                bool isOpen = Singleton<SystemOpener>.Ins.IsOpened(systemId);
                // The lock icon is visible exactly when the tab's system is not open.
                GameObjectUtil.SetActive(labelToggleGroup.childs[i].transform.Find("Lock_Ima").gameObject, !isOpen);
                // The callback shows a tip: the system's unlock hint for real ids, or a fixed
                // message for the placeholder tab.
                labelToggleGroup.childs[i].ToggleStateChange(isOpen, true, () =>
                {
                    if (systemId != OrnamentToggleId)
                    {
                        TipsUtils.OpenTips(Singleton<SystemOpener>.Ins.GetUnSystemOpenTip(systemId));
                    }
                    else
                    {
                        TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("敬请期待"));
                    }
                }); 
            }
        }

        private void OnChildSwitch(int index, bool isOn, object d)
        {
            // Switch events from a child with no data are ignored.
            if (d == null)
            {
                return;
            }

            var systemId = (int)d;
            // Turning on the tab that is already current does nothing, so its view is not opened a
            // second time.
            if (systemId == curSystemId && isOn)
            {
                return;
            }

            // Only an on event updates curSystemId. Off events pass false to the same handler,
            // which closes that tab's view.
            if (isOn)
            {
                curSystemId = systemId;
            }

            switch (systemId)
            {
                case TrainSystemId:
                    OnBtnTrain(isOn);
                    break;
                case TalentSystemId:
                    OnBtnTalent(isOn);
                    break;
                case SkillSystemId:
                    OnBtnSkill(isOn);
                    break;
                case SpiritSystemId:
                    OnBtnSpirit(isOn);
                    break;
                case OrnamentToggleId:
                    TipsUtils.OpenTips("暂未开启");
                    break;
            }
        }

        private void OnBtnTrain(bool succ)
        {
            if (succ)
            {
                // The train view hides the backdrop and the top bar, and its off branch shows them
                // again. If the bar stayed hidden, the help button would be out of reach on other
                // tabs.
                GameObjectUtil.SetActive(component.di, false);
                GameObjectUtil.SetActive(component.topContainer, false);
                component.group_Txt.text = Singleton<Lang>.Ins.Get("训练");
                Singleton<ViewManager>.Ins.Open<TrainView>(RootType, component.tabInfo.transform);
            }
            else
            {
                GameObjectUtil.SetActive(component.di, true);
                GameObjectUtil.SetActive(component.topContainer, true);
                Singleton<ViewManager>.Ins.Close<TrainView>();
            }
        }

        private void OnBtnTalent(bool succ)
        {
            if (succ)
            {
                component.group_Txt.text = Singleton<Lang>.Ins.Get("天赋");
                Singleton<ViewManager>.Ins.Open<TalentView>(RootType, component.tabInfo.transform);
            }
            else
            {
                Singleton<ViewManager>.Ins.Close<TalentView>();
            }
        }

        private void OnBtnSkill(bool succ)
        {
            if (succ)
            {
                component.group_Txt.text = Singleton<Lang>.Ins.Get("技能");
                Singleton<ViewManager>.Ins.Open<SkillGrowView>(RootType, component.tabInfo.transform);
                // The skill and pet views both hide the bottom background and show it again when
                // they close.
                GameObjectUtil.SetActive(component.bg.gameObject, false);
            }
            else
            {
                Singleton<ViewManager>.Ins.Close<SkillGrowView>();
                GameObjectUtil.SetActive(component.bg.gameObject, true);
            }
        }

        private void OnBtnSpirit(bool succ)
        {
            if (succ)
            {
                component.group_Txt.text = Singleton<Lang>.Ins.Get("宠物");
                Singleton<ViewManager>.Ins.Open<PetView>(RootType, component.tabInfo.transform);
                GameObjectUtil.SetActive(component.bg.gameObject, false);
            }
            else
            {
                Singleton<ViewManager>.Ins.Close<PetView>();
                GameObjectUtil.SetActive(component.bg.gameObject, true);
            }
        }

        private void OnViewChange(object data)
        {
            int state = (int)data;
            // The hub's own id is ignored, so selecting the grow-up entry again leaves it open.
            if (state == GrowUpSystemId)
            {
                return;
            }

            // Any other id (another system) clears CloseAC before closing. The main entry value
            // -1, sent by the mask, closes with CloseAC kept.
            if (state != MainBotMain)
            {
                CloseAC = null;
            }

            Close();
        }

        private void OnOpenRulePop()
        {
            // Picks the rule page from the current tab. If no case matches, for example -1, no
            // pop-up opens.
            switch (curSystemId)
            {
                case TrainSystemId:
                    TipsUtils.OpenCommonRulePop((int)RuleType.TrainDungeon);
                    break;
                case TalentSystemId:
                    TipsUtils.OpenCommonRulePop((int)RuleType.Talent);
                    break;
                case SkillSystemId:
                    TipsUtils.OpenCommonRulePop((int)RuleType.HeroSkill);
                    break;
                case SpiritSystemId:
                    TipsUtils.OpenCommonRulePop((int)RuleType.Pet);
                    break;
                case OrnamentSystemId:
                    TipsUtils.OpenCommonRulePop((int)RuleType.TreasureSystem);
                    break;
            }
        }
    }
}
