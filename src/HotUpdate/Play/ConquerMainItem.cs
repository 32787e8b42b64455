/*
 * Fills one row of ConquerMainWindow's list from a ConquerInfo: name, hot value, last-seen time,
 * head and frame, worn title, and the amounts of up to two prize items taken from
 * ConquerData.db.PrizeID. info.status switches the row between two states. When false, the row
 * shows the prize list and its click sends GetPrize. When true, it shows hisPrize with another
 * sprite set, and its click asks for confirmation before Liberate. Clicking the head requests the
 * player's brief info and opens a player popup.
 */
using System;
using HotUpdate.UI;
using AOT;
using HotUpdate.Play;
using HotUpdate.UIExtern;
using SimpleJSON;
using UnityEngine;

using UnityEngine.UI;


using HotUpdate.Event;


namespace HotUpdate.Play
{
    public class ConquerMainItem : LoopScrollCellItemDelegate
    {
        ConquerInfo info;
        ConquerMainWindow win;
        SuzerainItemComponent component;
        /// <summary>
        /// Item ids filled by SetIcon from the PrizeID entries; SetCostIcon matches prize items
        /// against them.
        /// </summary>
        int prizeId1 = 0;
        int prizeId2 = 0;
        public ConquerMainItem(ConquerMainWindow window)
        {
            win = window;
        }
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new SuzerainItemComponent(transform);
            // Static label, set once per cell and stacked vertically by GetVertical.
            component.log.text = Singleton<Lang>.Ins.Get("属臣").GetVertical();
            component.clickBtn.OnClickEvent = OnClick;
            // Both assignments end with OnTip as the head click handler.
            component.sHeadBg.OnClickEvent = component.sHeadBg.OnClickEvent= OnTip;
        }

        public override void OnClear()
        {
            base.OnClear();
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            info = data as ConquerInfo;
            // Only the local hero's row is hidden. The else re-shows a reused cell.
            if (info.heroId.Id == GlobalModule.SelfData.HeroId.Id)
            {
                GameObjectUtil.SetActive(component.mTransform, false);
                return;
            }
            else
            {
                GameObjectUtil.SetActive(component.mTransform, true);
            }
            component.sName.text = info.name;
            component.scost_count.text = info.hot.ToString(2);
            SetOnline();
            win.LoadTex2d(UIConfigure.GetHeadIcon(info.headId), component.sHeadIcon);
            UIConfigure.SetHeadFrameIcon(info.FramId, win, component.sKuang);
            if (info.WearId != 0)
            {
                GameObjectUtil.SetActive(component.titleIcon, true);
                var titleDB = DB.Get<TitleDB>(info.WearId);
                win.LoadTex2d(UIAssetDefine.AtLoadTitle + titleDB.icon, component.titleIcon);
                component.title_Txt.text = Singleton<Lang>.Ins.DBGet(titleDB.colorname);
                component.title_Txt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(titleDB.OutLineColor));
            }
            else
            {
                GameObjectUtil.SetActive(component.titleIcon, false);
            }
            // SetCostIcon and RefreshBtn both read info.status, so they must run after info is
            // set.
            SetCostIcon();
            RefreshBtn();
        }

        /// <summary>
        /// An info.online of 0 means online. Any other value is a millisecond time, turned into
        /// whole seconds and shown as weeks (over 7 days; 15 days gives 2), days, hours, minutes,
        /// or the generic recent text under one minute.
        /// </summary>
        public void SetOnline()
        {
            if (info.online == 0)
            {
                component.online.text = "<color=#37b918>" + Singleton<Lang>.Ins.Get("在线") + "</color>";
            }
            else
            {
                long Todate = Singleton<ServerTime>.Ins.Time;
                TimeSpan ts = TimeSpan.FromSeconds((int)((Todate - info.online) / 1000));
                if (ts.Days > 7)
                {
                    component.online.text = "<color=#84817f>" + string.Format(Singleton<Lang>.Ins.Get("{0}周前"), ts.Days / 7) + "</color>";
                }
                else if (ts.Days >= 1)
                {
                    component.online.text = "<color=#84817f>" + string.Format(Singleton<Lang>.Ins.Get("{0}天前"), ts.Days) + "</color>";
                }
                else
                {
                    if (ts.Hours >= 1)
                    {
                        component.online.text = "<color=#84817f>" + string.Format(Singleton<Lang>.Ins.Get("{0}小时前"), ts.Hours) + "</color>";
                    }
                    else
                    {
                        if (ts.Minutes >= 1)
                        {
                            component.online.text = "<color=#84817f>" + string.Format(Singleton<Lang>.Ins.Get("{0}分钟前"), ts.Minutes) + "</color>";
                        }
                        else
                        {
                            component.online.text = "<color=#84817f>" + Singleton<Lang>.Ins.Get("刚刚") + "</color>";
                        }
                    }
                }
            }
        }

        public void SetCostIcon()
        {
            // SetIcon must run first because it fills prizeId1 and prizeId2, which the matching
            // below uses.
            SetIcon();
            // Both counts start at "0", so a null or empty list, or a slot item missing from it,
            // shows zero.
            component.scost_count1.text = "0";
            component.scost_count2.text = "0";
            // An unclaimed row (status false) reads prize; a claimed row reads hisPrize.
            if (!info.status)
            {
                if (info.prize == null || info.prize.Count == 0)
                {
                    return;
                }
                foreach (var itemData in info.prize)
                {
                    // An entry is matched by comparing its Id with each slot's base item id. The
                    // continue keeps one entry from filling both slots.
                    if (ManagedSingleton<BagData>.Ins.GetItemBaseDB(prizeId1).id == itemData.Id)
                    {
                        component.scost_count1.text = itemData.GetNumStr();
                        continue;
                    }
                    if (ManagedSingleton<BagData>.Ins.GetItemBaseDB(prizeId2).id == itemData.Id)
                    {
                       
                        component.scost_count2.text = itemData.GetNumStr();
                        continue;
                    }
                }
            }
            else
            {
                if (info.hisPrize == null || info.hisPrize.Count == 0)
                {
                    return;
                }
                // Same matching as above, applied to the claimed row's hisPrize list.
                foreach (var itemData in info.hisPrize)
                {
                    if (ManagedSingleton<BagData>.Ins.GetItemBaseDB(prizeId1).id == itemData.Id)
                    {
                        component.scost_count1.text = itemData.GetNumStr();
                        continue;
                    }
                    if (ManagedSingleton<BagData>.Ins.GetItemBaseDB(prizeId2).id == itemData.Id)
                    {
                       
                        component.scost_count2.text = itemData.GetNumStr();
                        continue;
                    }
                }
            }
        }
        private void SetIcon()
        {
            // The second slot is hidden by default. It is shown only when PrizeID has more than
            // one entry and the second entry is non-empty.
            GameObjectUtil.SetActive(component.getcost2, false);
            GameObjectUtil.SetActive(component.scost_count2, false);
            if (ManagedSingleton<ConquerData>.Ins.db.PrizeID.Length >1&& ManagedSingleton<ConquerData>.Ins.db.PrizeID[1] != "")
            {
                GameObjectUtil.SetActive(component.scost_count2, true);
                GameObjectUtil.SetActive(component.getcost2, true);
                // Each PrizeID entry is split on '=' and index 1 is the item id. For an entry
                // "5=1001", array[1] is 1001, and the icon comes from that item's base data.
                var array = ManagedSingleton<ConquerData>.Ins.db.PrizeID[1].ToIntArr('=');
                prizeId2 = array[1];
                win.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(array[1]).icon, component.gHotIcon2);
            }
            // The first entry is read without a check, so PrizeID needs at least one entry holding
            // two numbers.
            var array1 = ManagedSingleton<ConquerData>.Ins.db.PrizeID[0].ToIntArr('=');
            prizeId1 = array1[1];
            win.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(array1[1]).icon, component.gHotIcon1);
        }
        public override void OnSelectedChanged()
        {
            base.OnSelectedChanged();
        }

        /// <summary>
        /// 刷新按钮
        /// </summary>
        private void RefreshBtn()
        {
            // hD shows only on unclaimed rows. The status also chooses the button sprite, the
            // label with its colour, the outline colour, the frame sprite and the caption beside
            // it.
            GameObjectUtil.SetActive(component.hD, !info.status);
            string btnBg = info.status ? "btn_zfu_lan.png" : "btn_zfu_lv.png";
            win.LoadTex2d(UIAssetDefine.AtLoadConquer + btnBg, component.right);
            component.btn.text = info.status
                ? "<color=#2F6185>" + Singleton<Lang>.Ins.Get("赦免") + "</color>"
                : "<color=#FEFDED>" + Singleton<Lang>.Ins.Get("领取") + "</color>";
            string outlineColor = info.status ? "D6EBFB" : "2B5920";
            component.btn.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(outlineColor));
            string frameBg = info.status ? "framebg_zfu_bai.png" : "framebg_zfu_lv.png";
            win.LoadTex2d(UIAssetDefine.AtLoadConquer + frameBg, component.hastovalue);
            component.hasTxt.text = info.status
                ? "<color=#675730>" + Singleton<Lang>.Ins.Get("已征收") + "</color>"
                : "<color=#3A702E>" + Singleton<Lang>.Ins.Get("昨日征收") + "</color>";
        }

        /// <summary>
        /// 领取或赦免
        /// </summary>
        private void OnClick()
        {
            // Unclaimed rows claim at once. Claimed rows need confirmation, and Liberate runs only
            // on confirm; no cancel callback is given.
            if (!info.status)//领取
            {
                BaseRequester<ConquerRequester>.Ins.GetPrize(info.heroId);
            }
            else
            {

                TipsUtils.OpenPopView(string.Format(Singleton<Lang>.Ins.Get("是否赦免{0}赦免后将无法征收该玩家资源"), info.name),
                       delegate ()
                       {
                           BaseRequester<ConquerRequester>.Ins.Liberate(info.heroId);
                       },
                       null,
                       "赦免",
                       "取消",
                       "赦免");
            }
        }


        private void OnTip()
        {
            // A RankingBaseInfo reply opens the full profile, and any other reply falls back to
            // this row's info.
            Singleton<EventModule>.Ins.WatchEvent(EventId.RoleBaseInfo,(data)=> {
                var roleData = data as RankingBaseInfo;
                if (roleData != null)
                {
                    TipsUtils.OpenPalyerPop(roleData);
                }
                else
                {
                    TipsUtils.OpenPalyerPop(info);
                }
            }, 1);
            // The request is sent only after the watcher is registered.
            BaseRequester<MiscRequester>.Ins.GetOtherBriefInfo(info.heroId);
        }
    }
}
