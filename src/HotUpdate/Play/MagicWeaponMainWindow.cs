/*
 * Full-screen window with three tabs (owned weapons, library and fetters), each hosting a child
 * view opened under tabInfo. InitCom tags the three toggles with system ids 1012 to 1014, and
 * OnSwitchBtn turns each toggle change into opening or closing the matching view, tracking the
 * active id in curSystemId. OnRegisterHD and OnUnRegister bind and release each toggle's "HD"
 * child against the HD id of its system id. SwitchView slides the background down and selects the
 * first tab. DoClose turns every toggle off and resets curSystemId.
 */
using System.Collections.Generic;
using AOT;
using DG.Tweening;
using UnityEngine;

namespace HotUpdate.Play
{
    public class MagicWeaponMainWindow : DoWindow
    {
        private MagicWeaponMainComponent component;
        private UIExtern.SliderToggleGroupEX labelToggleGroup;
        /// <summary>
        /// A value of -1 means no tab is active. DoClose resets it so that, after the window
        /// reopens, turning a tab on again is not dropped by the same-id check in OnSwitchBtn.
        /// </summary>
        private int curSystemId = -1;

        public MagicWeaponMainWindow()
        {
            LoadViewPrefab("MagicWeapon/MagicWeaponMain.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // call_btn is hidden at once here and hidden again by HideCallPage when its tween
            // ends.
            HideCallPage();
            GameObjectUtil.SetActive(component.call_btn, false);
            // Selects the first tab, which InitCom tags with 1012, the owned-weapons view.
            labelToggleGroup.childs[0].isOn = true;
        }
        
        protected override void OnInited()
        {
            base.OnInited();

            IsFullScreen = true;
            component = new MagicWeaponMainComponent(Transform);
            InitCom();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.txt.text = Singleton<Lang>.Ins.Get("我的法宝");
            component.Toggle2TxtT.text = Singleton<Lang>.Ins.Get("法宝库");
            component.Toggle3TxtT.text = Singleton<Lang>.Ins.Get("法宝羁绊");
            component.call_txt.text = Singleton<Lang>.Ins.Get("法宝召唤");
        }
        
        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
            // Each toggle's data must already hold the int id set in InitCom, because unboxing
            // null to int throws.
            for (var i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                var hdGo = labelToggleGroup.childs[i].transform.Find("HD").gameObject;
                int magicWeaponId = (int)labelToggleGroup.childs[i].data;
                Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID(magicWeaponId), hdGo);
            }
        }
        protected override void OnUnRegister()
        {
            // Releases the same HD id and object pairs that OnRegisterHD registered, before the
            // base unregister runs.
            for (var i = 0; i < labelToggleGroup.childs.Count; i++)
            {
                var hdGo = labelToggleGroup.childs[i].transform.Find("HD").gameObject;
                int magicWeaponId = (int)labelToggleGroup.childs[i].data;
                Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID(magicWeaponId), hdGo);
            }
            base.OnUnRegister();
        }
        
        protected override void DoClose()
        {
            // All toggles are switched off before the base close, so the next SwitchView starts
            // with no tab selected.
            UIExtern.ToggleGroupExtend.SetAllToggleExOff(labelToggleGroup);
            curSystemId = -1;
            base.DoClose();
        }
        
        private void InitCom()
        {
            labelToggleGroup = component.labelBtn_ToggleGroup.GetComponent<UIExtern.SliderToggleGroupEX>();
            labelToggleGroup.onChildSwitch = OnSwitchBtn;
            // These three ids must match the case labels in OnSwitchBtn, and HDManager.GetHDID
            // uses them for the red-dot binding.
            labelToggleGroup.childs[0].data = 1012;
            labelToggleGroup.childs[1].data = 1013;
            labelToggleGroup.childs[2].data = 1014;
            component.help_Btn.OnClickEvent = OnOpenRuleTip;
            component.call_btn.OnClickEvent = OnOpenCall;
            component.closeBtn.OnClickEvent = Close;
        }
        
        private void OnSwitchBtn(int index, bool isOn, object d)
        {
            // Toggles with no data are ignored.
            if (d == null)
            {
                return;
            }
            int systemId = (int)d;
            // Turning on the tab that is already active does nothing. Off events always pass
            // through; they leave curSystemId unchanged and only close the view for their id.
            if (systemId == curSystemId && isOn)
            {
                return;
            }
            if (isOn)
            {
                curSystemId = systemId;
            }
            // An id with no matching case opens nothing, although curSystemId has already been set
            // for an on event.
            switch (systemId)
            {
                case 1012:
                    OpenMagicWeaponBagView(isOn);
                    break;
                case 1013:
                    OpenMagicWeaponIllustrationView(isOn);
                    break;
                case 1014:
                    OpenMagicWeaponFetterView(isOn);
                    break;
            }
        }
        
        private void OpenMagicWeaponIllustrationView(bool isOn)
        {
            if (isOn)
            {
                component.group_Txt.text = Singleton<Lang>.Ins.Get("法宝库");
                Singleton<ViewManager>.Ins.Open<MagicWeaponIllustrationView>(RootType, component.tabInfo.transform);
            }
            else
            {
                Singleton<ViewManager>.Ins.Close<MagicWeaponIllustrationView>();
            }
        }
        
        private void OpenMagicWeaponBagView(bool isOn)
        {
            if (isOn)
            {
                component.group_Txt.text = Singleton<Lang>.Ins.Get("我的法宝");
                Singleton<ViewManager>.Ins.Open<MagicWeaponBagView>(RootType, component.tabInfo.transform);
            }
            else
            {
                Singleton<ViewManager>.Ins.Close<MagicWeaponBagView>();
            }
        }

        private void OpenMagicWeaponFetterView(bool isOn)
        {
            if (isOn)
            {
                component.group_Txt.text = Singleton<Lang>.Ins.Get("法宝羁绊");
                Singleton<ViewManager>.Ins.Open<MagicWeaponFetterView>(RootType, component.tabInfo.transform);
            }
            else
            {
                Singleton<ViewManager>.Ins.Close<MagicWeaponFetterView>();
            }
        }
        
        private void ShowCallPage()
        {
            GameObjectUtil.SetActive(component.call_btn, true);
            RectTransform rect = component.bg.GetComponent<RectTransform>();
            // Slides the background up to y 170 over 0.3 s. HideCallPage returns it to 112.5.
            DOTween.To(()=>rect.anchoredPosition,v=>rect.anchoredPosition=v, new Vector2(0f, 170f), 0.3f);
        }

        private void HideCallPage()
        {
            RectTransform rect = component.bg.GetComponent<RectTransform>();
            // call_btn is deactivated only in OnComplete, so it stays visible while the background
            // slides back.
            DOTween.To(()=>rect.anchoredPosition,v=>rect.anchoredPosition=v, new Vector2(0f, 112.5f), 0.3f).OnComplete(() =>
            {
                GameObjectUtil.SetActive(component.call_btn, false);
            });
        }
        
        private void OnOpenRuleTip()
        {
            TipsUtils.OpenCommonRulePop(RuleDescribeId.MAGIC_WEAPON);
        }
        
        private void OnOpenCall()
        {
            // Opens system 13 with the FA_BAO_CALL collect type, closes ActorMainWindow if it is
            // showing, and then closes this window.
            SystemId.Open(13, CollectType.FA_BAO_CALL);
            if (Singleton<WindowManager>.Ins.IsShowed<ActorMainWindow>())
            {
                Singleton<WindowManager>.Ins.Close<ActorMainWindow>(true);
            }
            Close();
        }
    }
}
