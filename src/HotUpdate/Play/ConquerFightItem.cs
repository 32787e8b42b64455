/*
 * Drives one row of the ConquerFight target list, filling it from a ConquerInfo, FriendInfo or
 * GuildMemberInfo according to the window's curTypeId (1, 2 or 3). Rows for the local hero, or for
 * players matched by IsSameDoorMat, are hidden. Clicking a row checks ConquerData.Energy, watches
 * Conquer_GetTarge_Boss and asks ConquerRequester for the target's boss. The reply reaches Fight,
 * which opens ConquerFightPopWindow when a boss comes back; otherwise it opens a confirmation
 * popup whose confirm button calls SendFight. ConquerFightPopWindow later calls back into
 * FightTargeBoss. Friend and guild rows copy their data into the shared info field before any
 * request, so the fight requests and the head-tip popup can read info.heroId and info.name
 * whatever the row type.
 */
using System;
using HotUpdate.UI;
using AOT;
using HotUpdate.Play;
using System.Collections.Generic;
using HotUpdate.UIExtern;
using SimpleJSON;
using UnityEngine;

using UnityEngine.UI;


using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class ConquerFightItem : LoopScrollCellItemDelegate
    {
        /// <summary>
        /// Target of this row's conquer actions. SetCon sets it for type 1, and OnClickBtn, Fight
        /// and OnTip rebuild it from FInfo or GMInfo for types 2 and 3. ConquerFightPopWindow reads
        /// its name.
        /// </summary>
        public ConquerInfo info;
        /// <summary>
        /// Row data for curTypeId 2. SetOnline(1) reads its online flag, and the click handlers
        /// copy it into info.
        /// </summary>
        private FriendInfo FInfo;
        /// <summary>
        /// Row data for curTypeId 3. SetOnline(2) reads its offlineTime, and the click handlers
        /// copy it into info.
        /// </summary>
        private GuildMemberInfo GMInfo;
        /// <summary>
        /// Owning list window. It supplies curTypeId, which picks the row type in every handler,
        /// and LoadTex2d for all images.
        /// </summary>
        private ConquerFight win;
        private ConquerRankItemComponent component;

        public ConquerFightItem(ConquerFight window)
        {
            win = window;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            // Both clicks are wired once per cell. The handlers read whatever the latest SetData
            // stored, so a reused cell needs no rewiring.
            component = new ConquerRankItemComponent(transform);
            component.go.OnClickEvent = OnClickBtn;
            component.headBg.OnClickEvent = OnTip;
        }

        public override void OnClear()
        {
            base.OnClear();
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            // curTypeId decides how data is cast: 1 is ConquerInfo, 2 is FriendInfo and 3 is
            // GuildMemberInfo. Any other value leaves the widgets as they were, but RefreshBtn
            // still runs.
            switch (win.curTypeId)
            {
                case 1:
                    SetCon(data);
                    break;
                case 2:
                    SetF(data);
                    break;
                case 3:
                    SetGM(data);
                    break;
                default:
                    break;
            }
            RefreshBtn();
        }

        void SetCon(object data)
        {
            info = data as ConquerInfo;
            // Matching rows are hidden rather than removed, and the early return skips the rest of
            // the fill. The else re-shows the row because the cell object is reused for other
            // data.
            if (info.heroId.Id == GlobalModule.SelfData.HeroId.Id || IsSameDoorMat(info.heroId))
            {
                GameObjectUtil.SetActive(component.mTransform, false);
                return;
            }
            else
            {
                GameObjectUtil.SetActive(component.mTransform, true);
            }
            component.name_Txt.text = info.name;
            component.hotTxt.text = info.hot.ToString(2);
            // Type 0 always produces the online label, since this data path carries no last-seen
            // value.
            SetOnline(0);
            win.LoadTex2d(UIConfigure.GetHeadIcon(info.headId), component.headPhoto);
            UIConfigure.SetHeadFrameIcon(info.FramId, win, component.kuang);
            // A WearId of 0 means no title, so the icon is hidden. Otherwise the TitleDB row
            // supplies the icon path, the localized colour name and a hex outline colour.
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
        }

        void SetF(object data)
        {
            FInfo = data as FriendInfo;
            // Same hide rule as SetCon, keyed on the friend's heroId.
            if (FInfo.heroId.Id == GlobalModule.SelfData.HeroId.Id || IsSameDoorMat(FInfo.heroId))
            {
                GameObjectUtil.SetActive(component.mTransform, false);
                return;
            }
            else
            {
                GameObjectUtil.SetActive(component.mTransform, true);
            }
            component.name_Txt.text = FInfo.name;
            component.hotTxt.text = FInfo.Power.ToString(2);
            // Friends carry only a bool, which SetOnline(1) turns into 0 (online) or 2 (offline).
            SetOnline(1);
            win.LoadTex2d(UIConfigure.GetHeadIcon(FInfo.headId), component.headPhoto);
            UIConfigure.SetHeadFrameIcon(FInfo.frameId, win, component.kuang);
            if (FInfo.WearTitle != 0)
            {
                GameObjectUtil.SetActive(component.titleIcon, true);
                var titleDB = DB.Get<TitleDB>(FInfo.WearTitle);
                win.LoadTex2d(UIAssetDefine.AtLoadTitle + titleDB.icon, component.titleIcon);
                component.title_Txt.text = Singleton<Lang>.Ins.DBGet(titleDB.colorname);
                component.title_Txt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(titleDB.OutLineColor));
            }
            else
            {
                GameObjectUtil.SetActive(component.titleIcon, false);
            }
        }

        void SetGM(object data)
        {
            GMInfo = data as GuildMemberInfo;

            if (GMInfo.heroId.Id == GlobalModule.SelfData.HeroId.Id || IsSameDoorMat(GMInfo.heroId))
            {
                GameObjectUtil.SetActive(component.mTransform, false);
                return;
            }
            else
            {
                GameObjectUtil.SetActive(component.mTransform, true);
            }
            component.name_Txt.text = GMInfo.name;
            component.hotTxt.text = GMInfo.power.ToString(2);
            // Guild members pass their offlineTime, so the row can show a relative last-seen time.
            SetOnline(2);
            win.LoadTex2d(UIConfigure.GetHeadIcon(GMInfo.headPhotoID), component.headPhoto);
            UIConfigure.SetHeadFrameIcon(GMInfo.frameID, win, component.kuang);
            if (GMInfo.wearTitle != 0)
            {
                GameObjectUtil.SetActive(component.titleIcon, true);
                var titleDB = DB.Get<TitleDB>(GMInfo.wearTitle);
                win.LoadTex2d(UIAssetDefine.AtLoadTitle + titleDB.icon, component.titleIcon);
                component.title_Txt.text = Singleton<Lang>.Ins.DBGet(titleDB.colorname);
                component.title_Txt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(titleDB.OutLineColor));
            }
            else
            {
                GameObjectUtil.SetActive(component.titleIcon, false);
            }
        }
        /// <summary>
        /// Maps the row type to a last-seen value: 0 means online, 2 means offline with no time,
        /// and any other value is read as a server time in milliseconds. Type 0 uses 0, type 1 maps
        /// FInfo.online to 0 or 2, and type 2 passes GMInfo.offlineTime through; unknown types keep
        /// 0.
        /// </summary>
        public void SetOnline(int type)
        {
            long last = 0;
            switch (type)
            {
                case 0:
                    last = 0;
                    break;
                case 1:
                    last = FInfo.online ? 0 : 2;
                    break;
                case 2:
                    last = GMInfo.offlineTime;
                    break;
                default:
                    break;
            }
            if (last == 0)
            {
                component.online.text = "<color=#37b918>" + Singleton<Lang>.Ins.Get("在线") + "</color>";
            }
            else if (last == 2)
            {
                component.online.text = "<color=#84817f>" + Singleton<Lang>.Ins.Get("离线") + "</color>";
            }
            else
            {
                long Todate = Singleton<ServerTime>.Ins.Time;
                // The millisecond difference is cut to whole seconds. Example: now minus last =
                // 93,600,000 ms gives 93,600 s, which is 1 day 2 hours, so the day branch shows 1.
                TimeSpan ts = TimeSpan.FromSeconds((int)((Todate - last) / 1000));
                // More than 7 days shows whole weeks: 8 to 13 days give 1 and 14 days give 2.
                // Exactly 7 days still uses the day text.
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
                    // Here Days is 0, so Hours and Minutes are the full elapsed amounts. Anything
                    // under one minute falls through to the generic recent text.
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
        public override void OnSelectedChanged()
        {
            base.OnSelectedChanged();
        }

        /// <summary>
        /// 刷新按钮
        /// </summary>
        private void RefreshBtn()
        {
            // The label is the same in every state; only its language lookup runs here.
            component.goTxt.text = Singleton<Lang>.Ins.Get("征服");
        }

        /// <summary>
        /// 征服按钮点击
        /// </summary>
        private void OnClickBtn()
        {
            //检查体力值
            if (ManagedSingleton<ConquerData>.Ins.Energy <= 0)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("体力不足"));
                return;
            }

            // Fight is registered for the boss-lookup reply before the request goes out. For types
            // 2 and 3, info is rebuilt from the row data so Fight and SendFight can use
            // info.heroId and info.name; type 1 keeps the ConquerInfo set by SetCon.
            Singleton<EventModule>.Ins.WatchEvent(EventId.Conquer_GetTarge_Boss, Fight, 1);
            switch (win.curTypeId)
            {
                case 1:
                    BaseRequester<ConquerRequester>.Ins.GetTargeBoss(info.heroId);
                    break;
                case 2:
                    info = new ConquerInfo(FInfo.heroId);
                    info.headId = FInfo.headId;
                    info.FramId = FInfo.frameId;
                    info.name = FInfo.name;
                    info.hot = FInfo.Power;
                    BaseRequester<ConquerRequester>.Ins.GetTargeBoss(FInfo.heroId);
                    break;
                case 3:
                    info = new ConquerInfo(GMInfo.heroId);
                    info.headId = GMInfo.headPhotoID;
                    info.FramId = GMInfo.frameID;
                    info.name = GMInfo.name;
                    info.hot = GMInfo.power;
                    BaseRequester<ConquerRequester>.Ins.GetTargeBoss(GMInfo.heroId);
                    break;
            }
        }
        /// <summary>
        /// Returns true when heroId matches any entry from ConquerData.GetDoorMatData() or the
        /// heroId of ConquerData.Boss. A null Boss is skipped, and an empty list leaves only the
        /// Boss check.
        /// </summary>
        public bool IsSameDoorMat(HeroId heroId)
        {
           List<ConquerInfo> doorMat = ManagedSingleton<ConquerData>.Ins.GetDoorMatData();
            foreach (var item in doorMat)
            {
                if(item.heroId.Id == heroId.Id)
                {
                    return true;
                }
            }
            if (ManagedSingleton<ConquerData>.Ins.Boss != null)
            {
                if(ManagedSingleton<ConquerData>.Ins.Boss.heroId.Id == heroId.Id)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// 挑战霸主
        /// </summary>
        public void FightTargeBoss()
        {

            // This relies on Fight's non-null branch having stored the target's boss with SetOther
            // and having left info holding the clicked target.
            ConquerInfo boss = ManagedSingleton<ConquerData>.Ins.GetOther();
            ManagedSingleton<ConquerData>.Ins.NowStatus = 2;
            // Sends flag 1 with the boss's heroId, where SendFight sends 0 with the target's own
            // heroId. curTypeId - 1 turns list types 1, 2, 3 into 0, 1, 2.
            BaseRequester<ConquerRequester>.Ins.Fight(info.heroId, win.curTypeId - 1, 1, boss.heroId);
        }


        /// <summary>
        /// Reply handler for Conquer_GetTarge_Boss, registered by OnClickBtn.
        /// </summary>
        void Fight(object data)
        {
            // Non-null data is the target's boss. The local info shadows the field, so this.info
            // (the clicked player) becomes TempTarge while the boss goes into SetOther. The popup
            // receives this item so its button can call FightTargeBoss.
            if (data != null)
            {
                ConquerInfo info = data as ConquerInfo;
                ManagedSingleton<ConquerData>.Ins.SetOther(info);
                ManagedSingleton<ConquerData>.Ins.TempTarge = this.info;
                Singleton<WindowManager>.Ins.Open<ConquerFightPopWindow>(UIRootType.PopUI, this);
            }
            else
            {
                // With no boss, TempTarge is cleared and the target itself becomes the stored
                // other. Types 2 and 3 rebuild info again, since this path depends only on
                // curTypeId and the row fields.
                ManagedSingleton<ConquerData>.Ins.TempTarge = null;
                switch (win.curTypeId)
                {
                    case 1:
                        ManagedSingleton<ConquerData>.Ins.SetOther(this.info);
                        break;
                    case 2:
                        info = new ConquerInfo(FInfo.heroId);
                        info.headId = FInfo.headId;
                        info.FramId = FInfo.frameId;
                        info.name = FInfo.name;
                        info.hot = FInfo.Power;
                        ManagedSingleton<ConquerData>.Ins.SetOther(this.info);
                        break;
                    case 3:
                        info = new ConquerInfo(GMInfo.heroId);
                        info.headId = GMInfo.headPhotoID;
                        info.FramId = GMInfo.frameID;
                        info.name = GMInfo.name;
                        info.hot = GMInfo.power;
                        ManagedSingleton<ConquerData>.Ins.SetOther(this.info);
                        break;
                }


                // The confirm callback is SendFight, and no cancel callback is given.
                TipsUtils.OpenPopView(string.Format(Singleton<Lang>.Ins.Get("是否要征服{0}征服成功后该玩家将向你提供征收"), info.name),
                     SendFight, 
                     null,
                     "挑战",
                     "取消",
                     "征服");
            }
        }
        /// <summary>
        /// Direct attack on the target. NowStatus is set to 2 before the request, as in
        /// FightTargeBoss. For curTypeId 2 the type argument is 1, and the target's heroId is
        /// passed in both hero slots.
        /// </summary>
        void SendFight()
        {
            ManagedSingleton<ConquerData>.Ins.NowStatus = 2;
            BaseRequester<ConquerRequester>.Ins.Fight(info.heroId, win.curTypeId - 1, 0, info.heroId);
        }

        /// <summary>
        /// 头像点击
        /// </summary>
        public void OnTip()
        {
            // Types 2 and 3 build info with extra fields (VIP, level, guild name, title) so it can
            // serve as a fallback profile. Type 1 reuses SetCon's info unchanged.
            switch (win.curTypeId)
            {
                case 2:
                    info = new ConquerInfo(FInfo.heroId);
                    info.headId = FInfo.headId;
                    info.FramId = FInfo.frameId;
                    info.name = FInfo.name;
                    info.hot = FInfo.Power;
                    info.VipLv = FInfo.vip;
                    info.level = FInfo.level;
                    info.guildName = FInfo.guildName;
                    info.titleId = FInfo.awaken;
                    break;
                case 3:
                    info = new ConquerInfo(GMInfo.heroId);
                    info.headId = GMInfo.headPhotoID;
                    info.FramId = GMInfo.frameID;
                    info.name = GMInfo.name;
                    info.hot = GMInfo.power;
                    info.VipLv = GMInfo.vipLevel;
                    info.level = GMInfo.level;
                    info.guildName = GMInfo.guildName;
                    info.titleId = GMInfo.TitleID;
                    break;
            }

            // A RankingBaseInfo reply opens the full profile. Any other reply, including null,
            // falls back to the locally built info.
            Singleton<EventModule>.Ins.WatchEvent(EventId.RoleBaseInfo, (data) =>
            {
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
            // The request is sent only after the watcher is in place.
            BaseRequester<MiscRequester>.Ins.GetOtherBriefInfo(info.heroId);
        }
    }
}
