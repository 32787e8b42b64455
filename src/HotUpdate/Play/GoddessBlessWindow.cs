/*
 * Drives the goddess blessing screen: a full-screen window holding a character model, one
 * GoddessBlessItem per child of buff_group, a status image for each blessing type other than
 * Physical, and an auto-bless button that opens the shop privilege popup. OnInited builds the
 * component wrapper, buttons and items once. Each OnShow loads the model and refreshes everything,
 * and OnHide stops item timers, releases red dots and returns the model to UnitFactory. Blessing
 * open and close events carry a type and refresh only that item and its image. Each item reads
 * GoddessBlessData and the GoddessBlessDB row for its type and level, then shows either use
 * buttons or a countdown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// 女娲祝福窗口
    /// </summary>
    public class GoddessBlessWindow : DoWindow
    {
        private GoddessBlessComponent component;

        /// <summary>
        /// Children of normal_img, indexed by blessing type minus GoddessBlssType.Attack.
        /// </summary>
        private GameObject[] activeImgs;
        private GoddessBlessItem[] goddessBlessItems;
        private UIUnit unit;
        private CommodityInfo info;
        public GoddessBlessWindow()
        {
            IsFullScreen = true;
            LoadViewPrefab("GoddessBless/GoddessBless.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        protected override void OnInited()
        {
            base.OnInited();
            // The wrapper must exist before the calls below and before OnFixedLanguage, since they
            // all read its fields.
            component = new GoddessBlessComponent(Transform);
            BindBtn();
            InitActiveImgs();
            InitItems();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_txt.text = Lang.Ins.Get("女娲祝福");
            component.auto_txt.text = Lang.Ins.Get("自动祝福");
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.GoddessBless_Open, GoddessBlessUpdate);
            EventModule.Ins.WatchEvent(EventId.GoddessBless_Close, GoddessBlessUpdate);
            EventModule.Ins.WatchEvent(EventId.Shop_PrivilegeActive, OnShopPrivilegeActive);

        }


        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.GoddessBless_Open, GoddessBlessUpdate);
            EventModule.Ins.RemoveEvent(EventId.GoddessBless_Close, GoddessBlessUpdate);
            EventModule.Ins.RemoveEvent(EventId.Shop_PrivilegeActive, OnShopPrivilegeActive);
        }

        protected override void OnShow()
        {
            base.OnShow();
            // A new unit is taken on every show; OnHide releases it and sets unit to null, so
            // repeated shows do not stack models.
            RefreshModel();
            RefreshPrivilege();
            // -1 asks for every type to be refreshed.
            RefreshActiveImg(-1);
            RefreshItems();
        }

        protected override void OnHide()
        {
            base.OnHide();
            foreach (var item in goddessBlessItems)
            {
                // Stops each item's countdown timer and releases its red dot.
                item.Hide();
            }

            if (unit != null)
            {
                unit.Release();
                UnitFactory.Ins.Recover(unit);
                unit = null;
            }
        }

        private void InitActiveImgs()
        {
            activeImgs = new GameObject[component.normal_img.transform.childCount];
            for (int i = 0; i < activeImgs.Length; i++)
            {
                activeImgs[i] = component.normal_img.transform.GetChild(i).gameObject;
            }
        }

        private void RefreshActiveImg(int type)
        {
            // Physical has no status image, so events for it change nothing here.
            if (type == (int)GoddessBlssType.Physical)
            {
                return;
            }
            if (type == -1)
            {
                foreach (var item in ManagedSingleton<GoddessBlessData>.Ins.GetAllInfo().Values)
                {
                    if (item.Type != (int)GoddessBlssType.Physical)
                    {
                        // The image index is the type minus Attack, so the children of normal_img
                        // must be ordered by type starting from Attack.
                        GameObjectUtil.SetActive(activeImgs[item.Type - (int)GoddessBlssType.Attack], item.Opened);
                    }
                }
            }
            else
            {
                GoddessBlessInfo info = ManagedSingleton<GoddessBlessData>.Ins.GetInfo(type);
                GameObjectUtil.SetActive(activeImgs[info.Type - (int)GoddessBlssType.Attack], info.Opened);
            }
        }

        private void RefreshPrivilege()
        {
            // The auto button shows only when the player lacks the privilege and the shop offers a
            // commodity for it.
            GameObjectUtil.SetActive(component.auto_btn, !GlobalModule.SelfData.NvShenPrivilege && ManagedSingleton<ShopData>.Ins.GetPrivilegeCommdity(PrivilegeType.NvShenPrivilege) != null);
        }

        private void InitItems()
        {
            goddessBlessItems = new GoddessBlessItem[component.buff_group.transform.childCount];
            // Walks the children from last to first, giving child i-1 the type MaxTypeCount - i;
            // e.g. with MaxTypeCount 4 and 4 children, the last child gets type 0 and the first
            // gets type 3. The array is sized by child count and indexed by type, so MaxTypeCount
            // must equal the child count.
            for (int i = component.buff_group.transform.childCount; i > 0; i--)
            {
                Transform transform = component.buff_group.transform.GetChild(i - 1);
                // 最终需要的类型
                int type = ManagedSingleton<GoddessBlessData>.Ins.MaxTypeCount - i;
                goddessBlessItems[type] = new GoddessBlessItem(transform, type);
            }
        }

        private void RefreshItems()
        {
            for (int i = 0; i < goddessBlessItems.Length; i++)
            {
                goddessBlessItems[i].Show();
                goddessBlessItems[i].Refresh();
            }
        }

        private void RefreshModel()
        {
            int unitId = 110001;

            unit = UnitFactory.Ins.Take<UIUnit>(15);
            unit.SetParent(component.model_parent.transform);
            unit.LoadUnitMode(unitId);

            unit.doShow = true;
            unit.Body.SetPostion(new Vector3(7, -536, 400), false);
            unit.Body.Scale = 5f;
            unit.Body.SetActive(true);
        }

        private void BindBtn()
        {
            component.rule_btn.OnClickEvent = OnBtnRule;
            component.auto_btn.OnClickEvent = OnBtnAuto;
            component.quit_btn.OnClickEvent = Close;
        }
        private void OnBtnRule()
        {
            TipsUtils.OpenCommonRulePop(60);
        }

        private void OnBtnAuto()
        {
            if (SystemOpener.Ins.IsOpened(SystemId.SHOP) == false)
            {
                TipsUtils.OpenTips(SystemOpener.Ins.GetUnSystemOpenTip(SystemId.SHOP));
                return;
            }
            WindowManager.Ins.Open<ShopNvShenPopWindow>(UIRootType.PopUI, info);
        }

        private void GoddessBlessUpdate(object data)
        {
            // The event data must be a boxed int type; it is also the index into
            // goddessBlessItems.
            int type = (int)data;
            RefreshActiveImg(type);
            goddessBlessItems[type].Refresh();
        }

        private void OnShopPrivilegeActive(object data)
        {
            // Privilege events for other types are ignored.
            if ((PrivilegeType)data == PrivilegeType.NvShenPrivilege)
            {
                RefreshPrivilege();
            }
        }
    }

    /// <summary>
    /// 女娲祝福的每一项
    /// </summary>
    public class GoddessBlessItem
    {
        // 填充框
        private GameObject fill_img;
        // 激活蒙版
        private GameObject active_img;
        // 广告使用按钮
        private S3Button ad_use_btn;
        // 广告使用的文本
        private Text ad_use_txt;
        // 使用按钮
        private S3Button use_btn;
        // 使用的文本
        private Text use_txt;
        // 替换的红点
        private GameObject HD;
        // 倒计时背景
        private GameObject count_down_bg;
        // 倒计时
        private Text count_down_txt;
        // 标签文本
        private Text desc_txt;
        // 增长文本
        private Text add_txt;
        // 经验条
        private Image bar;
        // 经验条的文本
        private Text bar_txt;

        // 是第几个
        private int type;
        // 所有的数据
        private GoddessBlessInfo info;
        /// <summary>
        /// Config row for the current type and level, reloaded by Refresh; the click handlers read
        /// it and info, so Refresh must run before any click.
        /// </summary>
        private GoddessBlessDB db;

        /// <summary>
        /// Seconds left on the active blessing, counted down once per tick.
        /// </summary>
        private float countDownTime;
        /// <summary>
        /// 间隔时间
        /// </summary>
        private const float INTERVAL_TIME = 1;
        /// <summary>
        /// The ad button, use button, red dot and countdown may be missing from the prefab, so each
        /// use of them is guarded.
        /// </summary>
        public GoddessBlessItem(Transform transform, int type)
        {
            this.type = type;

            FindComponent(transform);
            BindBtn();
            if (ad_use_txt)
                ad_use_txt.text = Lang.Ins.Get("启用");
            if (use_txt)
                use_txt.text = Lang.Ins.Get("启用");
        }

        public void Show()
        {
            if (HD)
            {
                // The red-dot id combines the GoddessBless node with this item's type, so each
                // item has its own dot.
                HDManager.Ins.RegisterHD(HDManager.GetHDID((long)HDTreeNodeDefine.GoddessBless, type), HD);
            }
        }

        public void Hide()
        {
            Timer.Clear(OnTimerCountDown);
            if (HD)
            {
                HDManager.Ins.ReleaseHD(HDManager.GetHDID((long)HDTreeNodeDefine.GoddessBless, type),false);
            }
        }

        public void Refresh()
        {
            info = ManagedSingleton<GoddessBlessData>.Ins.GetInfo(type);
            db = DB.Get<GoddessBlessDB>(DBId.GetId(type, info.Level));
            
            bool active = info.Opened;

            // An opened blessing hides both buttons and shows the countdown when the prefab has
            // one.
            if (active)
            {
                GameObjectUtil.SetActive(ad_use_btn, false);
                GameObjectUtil.SetActive(use_btn, false);
                if (count_down_bg)
                {
                    GameObjectUtil.SetActive(count_down_bg, true);
                    // EndTime and ServerTime.Ins.Time are taken as milliseconds; e.g. 90000 ms
                    // remaining gives 90 s, shown as "01:30".
                    countDownTime = (info.EndTime - ServerTime.Ins.Time) / 1000f;
                    SetCountDown();
                    Timer.Loop(INTERVAL_TIME, OnTimerCountDown);
                }
            }
            else
            {
                // A closed blessing with EndTime 0 offers the direct use button; a non-zero
                // EndTime offers the advert button.
                if (info.EndTime == 0)
                {
                    GameObjectUtil.SetActive(ad_use_btn, false);
                    GameObjectUtil.SetActive(use_btn, true);
                }
                else
                {
                    GameObjectUtil.SetActive(ad_use_btn, true);
                    GameObjectUtil.SetActive(use_btn, false);
                }
                GameObjectUtil.SetActive(count_down_bg, false);
                Timer.Clear(OnTimerCountDown);
            }

            GameObjectUtil.SetActive(fill_img, active);
            GameObjectUtil.SetActive(active_img, active);

            // Only the first attribute of the row is displayed.
            KeyValuePair<int, BigInt> kvp = db.ATTR_AttributeStruct.First();
            desc_txt.text = string.Format("{0}Lv. {1}", AttrUtils.GetAttrName(kvp.Key), info.Level);
            add_txt.text = AttrUtils.GetAttrValueStr(kvp.Key, kvp.Value);

            if (info.MaxLevel)
            {
                bar.fillAmount = 1;
                bar_txt.text = Lang.Ins.Get("最大等级");
            }
            else
            {
                // The float cast keeps the ratio fractional; e.g. Exp 30 with needExp 120 fills
                // 0.25 and shows "30/120".
                bar.fillAmount = (float)info.Exp / db.needExp;
                bar_txt.text = string.Format("{0}/{1}", info.Exp, db.needExp);
            }
        }

        private void FindComponent(Transform trans)
        {
            // These children are looked up without a null guard, so the prefab must have them;
            // optional ones use ?. instead.
            fill_img = trans.Find("fill_img").gameObject;
            active_img = trans.Find("active_img").gameObject;

            ad_use_btn = trans.Find("ad_use_btn")?.GetComponent<S3Button>();
            ad_use_txt = ad_use_btn?.transform.Find("ad_use_txt").GetComponent<Text>();

            use_btn = trans.Find("use_btn")?.GetComponent<S3Button>();
            use_txt = use_btn?.transform.Find("use_txt").GetComponent<Text>();

            HD = trans.Find("HD")?.gameObject;

            count_down_bg = trans.Find("count_down_bg")?.gameObject;
            count_down_txt = count_down_bg?.transform.Find("count_down_txt").GetComponent<Text>();

            desc_txt = trans.Find("sign_img/desc_txt").GetComponent<Text>();
            add_txt = trans.Find("sign_img/add_txt").GetComponent<Text>();

            bar = trans.Find("progress_bar/bar").GetComponent<Image>();
            bar_txt = trans.Find("progress_bar/bar_txt").GetComponent<Text>();
        }


        /// <summary>
        /// 倒计时的回调
        /// </summary>
        private void OnTimerCountDown()
        {
            // One second is removed per tick to match INTERVAL_TIME of 1; reaching zero hides the
            // countdown and stops the timer.
            countDownTime--;
            if (countDownTime <= 0)
            {
                GameObjectUtil.SetActive(count_down_bg, false);
                Timer.Clear(OnTimerCountDown);
                return;
            }
            SetCountDown();
        }

        private void SetCountDown()
        {
            TimeSpan ts = TimeSpan.FromSeconds(countDownTime);
            // Only minutes and seconds are shown, so hours drop out; e.g. 3700 s shows "01:40".
            count_down_txt.text = String.Format("{0:D2}:{1:D2}", ts.Minutes, ts.Seconds);
        }

        private void BindBtn()
        {
            if (ad_use_btn)
                ad_use_btn.OnClickEvent = OnBtnAdUse;
            if (use_btn)
                use_btn.OnClickEvent = OnBtnUse;
        }

        private void OnBtnAdUse()
        {
            // The checks run in order: already opened, no advert configured (adId 0), then the
            // watch limit, where maxCount 0 means no limit.
            if (info.Opened)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("该祝福已经生效"));
                return;
            }
            if (db.adId == 0)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("暂时没有广告播出，请稍后再试"));
                return;
            }
            AdvertInfo advertInfo = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(db.adId);
            if (advertInfo.maxCount != 0 && advertInfo.maxCount <= advertInfo.useCount)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("今日广告次数已用尽，请明日再来"));
                return;
            }
            // The blessing type is passed along with the advert id.
            ManagedSingleton<AdvertModule>.Ins.WatchAdvert(db.adId, type);
        }

        private void OnBtnUse()
        {
            if (info.Opened)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("该祝福已经生效"));
                return;
            }
            // Sends the open request for this type.
            BaseRequester<GoddessBlessRequester>.Ins.Open(type);
        }
    }
}
