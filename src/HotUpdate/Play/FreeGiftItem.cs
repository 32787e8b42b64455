/*
 * Shows one free gift entry, identified by an integer id, and lets the player claim it by clicking
 * the cell. SetData stores the id and calls Refresh, which reads the entry's info and prize config
 * from FreeGiftData. Refresh fills in the name, amount, icon and quality background, then picks a
 * display state and either starts a one-second cooldown timer or stops it. The cell re-renders
 * when an OnFreeGiftPrizeGetOK event carries its own id, and it stops its timer when unregistered
 * or cleared.
 */
using System.Linq;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;


namespace HotUpdate.Play
{
    public class FreeGiftItem:LoopScrollCellItemDelegate
    {
        private FreeGiftItemInfo info;
        private FreeGiftItemComponent component;
        private BaseView view;
        private Image quaImage;
        /// <summary>
        /// Zero means no entry is set, and Refresh does nothing in that case.
        /// </summary>
        public int id;
        /// <summary>
        /// The prize label's starting local position is captured once so SetSpecialState can put
        /// the label back after shifting it.
        /// </summary>
        private Vector2 prizePos;
        /// <summary>
        /// Remaining cooldown in whole seconds, lowered by one on each timer tick.
        /// </summary>
        private long countDown;

        public FreeGiftItem(BaseView view)
        {
            this.view = view;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new FreeGiftItemComponent(transform);
            quaImage = transform.GetComponent<Image>();
            prizePos = component.prizeTxt.transform.localPosition;
            // The click reads the id at click time, so a reused cell claims whatever entry it
            // currently shows.
            transform.GetComponent<S3Button>().OnClickEvent = () =>
            {
                ManagedSingleton<FreeGiftData>.Ins.GetAward(id);
            };
        }

        public override void SetData(object data)
        {
            base.SetData(data);    
            // Data must be a boxed int; any other type throws here.
            int id = (int)data;
            this.id = id;
            Refresh();
        }

        public override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.OnFreeGiftPrizeGetOK, RefreshFreeGiftItem);
        }

        public override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.OnFreeGiftPrizeGetOK, RefreshFreeGiftItem);
            Timer.Clear(OnTimerUpdate);
        }
        private void RefreshFreeGiftItem(object data)
        {
            // The event data is the claimed entry's id, so cells showing other entries ignore it.
            if ((int)data == this.id)
            {
                Refresh();
            }
        }

        public override void OnClear()
        {
            base.OnClear();
            Timer.Clear(OnTimerUpdate);
            component.icon.sprite = null;
        }

        private void Refresh()
        {
            if (id == 0)
            {
                return;
            }
            info = ManagedSingleton<FreeGiftData>.Ins.GetInfo(id);
            if (info == null)
            {
                return;
            }
            // This empty item row is used for name, icon and quality when the prize has neither a
            // currency nor an item.
            var itemDB = new ItemBaseDB();
            if (info.Db.PRIZE_CurrencyStruct != null)
            {
                var Currency = info.Db.PRIZE_CurrencyStruct.Keys.First();
                var base_num = info.Db.PRIZE_CurrencyStruct.Values.First();
                component.numTxt.text = base_num.ToString(2, false);
                itemDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(Currency);
            }
            // When both prize kinds are set, the item is applied second, so it overwrites the
            // amount text and itemDB taken from the currency.
            if (info.Db.PRIZE_ItemStruct != null)
            {
                var item = info.Db.PRIZE_ItemStruct.Keys.First();
                var item_num = info.Db.PRIZE_ItemStruct.Values.First();
                itemDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(item);
                component.numTxt.text = item_num.ToString();
            }
            component.nameTxt.text = Singleton<Lang>.Ins.DBGet(itemDB.name);
            view.LoadTex2d(UIAssetDefine.AtLoadItem + itemDB.icon, component.icon);
            // The item's quality picks the background file name from FreeGiftItemQuaBg.
            view.LoadTex2d(UIAssetDefine.AtLoadFreeGift + ManagedSingleton<FreeGiftData>.Ins.FreeGiftItemQuaBg[itemDB.quality] + ".png", quaImage);

            bool prizeRed = ManagedSingleton<FreeGiftData>.Ins.CheckRedForId(id);
            GameObjectUtil.SetActive(component.hD, prizeRed);
            // canPrize picks between states 1 and 2: while PrizeCount is below directCount the
            // entry is state 1, otherwise state 2. For example, directCount 1 and PrizeCount 1
            // give state 2.
            var canPrize = info.PrizeCount < info.Db.directCount;        
            var prizeFinish = info.PrizeCount >= info.Db.count;
            // A count of zero shows only the free text with no remaining tally. Without a red dot
            // such an entry always goes into cooldown and never into state 4.
            if (info.Db.count == 0)
            {
                component.prizeTxt.text = Singleton<Lang>.Ins.Get("免费");
                if (!prizeRed)
                {
                    SetSpecialCD(info.ServerCd);
                    return;
                }
                SetSpecialState(canPrize? 1 : 2);
                Timer.Clear(OnTimerUpdate);
                return;
            }
            // The label shows remaining claims over the total. For example, count 3 and PrizeCount
            // 1 show the free text followed by 2/3.
            component.prizeTxt.text = Singleton<Lang>.Ins.Get("免费") + (info.Db.count - info.PrizeCount).ToString() + "/" + info.Db.count.ToString();
            // Without a red dot the entry is either used up (state 4, timer stopped) or cooling
            // down until ServerCd.
            if (!prizeRed)
            {
                if (prizeFinish)
                {
                    SetSpecialState(4);
                    Timer.Clear(OnTimerUpdate);
                    return;
                }
                SetSpecialCD(info.ServerCd);
                return;
            }
            SetSpecialState(canPrize ? 1 : 2);
            Timer.Clear(OnTimerUpdate);            
        }

        private void SetSpecialCD(long cd)
        {
            // ServerCd and server time are taken as milliseconds and turned into whole seconds.
            // For example, a cooldown ending 90500 ms from now gives 90.
            countDown = (cd - Singleton<ServerTime>.Ins.Time) / 1000;
            GameObjectUtil.SetActive(component.prizeTime.gameObject, true);
            GameObjectUtil.SetActive(component.mask.gameObject, true);
            component.prizeTimeTxt.text = TimeUtil.TransTimeSecondIntToString(countDown);
            // Each cooldown refresh starts the loop again, while leaving cooldown clears
            // OnTimerUpdate.
            Timer.Loop(1f, OnTimerUpdate);
            SetSpecialState(3);
        }

        private void SetSpecialState(int state)
        {
            // state 1 直接可领取  2 广告  3 冷却时间  4 领取完成
            if (state == 1 || state == 2)
            {
                GameObjectUtil.SetActive(component.adIma, state == 2);
                GameObjectUtil.SetActive(component.mask, false);
                GameObjectUtil.SetActive(component.finish, false);
                GameObjectUtil.SetActive(component.prizeTime, false);
            }
            else
            {
                GameObjectUtil.SetActive(component.adIma , state == 3);
                GameObjectUtil.SetActive(component.prizeTime, state == 3);
                GameObjectUtil.SetActive(component.mask, true);
                GameObjectUtil.SetActive(component.finish, state == 4);
            }
            // While the ad icon is visible the label keeps its captured position; otherwise it
            // moves to x = 10 and keeps its y. States 1 and 4 always hide the icon, so they always
            // use x = 10.
            component.prizeTxt.transform.localPosition = component.adIma.gameObject.activeSelf ? prizePos : new Vector2(10f, prizePos.y);
        }

        private void OnTimerUpdate()
        {
            // At zero the cell does not re-read data. It hides the timer and mask, shows the red
            // dot so the entry looks claimable, and clears the shared isRefreshList flag.
            countDown--;
            component.prizeTimeTxt.text = TimeUtil.TransTimeSecondIntToString(countDown);
            if (countDown <= 0)
            {
                component.prizeTimeTxt.text = "00:00:00";
                ManagedSingleton<FreeGiftData>.Ins.isRefreshList = false;
                Timer.Clear(OnTimerUpdate);
                GameObjectUtil.SetActive(component.prizeTime.gameObject, false);
                GameObjectUtil.SetActive(component.mask.gameObject, false);
                GameObjectUtil.SetActive(component.hD.gameObject, true);       
            }
        }
    }
}
