/*
 * Full-screen window for the guild wine feature. It shows the best wine quality the current guild
 * level can roll, the bonus earned once every slot reaches a threshold quality, the remaining
 * drink count, and one pooled GuildWineItem row per GuildWineArr slot. OnShow runs RefreshCom,
 * RefreshList and RefreshGuildLock. After a drink, Guild_Drink_Ok reruns RefreshCom, while the
 * rows update themselves. Guild_Drink_Lock_Ok recomputes isAllLock. Drinking is refused when every
 * slot is locked, and it goes through GuildWinePopWindow when an unlocked slot already has quality
 * 4 or higher; otherwise the request is sent directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate.Play
{
    public class GuildWineWindow : DoWindow
    {
        private GuildWineComponent component;
        /// <summary>
        /// wineItemObj is the template row found under the viewport; RefreshList clones it into
        /// content.
        /// </summary>
        private GameObject wineItemObj;
        /// <summary>
        /// Cached result of CheckAllLock, read by OnBtnDrink; it stays false until RefreshGuildLock
        /// first runs in OnShow.
        /// </summary>
        private bool isAllLock = false;
        public GuildWineWindow()
        {
            LoadViewPrefab("Guild/GuildWine/GuildWine.prefab");
        }
        /// <summary>
        /// The row pool only grows. Row i always shows slot i, and rows beyond the array length
        /// stay hidden.
        /// </summary>
        private List<GuildWineItem> guildPantaoItems = new List<GuildWineItem>();
        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;
            component = new GuildWineComponent(Transform);
            wineItemObj = component.viewport.transform.Find("WineItem").gameObject;
            InitButtonEvents();
        }
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.group_Txt.text = Singleton<Lang>.Ins.Get("瑶池仙宴");
            component.pantaoTxt.text = Singleton<Lang>.Ins.Get("蟠桃酒增益");
            component.pantaoWineTxt.text = Singleton<Lang>.Ins.Get("蟠桃仙酒增益");
            component.bannerTxt.text = Singleton<Lang>.Ins.Get("蟠桃酒品质");
            component.drinkBtnTxt.text = Singleton<Lang>.Ins.Get("喝酒");
            component.drinkCountTxt.text = Singleton<Lang>.Ins.Get("今日喝酒次数：");
            component.unLockTxt.text = Singleton<Lang>.Ins.Get("未解锁");
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.Guild_Drink_Lock_Ok, RefreshGuildLock);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Guild_Drink_Ok, RefreshCom);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Guild_Leave_Ok, Close);
        }
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Guild_Drink_Lock_Ok, RefreshGuildLock);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Guild_Drink_Ok, RefreshCom);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Guild_Leave_Ok, Close);
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
            // The extra height above 1334 is split into fifths, and the four blocks move down by
            // one to four steps. For example, a height of 1434 gives off = 20, which moves banner
            // 20, pantaoGroup 40, unHoldItem 60 and drinkBtn 80. Screens 1334 or shorter leave the
            // layout untouched.
            var off = (RectTransform.rect.height - 1334) / 5;
            if (off > 0)
            {
                var img = component.banner.GetComponent<RectTransform>();
                img.anchoredPosition = new Vector2(img.anchoredPosition.x, img.anchoredPosition.y - off);
                img = component.pantaoGroup.GetComponent<RectTransform>();
                img.anchoredPosition = new Vector2(img.anchoredPosition.x, img.anchoredPosition.y - off * 2);
                img = component.unHoldItem.GetComponent<RectTransform>();
                img.anchoredPosition = new Vector2(img.anchoredPosition.x, img.anchoredPosition.y - off * 3);
                img = component.drinkBtn.GetComponent<RectTransform>();
                img.anchoredPosition = new Vector2(img.anchoredPosition.x, img.anchoredPosition.y - off * 4);
            }
        }
        protected override void OnShow()
        {
            base.OnShow();
            // RefreshGuildLock runs on show as well as on lock events, so isAllLock is current
            // before the first click on the drink button.
            RefreshCom();
            RefreshList();
            RefreshGuildLock();
        }

        protected override void DoClose()
        {
            base.DoClose();
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Clear unsubscribes each row's events while the window is hidden; RefreshList calls
            // SetData again on the next show, which subscribes them again.
            foreach (var item in guildPantaoItems)
            {
                item.Clear();
            }
        }

        private void InitButtonEvents()
        {
            component.drinkBtn.OnClickEvent = OnBtnDrink;
            component.infoBtn.OnClickEvent = OpenOddsPoolPop;
            component.quiBtn.OnClickEvent = Close;
            component.help_Btn.OnClickEvent = () =>
            {
                TipsUtils.OpenCommonRulePop(25, null);
            };
        }

        private void RefreshCom()
        {
            //取最高品质的
            int qualty = 0;
            var guildlevelDB = DB.Get<GuildlevelDB>(ManagedSingleton<GuildInfoData>.Ins.Level);
            // qualityPool holds '_'-separated "odds=quality" pairs, and only the quality part is
            // compared here. For "40=1_60=3" the loop ends with qualty = 3.
            var pools = guildlevelDB.qualityPool.Split('_');
            foreach (var pool in pools)
            {
                var tabs = pool.ToIntArr('=');
                var quality = tabs[1];
                if (qualty<quality)
                {
                    qualty = quality;
                }
            }
            component.qualityIma.text = UIConfigure.GetSpriteByQua(qualty);
            //刷新锁定
            var isUnLock = true;
            // qualityEffect parses into [threshold quality, attribute type, attribute value];
            // entry 0 is the threshold, and entries 1 and 2 build the bonus text.
            var effectPool = ManagedSingleton<GuildInfoData>.Ins.GuildDB.qualityEffect.ToIntArr('=');
            // The bonus counts as unlocked only when no slot is empty and every slot is at or
            // above the threshold. With threshold 4 and qualities 4, 5, 3, the loop stops at the
            // third slot with isUnLock false.
            foreach (var item in ManagedSingleton<GuildWineData>.Ins.GuildWineArr)
            {
                if (item==null)
                {
                    isUnLock = false;
                    break;
                }
                var quality = item.GetQuality();
                if (effectPool[0]>quality)
                {
                    isUnLock = false;
                    break;
                }
            }
            component.unLockTxt.SetActive(!isUnLock);
            component.qualityIcon.SetActive(isUnLock);
            component.iconBg.SetActive(!isUnLock);
            component.iconBgOn.SetActive(isUnLock);
            component.mask.SetActive(isUnLock);
            component.lockIma.SetActive(!isUnLock);
            if (isUnLock)
            {
                component.qualityIcon.text = UIConfigure.GetSpriteByQua(effectPool[0]);
            }
            // The bonus description is filled in whether or not it is unlocked; only the icons,
            // mask and lock image depend on isUnLock.
            component.desTxt.text = AttrUtils.GetAttrName(effectPool[1]) + "<color=#ff8e32>+" + AttrUtils.GetAttrValueStr(effectPool[1], effectPool[2], false) + "</color>";
            component.tipsTxt_Front.text = string.Format(Singleton<Lang>.Ins.Get("所有蟠桃仙酒达到"));
            component.tipsTxt_Mid.text= string.Format(UIConfigure.GetSpriteByQua(effectPool[0]));
            component.tipsTxt_After.text= string.Format(Singleton<Lang>.Ins.Get("或以上会获得【仙酒增益】"));

            component.countTxt.text = $"{ManagedSingleton<GuildWineData>.Ins.HoldDrinkCount}";
            // A drink count of 0 or less shows the button grayed; the count itself is printed
            // unchanged above.
            if (ManagedSingleton<GuildWineData>.Ins.HoldDrinkCount > 0)
            {
                component.drinkBtn.SetDefault();
            }
            else
            {
                component.drinkBtn.SetGray();
            }
        }
        private void RefreshList()
        {
            // Every pooled row is hidden first, and SetData reactivates each row that still maps
            // to a slot. Rows left over from a longer array therefore stay hidden.
            foreach (var item in guildPantaoItems)
            {
                item.SetActive(false);
            }
            for (int i = 0; i < ManagedSingleton<GuildWineData>.Ins.GuildWineArr.Length; i++)
            {
                // A new row is cloned only when the pool is shorter than i + 1, so existing rows
                // are reused across shows.
                if (guildPantaoItems.Count < i + 1)
                {
                    var go = UnityEngine.Object.Instantiate(wineItemObj, component.content.transform);
                    guildPantaoItems.Add(new GuildWineItem(this, go.transform));
                }
                var item = guildPantaoItems[i];
                item.SetData(i);
            }
        }
        private void OnBtnDrink()
        {
            // The all-locked check comes first, so no request and no popup are made when no slot
            // could change.
            if (isAllLock)
            {
                TipsUtils.OpenLangTips("已全部锁定增益，不可喝酒");
                return;
            }
            foreach (var item in ManagedSingleton<GuildWineData>.Ins.GuildWineArr)
            {
                // Only unlocked slots with quality 4 or higher trigger the confirmation, and the
                // first such slot opens it. Locked high-quality slots do not prompt.
                if (item!=null&&item.locked==false&&item.GetQuality()>=4)
                {
                    Singleton<WindowManager>.Ins.Open<GuildWinePopWindow>(UIRootType.PopUI);
                    return;
                }
            }
            BaseRequester<GuildRequester>.Ins.OnGuildDrink();
        }

        private void OpenOddsPoolPop()
        {
            // Builds one float[7] per guild level row, indexed by quality, with the odds as the
            // value. For example, "40=1_60=3" gives [0,40,0,60,0,0,0]. A quality outside 0 to 6
            // would index out of range.
            var lst=DB.GetAll<GuildlevelDB>().Values.ToList().ConvertAll(
                    x =>
                    {
                        float[] qualityPool = new float[7];
                        var pools = x.qualityPool.Split("_");
                        foreach (var pool in pools)
                        {
                            var tabs = pool.ToIntArr('=');
                            qualityPool[tabs[1]] = tabs[0];
                        }
                        return qualityPool;
                    });
            
            TipsUtils.OpenPopOddsPoolView(Singleton<Lang>.Ins.Get("蟠桃酒概率"),Singleton<Lang>.Ins.Get("门派等级越高，蟠桃酒品质越高"),
                Singleton<Lang>.Ins.Get("门派等级"),
                lst, ManagedSingleton<GuildInfoData>.Ins.Level);
        }
        private void RefreshGuildLock()
        {
            // isAllLock is refreshed only here, and OnBtnDrink relies on that cached value.
            isAllLock=ManagedSingleton<GuildWineData>.Ins.CheckAllLock();
        }
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // The whole window rect is registered as the main area, matching IsFullScreen being
            // set in OnInited.
            areas.Add(AreaType.MainArea, RectTransform);
        }

    }
}
