/*
 * Renders one invitable player in a scroll list from one of three sources: team invite info, guild
 * member info or friend info. Each source is mapped onto the same row widgets. Each loader also
 * records the player's HeroId and meridian stage, which the invite button uses later. OnClickEvent
 * checks that stage against the current scene's minimum before sending InvitePlayer, then marks
 * the button as invited and grays it. Any other data type leaves the row as it was from its
 * previous use.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// 队伍详情 玩家对象
    /// </summary>
    public class TeamMemberItem : UIExtern.LoopScrollCellItemDelegate
    {
        public TeamMemberItemComponent component;
        /// <summary>
        /// Reused across SetData calls; each loader re-initializes it in place instead of creating
        /// a new one.
        /// </summary>
        private HeroId heroId = new HeroId();
        /// <summary>
        /// Cached so the click handler can test the entry requirement without keeping the source
        /// object.
        /// </summary>
        private int meridianStage;
        private UI.BaseView view;
        public TeamMemberItem(UI.BaseView view)
        {
            this.view = view;
        }
        public override void Initialize(UIExtern.LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new TeamMemberItemComponent(transform);
            // The click handler is bound once here, because pooled cells are initialized once and
            // then refilled through SetData.
            component.btn.OnClickEvent = OnClickEvent;
            component.progress.text = Lang.Ins.Get("历史最高阶段");
        }
        public override void OnClear()
        {
            base.OnClear();
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            // The type tests run in order and only the first match loads. Null or any unknown type
            // matches none of them, so the row is not refreshed.
            if(data is TeamInviteInfo info)
            {
                LoadTeamCom(info);
            }
            else if(data is GuildMemberInfo minfo)
            {
                LoadGuildCom(minfo); 
            }
            else if(data is FriendInfo friendInfo)
            {
                LoadFriendCom(friendInfo);
            }

        }
        /// <summary>
        /// 队伍
        /// </summary>
        void LoadTeamCom(TeamInviteInfo info)
        {
            var proto = info.heroProto;
            heroId.Initialize(info.heroProto.Id.HeroID, info.heroProto.Id.PlatformID, info.heroProto.Id.ServerID);
            component.name.text = UIConfigure.GetAwakenTitleName(proto.TitleID) + proto.Name.ToStringUtf8();
            component.guildName.text = proto.GuildName.ToStringUtf8();
            component.hotNum.text = BigInt.ToString(proto.Power.A, proto.Power.B, 2, true);
            meridianStage = proto.MeridianStage;
            // The not-challenged text is chosen when info.layer is 0, while the stage number shown
            // is heroProto.TeamUpStage.
            component.stageTxt.text = info.layer == 0? Lang.Ins.Get("未挑战"): string.Format(Lang.Ins.Get("{0}阶段"), info.heroProto.TeamUpStage);
            component.btnTxt.text = Lang.Ins.Get("邀请");
            // Reset on every refill, because OnClickEvent grays the button after an invite and
            // pooled cells are reused for other players.
            component.btn.SetDefault();
            //加载头像
            view.LoadTex2d(UIConfigure.GetHeadIcon(proto.HeadID), component.headIcon);
            //加载头像框
            UIConfigure.SetHeadFrameIcon(proto.FrameID, view, component.kuang);
            if (proto.WearTitle != 0)
            {
                GameObjectUtil.SetActive(component.titleIcon, true);
                TitleDB titleDB = DB.Get<TitleDB>(proto.WearTitle);
                view.LoadTex2d(UIAssetDefine.AtLoadTitle + titleDB.icon, component.titleIcon);
                //加载 称号
                component.title_Txt.text = Lang.Ins.DBGet(titleDB.colorname);
                component.title_Txt.GetComponent<UIExtern.TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(titleDB.OutLineColor));
            }
            else
            {
                GameObjectUtil.SetActive(component.titleIcon, false);
            }
        }
        void LoadGuildCom(GuildMemberInfo info)
        {
            heroId.Initialize(info.heroId.Id, info.heroId.PlatformId, info.heroId.ServerId);
            component.name.text = UIConfigure.GetAwakenTitleName(info.TitleID)+info.name;
            component.guildName.text = info.guildName;
            // Guild power is an object with its own ToString, unlike the split A/B fields in the
            // team proto.
            component.hotNum.text = info.power.ToString(2, false);
            component.stageTxt.text = info.teamUpStage==0? Lang.Ins.Get("未挑战"): string.Format(Lang.Ins.Get("{0}阶段"), info.teamUpStage);
            component.btnTxt.text = Lang.Ins.Get("邀请");
            meridianStage = info.meridianStage;
            component.btn.SetDefault();
            //加载头像
            view.LoadTex2d(UIConfigure.GetHeadIcon(info.headPhotoID), component.headIcon);
            //加载头像框
            UIConfigure.SetHeadFrameIcon(info.frameID, view, component.kuang);
            if (info.wearTitle != 0)
            {
                GameObjectUtil.SetActive(component.titleIcon, true);
                TitleDB titleDB = DB.Get<TitleDB>(info.wearTitle);
                view.LoadTex2d(UIAssetDefine.AtLoadTitle + titleDB.icon, component.titleIcon);
                //加载 称号
                component.title_Txt.text = Lang.Ins.DBGet(titleDB.colorname);
                component.title_Txt.GetComponent<UIExtern.TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(titleDB.OutLineColor));
            }
            else
            {
                GameObjectUtil.SetActive(component.titleIcon, false);
            }
        }
        void LoadFriendCom(FriendInfo info)
        {
            heroId.Initialize(info.heroId.Id, info.heroId.PlatformId, info.heroId.ServerId); 
            // Friend rows take the awaken title prefix from the awaken field rather than from a
            // TitleID field.
            component.name.text = UIConfigure.GetAwakenTitleName(info.awaken)+info.name;
            component.guildName.text = info.guildName;
            meridianStage = info.meridianStage;
            component.hotNum.text = info.Power.ToString(2, false);
            component.stageTxt.text =info.teamUpStage==0? Lang.Ins.Get("未挑战"): string.Format(Lang.Ins.Get("{0}阶段"), info.teamUpStage);
            component.btnTxt.text = Lang.Ins.Get("邀请");
            component.btn.SetDefault();
            //加载头像
            view.LoadTex2d(UIConfigure.GetHeadIcon(info.headId), component.headIcon);
            //加载头像框
            UIConfigure.SetHeadFrameIcon(info.frameId, view, component.kuang);
            if (info.WearTitle != 0)
            {
                GameObjectUtil.SetActive(component.titleIcon, true);
                TitleDB titleDB = DB.Get<TitleDB>(info.WearTitle);
                view.LoadTex2d(UIAssetDefine.AtLoadTitle + titleDB.icon, component.titleIcon);
                //加载 称号
                component.title_Txt.text = Lang.Ins.DBGet(titleDB.colorname);
                component.title_Txt.GetComponent<UIExtern.TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(titleDB.OutLineColor));
            }
            else
            {
                GameObjectUtil.SetActive(component.titleIcon, false);
            }
        }
        void OnClickEvent()
        {
            // The requirement comes from the team's current scene, not from the row, so every row
            // is checked against the same minimum.
            var tempDB = ManagedSingleton<TeamData>.Ins.GetLayerDBBySceneId(ManagedSingleton<TeamData>.Ins.SceneCfgID);
            // For example, a player at meridian stage 2 against a minimum of 3 gets a tip and no
            // request is sent.
            if (meridianStage < tempDB.minMeridianStage)
            {
                TipsUtils.OpenLangTips("该玩家不满足条件");
                return;
            }
            BaseRequester<TeamRequester>.Ins.InvitePlayer(heroId);
            // The label and gray state change locally right after the request, without waiting for
            // a reply; the next SetData resets them.
            component.btnTxt.text = Lang.Ins.Get("已邀请");
            component.btn.SetGray(true);
        }
    }
}
