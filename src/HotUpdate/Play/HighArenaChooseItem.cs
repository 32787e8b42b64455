/*
 * Drives one cell of the 3v3 high-arena team-invite list, which the owning HighArenaChooseTeamr
 * window fills with recommended players, friends or guild members depending on its curTypeId.
 * SetData dispatches to SetCon, SetF or SetGM. Each of these stores its record, hides the cell for
 * the local player, and fills name, power, head, frame, section badge and worn title. The invite
 * button and the head tip read curTypeId again at click time to pick the stored record, so the
 * window's mode must match the cell's last data. Invites are refused on the client once the team
 * has four or more members.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using HotUpdate.UI;
using AOT;
using Proto;
namespace HotUpdate.Play
{
    public class HighArenaChooseItem : LoopScrollCellItemDelegate
    {
        /// <summary>
        /// OnTip also rebuilds this in friend and guild modes, so the player popup can fall back to
        /// it.
        /// </summary>
        public HighRecommend info;
        private FriendInfo FInfo;
        private GuildMemberInfo GMInfo;
        private HighArenaChooseTeamr win;
        private HightArenaFIghtItemComponent component;
        public HighArenaChooseItem(HighArenaChooseTeamr window)
        {
            this.win = window;
        }
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            this.component = new HightArenaFIghtItemComponent(transform);
            this.component.go.OnClickEvent = this.OnClickBtn;
            this.component.headBg.OnClickEvent = this.OnTip;
        }
        public override void OnClear()
        {
            base.OnClear();
        }
        public override void SetData(object data)
        {
            base.SetData(data);
            // Any curTypeId other than the three listed leaves the cell showing its previous data;
            // only the button label is refreshed.
            switch (win.curTypeId)
            {
                case HighArenaChooseTeamr.ConTentType:
                    SetCon(data);
                    break;
                case HighArenaChooseTeamr.FriendType:
                    SetF(data);
                    break;
                case HighArenaChooseTeamr.GuildType:
                    SetGM(data);
                    break;
            }
            this.RefreshBtn();
        }
        void SetCon(object data)
        {
            this.info = (data as HighRecommend);
            HeroId heroId = new HeroId();
            heroId.DecodeForHeroIDProto(info.proto.Id);

            // Only the Id part of the HeroId is compared, not platform or server; the early return
            // skips all filling for the hidden cell.
            if (heroId.Id == GlobalModule.SelfData.HeroId.Id)
            {
                GameObjectUtil.SetActive(this.component.mTransform, false);
                return;
            }
            else
            {
                GameObjectUtil.SetActive(this.component.mTransform, true);
            }
            // The name arrives as a protobuf byte string and is decoded as UTF-8.
            this.component.name_Txt.text = info.proto.Name.ToStringUtf8();
            BigInt bigInt = new BigInt(info.proto.Power);
            this.component.hotTxt.text = bigInt.ToString(2);
            // Recommended players are always treated as online; for other sources SetOnline can
            // hide the cell again after the self check has shown it.
            SetOnline(0);
            this.win.LoadTex2d(UIConfigure.GetHeadIcon(info.proto.HeadID), component.headPhoto);
            UIConfigure.SetHeadFrameIcon(info.proto.FrameID, win, component.kuang);
            // The section row for the player's sectionId supplies the icon image and the rank
            // text.
            var dbData = DB.Get<Arena3V3SectionDB>(info.sectionId);
            this.win.LoadTex2d(UIAssetDefine.AtLoadHighArena + dbData.imageName, component.icon);
            component.ranktxt.text = dbData.subName;
            // WearTitle 0 means no title and hides the title icon; otherwise the TitleDB row
            // supplies the icon, the localized name and an outline colour parsed from hex.
            if (info.proto.WearTitle != 0)
            {
                component.titleIcon.SetActive(true);
                TitleDB _titleBaseDB = DB.Get<TitleDB>(info.proto.WearTitle);
                this.win.LoadTex2d(UIAssetDefine.AtLoadTitle + _titleBaseDB.icon, component.titleIcon);
                component.title_Txt.text = Singleton<Lang>.Ins.DBGet(_titleBaseDB.colorname);
                component.title_Txt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(_titleBaseDB.OutLineColor));
            }
            else
            {
                component.titleIcon.SetActive(false);
            }
        }
        void SetF(object data)
        {
            this.FInfo = (data as FriendInfo);
            // Friends found in ConquerData's list or as its Boss are hidden in the same way as the
            // local player.
            if ( this.FInfo.heroId.Id == GlobalModule.SelfData.HeroId.Id || this.IsSameDoorMat(this.FInfo.heroId))
            {
                GameObjectUtil.SetActive(this.component.mTransform, false);
                return;
            }
            else
            {
                GameObjectUtil.SetActive(this.component.mTransform, true);
            }
            this.component.name_Txt.text = this.FInfo.name;
            this.component.hotTxt.text = this.FInfo.Power.ToString(2);
            SetOnline(1);
            this.win.LoadTex2d(UIConfigure.GetHeadIcon(this.FInfo.headId), component.headPhoto);
            UIConfigure.SetHeadFrameIcon(this.FInfo.frameId, win, component.kuang);
            var huizhanData = DB.Get<Arena3V3SectionDB>(this.FInfo.sectionId);
            this.win.LoadTex2d(UIAssetDefine.AtLoadHighArena + huizhanData.imageName, component.icon);
            component.ranktxt.text = huizhanData.subName;
            if (FInfo.WearTitle != 0)
            {
                component.titleIcon.SetActive(true);
                TitleDB _titleBaseDB = DB.Get<TitleDB>(FInfo.WearTitle);
                this.win.LoadTex2d(UIAssetDefine.AtLoadTitle + _titleBaseDB.icon, component.titleIcon);
                component.title_Txt.text = Singleton<Lang>.Ins.DBGet(_titleBaseDB.colorname);
                component.title_Txt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(_titleBaseDB.OutLineColor));
            }
            else
            {
                component.titleIcon.SetActive(false);
            }
        }
        void SetGM(object data)
        {
            this.GMInfo = (data as GuildMemberInfo);
            if ( this.GMInfo.heroId.Id == GlobalModule.SelfData.HeroId.Id || this.IsSameDoorMat(this.GMInfo.heroId))
            {
                GameObjectUtil.SetActive(this.component.mTransform, false);
                return;
            }
            else
            {
                GameObjectUtil.SetActive(this.component.mTransform, true);
            }
            this.component.name_Txt.text = this.GMInfo.name;
            this.component.hotTxt.text = this.GMInfo.power.ToString(2);
            this.SetOnline(2);
            this.win.LoadTex2d(UIConfigure.GetHeadIcon(this.GMInfo.headPhotoID), component.headPhoto);
            UIConfigure.SetHeadFrameIcon(this.GMInfo.frameID, win, component.kuang);
            var huizhanData = DB.Get<Arena3V3SectionDB>(this.GMInfo.sectionId);
            this.win.LoadTex2d(UIAssetDefine.AtLoadHighArena + huizhanData.imageName, component.icon);
            component.ranktxt.text = huizhanData.subName;
            if (this.GMInfo.wearTitle != 0)
            {
                component.titleIcon.SetActive(true);
                TitleDB _titleBaseDB = DB.Get<TitleDB>(this.GMInfo.wearTitle);
                this.win.LoadTex2d(UIAssetDefine.AtLoadTitle + _titleBaseDB.icon, component.titleIcon);
                component.title_Txt.text = Singleton<Lang>.Ins.DBGet(_titleBaseDB.colorname);
                component.title_Txt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(_titleBaseDB.OutLineColor));
            }
            else
            {
                component.titleIcon.SetActive(false);
            }
        }
        /// <summary>
        /// Maps each source to an offline value where 0 means online, then shows the cell only when
        /// that value is 0. Type 0 (recommended) is always 0. Type 1 turns the friend's online flag
        /// into 0 or 2. Type 2 uses the guild member's offlineTime as it is, so any non-zero value
        /// hides that member. Must run after SetF or SetGM has stored FInfo or GMInfo.
        /// </summary>
        public void SetOnline(int type)
        {
            long offlineTime = 0;
            switch (type)
            {
                case 0:
                    offlineTime = 0;
                    break;
                case 1:
                    offlineTime = this.FInfo.online == true ? 0 : 2;
                    break;
                case 2:
                    offlineTime = GMInfo.offlineTime;
                    break;
            }
            GameObjectUtil.SetActive(this.component.mTransform, offlineTime == 0);
        }

        public override void OnSelectedChanged()
        {
            base.OnSelectedChanged();

        }
        private void RefreshBtn()
        {
            // The label is the same localized invite text in every mode.
            this.component.goTxt.text = Singleton<Lang>.Ins.Get("邀请");
        }
        private void OnClickBtn()
        {
            // The full-team check runs before any request is sent; the invite target is then taken
            // from the record that matches the window's current mode.
            if (ManagedSingleton<TeamData>.Ins.MemberCount >= 4) {
                TipsUtils.OpenTips("队伍已满");
                return;
            
            }
            switch (win.curTypeId)
            {
                case HighArenaChooseTeamr.ConTentType:
                    BaseRequester<TeamRequester>.Ins.InvitePlayer(this.info.heroid);
     
                    break;
                case HighArenaChooseTeamr.FriendType:
                    BaseRequester<TeamRequester>.Ins.InvitePlayer(this.FInfo.heroId);
            
                    break;
                case HighArenaChooseTeamr.GuildType:
                    BaseRequester<TeamRequester>.Ins.InvitePlayer(this.GMInfo.heroId);
                   
                    break;
            }
        }
        public bool IsSameDoorMat(HeroId heroId)
        {
            // Linear scan of ConquerData's list, matching on Id alone; the Boss, if one is set, is
            // then checked the same way.
            foreach (ConquerInfo data in ManagedSingleton<ConquerData>.Ins.GetDoorMatData())
            {
                if (data.heroId.Id == heroId.Id)
                {
                    return true;
                }
            }
            if(ManagedSingleton<ConquerData>.Ins.Boss!= null)
            {
                if (ManagedSingleton<ConquerData>.Ins.Boss.heroId.Id == heroId.Id)
                {
                    return true;
                }
            }
            return false;
        }
        public void OnTip()
        {
            // In recommended mode info already holds the record from SetCon. In friend and guild
            // modes a HighRecommend is built from the stored record, so the fallback popup and the
            // brief-info request work on one shape.
            switch (win.curTypeId)
            {
                case HighArenaChooseTeamr.FriendType:
                    info = new HighRecommend();
                    info.heroid = FInfo.heroId;
                    info.headId = FInfo.headId;
                    info.FramId = FInfo.frameId;
                    info.name = FInfo.name;
                    info.hot = FInfo.Power;
                    info.VipLv = FInfo.vip;
                    info.level = FInfo.level;
                    info.guildName = FInfo.guildName;
                    info.titleId = FInfo.awaken;
                    break;
                case HighArenaChooseTeamr.GuildType:
                    info = new HighRecommend();
                    info.heroid = GMInfo.heroId;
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
            // The reply handler is watched before GetOtherBriefInfo is sent. If the reply is a
            // RankingBaseInfo the popup uses it; otherwise it falls back to info.proto when that
            // is set, and to the locally built info when it is not.
            Singleton<EventModule>.Ins.WatchEvent(EventId.RoleBaseInfo, (data) =>
            {
                var baseInfo = data as RankingBaseInfo;
                if (baseInfo != null)
                {
                    TipsUtils.OpenPalyerPop(baseInfo);
                }
                else
                {
                    if (info.proto != null)
                    {
                        TipsUtils.OpenPalyerPop(info.proto);
                    }
                    else
                    {
                        TipsUtils.OpenPalyerPop(info);
                    }
                }
            }, 1);
            BaseRequester<MiscRequester>.Ins.GetOtherBriefInfo(info.heroid);
        }
    }
}
