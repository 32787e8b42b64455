/*
 * Drives one entry in the dungeon list. The constructor wraps the given transform in a
 * DungeonItemComponent and hooks its button. SetData then fixes the dungeon type, fills in the
 * static art and name, looks up the live dungeon info and draws the status line. It also
 * subscribes to the daily-reset and dungeon-refresh events and registers the entry with
 * SystemOpener. Drawing branches on the type into material, Wuxing, climb or boss handlers, and
 * each casts the shared dungeonInfo field to its own info class. A click checks whether the
 * dungeon's system is open and then opens the window for that type, and Clear undoes what SetData
 * subscribed.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class DungeonItem
    {
        private DungeonItemComponent component;
        /// <summary>
        /// color1 is the normal grey status colour, and color2 is the reddish tint used once the
        /// daily challenge cap is reached.
        /// </summary>
        private Color color1 = new Color(0.32f, 0.30f, 0.30f);
        private Color color2 = new Color(0.78f, 0.28f, 0.20f);
        private IDungeonInfo dungeonInfo;
        /// <summary>
        /// Set from DungeonSortDB in SetData. It picks the render and click branches, names the
        /// GameObject and is the key for the system id.
        /// </summary>
        private int type;
        private BaseView view = null;

        public DungeonItem(Transform transform, BaseView view)
        {
            this.view = view;
            this.component = new DungeonItemComponent(transform);
            GameObjectUtil.SetActive(transform.gameObject, true);
            // The button is hooked once here, but OnClickEvent reads type and dungeonInfo when the
            // click happens, so a click only makes sense after SetData.
            component.mTransform.GetComponent<S3Button>().OnClickEvent = OnClickEvent;
        }

        /// <summary>
        /// Order matters here. type must be set before InitCom names the object with it and before
        /// the info lookup. Register comes last and subscribes again on every call, so each SetData
        /// should be paired with a Clear before the item is reused.
        /// </summary>
        public void SetData(DungeonSortDB db)
        {
            type = db.type;
            InitCom(db);
            dungeonInfo = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo(type);
            SetDungeonData();
            Register();
        }

        public void Clear()
        {
            UnRegister();
        }

        public void SetActive(bool active)
        {
            GameObjectUtil.SetActive(component.mTransform.gameObject, active);
        }

        private void InitCom(DungeonSortDB db)
        {
            // All three status widgets start hidden, and the per-type render below re-enables only
            // the one it needs.
            GameObjectUtil.SetActive(component.freeTxt.gameObject, false);
            GameObjectUtil.SetActive(component.costIcon.gameObject, false);
            GameObjectUtil.SetActive(component.advertIcon.gameObject, false);
            component.mTransform.name = "DungeonItem" + type;
            component.name.text = Singleton<Lang>.Ins.DBGet(db.name);
            view.LoadTex2d(UIAssetDefine.AtLoadDungeon + db.bg, component.bg);
            // The icon is optional: a null or empty db.icon hides the image and skips the texture
            // load.
            GameObjectUtil.SetActive(component.icon, !string.IsNullOrEmpty(db.icon));
            if (!string.IsNullOrEmpty(db.icon))
                view.LoadTex2d(UIAssetDefine.AtLoadDungeon + db.icon, component.icon);
            view.LoadTex2d("AtLoad/" + db.prizeIcon, component.prizeIcon);
        }

        private void Register()
        {
            Singleton<EventModule>.Ins.WatchEvent(EventId.DailyReset_Hero, DungeonDailyUpdate);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Dungenon_Freshed, OnDungenonFreshed);
            Singleton<SystemOpener>.Ins.RegisterSystemEnter(
                ManagedSingleton<DungeonModule>.Ins.GetDungeonSystemId(type),
                component.mTransform.gameObject);
            // Registering also takes any gray state off the icon.
            FunctionExtensions.Gray(component.icon, false);
        }

        private void UnRegister()
        {
            Singleton<EventModule>.Ins.RemoveEvent(EventId.DailyReset_Hero, DungeonDailyUpdate);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Dungenon_Freshed, OnDungenonFreshed);
            // Releases with the same system id used in Register, recomputed from type.
            Singleton<SystemOpener>.Ins.ReleaseSystemEnter(ManagedSingleton<DungeonModule>.Ins.GetDungeonSystemId(type));
        }

        private void SetDungeonData()
        {
            // With no info for this type the method returns before touching the widgets, so they
            // keep whatever state they had.
            if (dungeonInfo == null)
                return;
            // The widgets are hidden again here because this method also runs from the event
            // handlers after the first render.
            GameObjectUtil.SetActive(component.freeTxt.gameObject, false);
            GameObjectUtil.SetActive(component.costIcon.gameObject, false);
            GameObjectUtil.SetActive(component.advertIcon.gameObject, false);
            // Types not listed here leave all three widgets hidden. Esoterica shares the material
            // rendering, and Legion shares the boss rendering.
            switch (type)
            {
                case DungeonType.InfiniteWealth:
                case DungeonType.InfiniteFire:
                case DungeonType.Equipment:
                case DungeonType.Discipline:
                case DungeonType.InfiniteSales:
                case DungeonType.InfiniteWind:
                    SetMaterialDungeonData();
                    break;
                case DungeonType.Wuxing:
                    SetWuxingDungeonData();
                    break;
                case DungeonType.Climb:
                    SetClimbDungeonData();
                    break;
                case DungeonType.Boss:
                    SetBossDungeonData();
                    break;
                case DungeonType.Legion:
                    SetBossDungeonData();
                    break;
                case DungeonType.Esoterica:
                    SetMaterialDungeonData();
                    break;
            }
        }

        /// <summary>
        /// Picks one of three states in this order: daily cap reached, free attempts left, or else
        /// either an advert offer or the cost item count.
        /// </summary>
        private void SetMaterialDungeonData()
        {
            MaterialDungeonInfo info = dungeonInfo as MaterialDungeonInfo;
            // A BaseChallengeMax of 0 means there is no cap. Example: max 5 with challengeTimes 5
            // shows the cap text in color2.
            if (info.db.BaseChallengeMax != 0 && info.challengeTimes >= info.db.BaseChallengeMax)
            {
                GameObjectUtil.SetActive(component.freeTxt.gameObject, true);
                component.freeTxt.text = Singleton<Lang>.Ins.Get("今日已达上限");
                component.freeTxt.color = color2;
                return;
            }

            if (info.times > 0)
            {
                GameObjectUtil.SetActive(component.freeTxt.gameObject, true);
                // Example: times 3, BaseAddMax 3 and BaseFree 2 give the label, then "3/" and a 2
                // tinted #C74834. With times below BaseAddMax the tint is #524E4E.
                var color = info.times >= info.db.BaseAddMax ? "#C74834" : "#524E4E";
                component.freeTxt.text =
                    string.Format("{0}{1}/<color={2}>{3}</color>",
                        Singleton<Lang>.Ins.Get("剩余免费次数"), info.times, color, info.db.BaseFree);
                component.freeTxt.color = color1;
                return;
            }

            var advertSpareCount = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(info.db.BaseAdId);

            // The advert is offered only when the bag holds fewer than costNum of the cost item
            // and an advert record has uses left; a maxCount of 0 passes whatever useCount is.
            // Example: 0 items, costNum 1, maxCount 3 and useCount 1 show the advert as
            // surplusCount/3.
            if (ManagedSingleton<BagData>.Ins.GetBagItemCount(info.costId) < info.costNum && advertSpareCount != null &&
                (advertSpareCount.maxCount == 0 || advertSpareCount.maxCount - advertSpareCount.useCount > 0))
            {
                GameObjectUtil.SetActive(component.advertIcon.gameObject, true);
                component.advertNum.text = string.Format("{0}/{1}", advertSpareCount.surplusCount,
                    advertSpareCount.maxCount);
            }
            else
            {
                // Otherwise the cost item icon and the bag count are shown, even when that count
                // is below costNum.
                GameObjectUtil.SetActive(component.costIcon.gameObject, true);
                view?.LoadTex2d(
                    UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(info.costId).icon,
                    component.costIcon);
                component.costNum.text = string.Format("{0}", ManagedSingleton<BagData>.Ins.GetBagItemCount(info.costId));
            }
        }

        /// <summary>
        /// Shows the entry with the highest level among wuxingInfos. Because the test is strict,
        /// the earliest entry in enumeration order wins on equal levels. An empty dictionary leaves
        /// the text hidden but still sets its colour.
        /// </summary>
        private void SetWuxingDungeonData()
        {
            WuxingDungeonInfo info = dungeonInfo as WuxingDungeonInfo;
            int lastLv = -1;
            foreach (var wuxingInfo in info.wuxingInfos.Values)
            {
                if (wuxingInfo.level > lastLv)
                {
                    GameObjectUtil.SetActive(component.freeTxt.gameObject, true);
                    component.freeTxt.text = Singleton<Lang>.Ins.DBGet(wuxingInfo.db.name) + ":" +
                                             Singleton<Lang>.Ins.Get("{0}阶段", wuxingInfo.level);
                    lastLv = wuxingInfo.level;
                }
            }

            component.freeTxt.color = color1;
        }

        private void SetClimbDungeonData()
        {
            ClimbDungeonInfo info = dungeonInfo as ClimbDungeonInfo;
            GameObjectUtil.SetActive(component.freeTxt.gameObject, true);
            // Example: challengeMax 3 with challengeTimes 3 shows the cap text in color2. A
            // challengeMax of 0 never caps and shows the current Layer.
            if (info.db.challengeMax != 0 && info.challengeTimes >= info.db.challengeMax)
            {
                component.freeTxt.text = Singleton<Lang>.Ins.Get("今日已达上限");
                component.freeTxt.color = color2;
            }
            else
            {
                component.freeTxt.text = string.Format(Singleton<Lang>.Ins.Get("第{0}层"), info.Layer);
                component.freeTxt.color = color1;
            }
        }

        /// <summary>
        /// Same three-state flow as the material version, with these differences: DungeonType.Boss
        /// never takes the advert path, only other types routed here such as Legion do. The advert
        /// also needs maxCount - useCount above 0 with no special case for 0. The cost count is
        /// coloured by stock.
        /// </summary>
        public void SetBossDungeonData()
        {
            var info = dungeonInfo as BossDungeonInfoBase;
            if (info.db.BaseChallengeMax != 0 && info.challengeTimes >= info.db.BaseChallengeMax)
            {
                GameObjectUtil.SetActive(component.freeTxt.gameObject, true);
                component.freeTxt.text = Singleton<Lang>.Ins.Get("今日已达上限");
                component.freeTxt.color = color2;
                return;
            }

            if (info.times > 0)
            {
                GameObjectUtil.SetActive(component.freeTxt.gameObject, true);
                var color = info.times >= info.db.BaseAddMax ? "#C74834" : "#524E4E";
                component.freeTxt.text =
                    string.Format("{0}{1}/<color={2}>{3}</color>",
                        Singleton<Lang>.Ins.Get("剩余免费次数"), info.times, color, info.db.BaseFree);
                component.freeTxt.color = color1;
                return;
            }

            var costNum = ManagedSingleton<BagData>.Ins.GetBagItemCount(info.costId);
            var advertSpareCount = ManagedSingleton<AdvertData>.Ins.GetAdvertInfoById(info.db.BaseAdId);
            if (dungeonInfo.Type != DungeonType.Boss && costNum < info.costNum && advertSpareCount != null &&
                advertSpareCount.maxCount - advertSpareCount.useCount > 0)
            {
                GameObjectUtil.SetActive(component.advertIcon.gameObject, true);
                component.advertNum.text = string.Format("{0}/{1}", advertSpareCount.surplusCount,
                    advertSpareCount.maxCount);
            }
            else
            {
                GameObjectUtil.SetActive(component.costIcon.gameObject, true);
                view?.LoadTex2d(
                    UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(info.costId).icon,
                    component.costIcon);
                component.costNum.text = string.Format("{0}", costNum);
                // The grey tint is used when the bag holds at least costNum, red otherwise.
                // Example: costNum 2 with 1 in the bag shows 1 in red.
                component.costNum.color = costNum >= info.costNum ? new Color(0.32f, 0.30f, 0.30f) : Color.red;
            }
        }

        /// <summary>
        /// The daily reset re-renders from the dungeonInfo reference fetched in SetData; the info
        /// is not looked up again.
        /// </summary>
        private void DungeonDailyUpdate(object data)
        {
            SetDungeonData();
        }

        private void OnClickEvent()
        {
            // A locked system shows SystemOpener's tip instead of opening anything.
            var id = ManagedSingleton<DungeonModule>.Ins.GetDungeonSystemId(type);
            if (!Singleton<SystemOpener>.Ins.IsOpened(id))
            {
                TipsUtils.OpenTips(Singleton<SystemOpener>.Ins.GetUnSystemOpenTip(id));
                return;
            }
            // Material types pass the type to DungeonPageWindow, Boss and Legion pass the info
            // object, and Wuxing and Climb open with no arguments.
            switch (type)
            {
                case DungeonType.InfiniteWealth:
                case DungeonType.InfiniteFire:
                case DungeonType.Equipment:
                case DungeonType.Discipline:
                case DungeonType.InfiniteSales:
                case DungeonType.InfiniteWind:
                case DungeonType.Esoterica:
                    Singleton<WindowManager>.Ins.Open<DungeonPageWindow>(UIRootType.UI, type);
                    break;
                case DungeonType.Wuxing:
                    Singleton<WindowManager>.Ins.Open<DungeonWuxingWindow>();
                    break;
                case DungeonType.Climb:
                    Singleton<WindowManager>.Ins.Open<DungeonClimbSelectWindow>();
                    break;
                case DungeonType.Boss:
                    Singleton<WindowManager>.Ins.Open<DungeonRingWindow>(UIRootType.UI, dungeonInfo);
                    break;
                case DungeonType.Legion:
                    Singleton<WindowManager>.Ins.Open<DungeonRingWindow>(UIRootType.UI, dungeonInfo);
                    break;
            }
        }

        private void OnDungenonFreshed(object data)
        {
            // The event payload must be a boxed int dungeon type, and only the matching item
            // re-renders. Any other payload type makes the unbox cast throw.
            if ((int)data == type)
                SetDungeonData();
        }
    }
}
