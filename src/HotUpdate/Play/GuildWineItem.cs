/*
 * Drives one row of the wine buff list. A row shows either an "unknown" placeholder or the
 * attribute, value, quality and lock state of slot GuildWineArr[index]. SetData records the index,
 * subscribes to Guild_Drink_Lock_Ok and Guild_Drink_Ok, and takes a private copy of the slot;
 * Clear removes both subscriptions. Clicking the row's button sends a lock request for its index.
 * After a drink, the row plays an effect and redraws only when the slot's attribute type or value
 * changed. After a lock, only the row whose index matches redraws its lock visuals.
 */
using AOT;
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate.Play
{
    public class GuildWineItem
    {
        private Transform transform;
        private GuildWineItemComponent component;
        private GuildWineWindow view;
        /// <summary>
        /// Private copy of the slot, compared against fresh data in DrinkOk; it stays null while
        /// the slot is empty.
        /// </summary>
        private GuildWineInfo guildWineInfo;
        private int index;
        public GuildWineItem(GuildWineWindow view, Transform transform)
        {
            this.view = view;
            component = new GuildWineItemComponent(transform);
            this.transform = transform;
            // The handler sends the current index field, which is 0 until SetData runs.
            component.pantaoBtn.OnClickEvent = OnBtnClick;
        }
        public void SetUnknown()
        {
            transform.gameObject.SetActive(true);
            // Hiding pantaoBtn means an empty slot offers nothing to click, so no lock request is
            // sent for it.
            component.pantaoBtn.gameObject.SetActive(false);
            component.quality.gameObject.SetActive(false);
            component.unknown.gameObject.SetActive(true);
            component.bgOn.SetActive(false);
            component.iconBgOn.SetActive(false);
            component.desTxt.text = Singleton<Lang>.Ins.Get("未获得增益");
        }
        public void SetData(int index)
        {
            Singleton<EventModule>.Ins.WatchEvent(EventId.Guild_Drink_Lock_Ok, GuildLockOk);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Guild_Drink_Ok, DrinkOk);
            this.index = index;
            var wineInfo = ManagedSingleton<GuildWineData>.Ins.GuildWineArr[this.index];
            if (wineInfo==null)
            {
                SetUnknown();
                return;
            }
            // A new GuildWineInfo is built instead of keeping the array entry, so DrinkOk can
            // later compare the old values with the updated ones.
            this.guildWineInfo=new GuildWineInfo(wineInfo.attrType, wineInfo.attr, wineInfo.locked);
            Refresh();
        }

        private void Refresh()
        {
            transform.gameObject.SetActive(true);
            component.pantaoBtn.gameObject.SetActive(true);
            component.quality.gameObject.SetActive(true);
            component.unknown.gameObject.SetActive(false);
            RefreshLock();
            // The attribute name is followed by a rich-text span in orange, for example
            // "Name<color=#ff8e32>+12</color>", with the value formatted by AttrUtils.
            component.desTxt.text = AttrUtils.GetAttrName(guildWineInfo.attrType) + "<color=#ff8e32>+" + AttrUtils.GetAttrValueStr(guildWineInfo.attrType, guildWineInfo.attr, false) + "</color>";
            component.quality.text = UIConfigure.GetSpriteByQua(guildWineInfo.GetQuality());
        }

        private void RefreshLock()
        {
            //刷新锁定
            component.bgOn.SetActive(guildWineInfo.locked);
            component.iconBgOn.SetActive(guildWineInfo.locked);
            component.lockIma.SetActive(guildWineInfo.locked);
            component.unLockIma.SetActive(!guildWineInfo.locked);
        }
        public void Clear()
        {
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Guild_Drink_Lock_Ok, GuildLockOk);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Guild_Drink_Ok, DrinkOk);
        }

        public void SetActive(bool isActive)
        {
            transform.gameObject.SetActive(isActive);
        }
        private void OnBtnClick()
        {
            BaseRequester<GuildRequester>.Ins.OnGuildDrinkLock(index);
        }
        
        private void DrinkOk()
        {
            var arr = ManagedSingleton<GuildWineData>.Ins.GuildWineArr;
            var info1 = arr[index];
            // An unchanged type and value mean this slot was not rerolled by the drink, so the
            // method returns before playing the effect.
            if (guildWineInfo != null && guildWineInfo.attrType == info1.attrType && guildWineInfo.attr == info1.attr)
            {
                return;
            }
            // guildWineInfo is null when the slot was empty at SetData time, so the first real
            // value builds a new copy instead of updating fields.
            if (guildWineInfo == null)
            {
                guildWineInfo = new GuildWineInfo(info1.attrType, info1.attr, info1.locked);
            }
            else
            {
                guildWineInfo.attrType = info1.attrType;
                guildWineInfo.attr = info1.attr;
                guildWineInfo.locked = info1.locked;
            }
            EffectUtils.PlayEffect(2100046, transform, Vector2.zero);
            Refresh();
        }

        private void GuildLockOk(object data)
        {
            // The event payload is the slot index, boxed as object, so it must be an int for this
            // cast to succeed.
            var idx = (int)data;
            if (index==idx)
            {
                // Only the locked flag is copied; the attribute and value stay as they were, and
                // only the lock visuals are redrawn.
                guildWineInfo.locked = ManagedSingleton<GuildWineData>.Ins.GuildWineArr[index].locked;
                RefreshLock();
            }
        }
    }
}
