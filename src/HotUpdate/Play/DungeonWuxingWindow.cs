/*
 * A full-screen window lists five dungeon entries and opens an entry window for whichever one is
 * clicked. OnInited wraps the loaded view in a DungeonWuxingComponent and wires the click
 * handlers. The entries are then filled from the dungeon info with id 13, both when the window is
 * shown and whenever the daily reset event fires. Five markers under id 42 are bound to the
 * component's hd1 to hd5 objects while registered and released symmetrically.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class DungeonWuxingWindow : DoWindow
    {
        /// <summary>
        /// Null until OnInited runs, so every member that touches the view relies on initialisation
        /// having happened first.
        /// </summary>
        private DungeonWuxingComponent component;

        public DungeonWuxingWindow()
        {
            LoadViewPrefab("Dungeon/DungeonWuxing.prefab");
        }

        public void Refresh()
        {
            OnLoadDungeonPage();
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // The whole window root serves as the main area rather than a child container.
            areas.Add(AreaType.MainArea, RectTransform);
        }

        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;
            // The component is built over the loaded view's Transform, so the prefab must already
            // be loaded from the constructor.
            component = new DungeonWuxingComponent(Transform);
            InitClickEvent();
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
        }

        protected override void OnShow()
        {
            base.OnShow();
            OnLoadDungeonPage();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // The same method-group delegate is removed in OnUnRegister; both sides must name
            // DungeonDailyUpdate, or the removal would not match this subscription.
            Singleton<EventModule>.Ins.WatchEvent(EventId.DailyReset_Hero, DungeonDailyUpdate);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.DailyReset_Hero, DungeonDailyUpdate);
        }

        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
            // Sub-ids 1 to 5 pair with hd1 to hd5 in order, and OnUnRegisterHD must release
            // exactly the same id and object pairs.
            Singleton<HDManager>.Ins.RegisterMultHD(HDManager.GetHDID(42L, 1L), component.hd1.gameObject);
            Singleton<HDManager>.Ins.RegisterMultHD(HDManager.GetHDID(42L, 2L), component.hd2.gameObject);
            Singleton<HDManager>.Ins.RegisterMultHD(HDManager.GetHDID(42L, 3L), component.hd3.gameObject);
            Singleton<HDManager>.Ins.RegisterMultHD(HDManager.GetHDID(42L, 4L), component.hd4.gameObject);
            Singleton<HDManager>.Ins.RegisterMultHD(HDManager.GetHDID(42L, 5L), component.hd5.gameObject);
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
            Singleton<HDManager>.Ins.ReleaseMultHD(HDManager.GetHDID(42L, 1L), component.hd1.gameObject);
            Singleton<HDManager>.Ins.ReleaseMultHD(HDManager.GetHDID(42L, 2L), component.hd2.gameObject);
            Singleton<HDManager>.Ins.ReleaseMultHD(HDManager.GetHDID(42L, 3L), component.hd3.gameObject);
            Singleton<HDManager>.Ins.ReleaseMultHD(HDManager.GetHDID(42L, 4L), component.hd4.gameObject);
            Singleton<HDManager>.Ins.ReleaseMultHD(HDManager.GetHDID(42L, 5L), component.hd5.gameObject);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.group_Txt.text = Singleton<Lang>.Ins.Get("五行洞窟");
        }

        private void InitClickEvent()
        {
            component.help_Btn.OnClickEvent = OnOpenRulePop;
            component.quitBtn.OnClickEvent = Close;
            // These use += while the buttons above use plain assignment, so each extra call to
            // InitClickEvent would stack another handler on the icons.
            component.icon1.OnClickEvent += delegate
            {
                OnOpenEnterWind(1);
            };
            component.icon2.OnClickEvent += delegate
            {
                OnOpenEnterWind(2);
            };
            component.icon3.OnClickEvent += delegate
            {
                OnOpenEnterWind(3);
            };
            component.icon4.OnClickEvent += delegate
            {
                OnOpenEnterWind(4);
            };
            component.icon5.OnClickEvent += delegate
            {
                OnOpenEnterWind(5);
            };
        }

        private void OnLoadDungeonPage()
        {
            var dungeonInfo = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<WuxingDungeonInfo>(13);
            // Children are matched to infos by position, starting at 1, so the third child of
            // wuxingGroup shows GetWuxingInfo(3) and reordering children changes the mapping.
            int num = 1;
            foreach (Transform item in component.wuxingGroup.transform)
            {
                OnLoadWuxingItem(item, dungeonInfo.GetWuxingInfo(num));
                num++;
            }
        }

        private void OnLoadWuxingItem(Transform transform, WuxingInfo wuxingInfo)
        {
            // This local shadows the component field within this method.
            Text component = transform.transform.Find("FreeTxt").GetComponent<Text>();
            transform.transform.Find("Name").GetComponent<Text>().text = Singleton<Lang>.Ins.DBGet(wuxingInfo.db.name);
            // The target image is found by a name built from the info's type, for example type 2
            // gives "Icon2".
            LoadTex2d(UIAssetDefine.AtLoadDungeon + wuxingInfo.db.enterBtnIcon, transform.Find("Icon" + wuxingInfo.type).GetComponent<Image>());
            // Every entry is shown as free, with the cost and advert parts hidden.
            GameObjectUtil.SetActive(transform.transform.Find("Cost").gameObject, false);
            GameObjectUtil.SetActive(transform.transform.Find("FreeTxt").gameObject, true);
            GameObjectUtil.SetActive(transform.transform.Find("Advert").gameObject, false);
            // The level is formatted into the stage text, and ?? keeps the text non-null if the
            // lookup returns null.
            component.text = Singleton<Lang>.Ins.Get("{0}阶段", wuxingInfo.level) ?? "";
        }

        private void DungeonDailyUpdate(object data)
        {
            Refresh();
        }

        private void OnOpenEnterWind(int type)
        {
            // The clicked entry number, 1 to 5, is passed as the opening argument of the enter
            // window.
            Singleton<WindowManager>.Ins.Open<DungeonWuxingEnterWindow>(UIRootType.UI, type);
        }

        private void OnOpenRulePop()
        {
            TipsUtils.OpenCommonRulePop(37);
        }

        private void OpenItemPop(int itemId)
        {
            TipsUtils.OpenCommonItemPop(itemId);
        }
    }
}
