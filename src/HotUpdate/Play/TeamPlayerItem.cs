/*
 * Shows one seat of the player's own team. A filled seat shows the member's name, power, head,
 * frame and title, an empty seat shows an invite button, and nothing shows when the player has no
 * team. RefreshData takes a stage row, then shows the member's record for that stage and whether
 * they meet its entry condition. The row remembers that db, so later SetData calls apply it again.
 * The invite button opens the invite window for the remembered db, and the head opens a role info
 * popup with a list of allowed operations.
 */
using LitJson;
using System.Collections.Generic;
using TMPro;
using Proto;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// 队伍详情 玩家对象
    /// </summary>
    public class TeamPlayerItem
    {
        private TeamPlayerItemComponent component;
        private TeamMember teamMember;

        private TeamMountainDB db;
        private UI.BaseView view;
        public TeamPlayerItem(Transform transform, UI.BaseView view)
        {
            this.view = view;
            component = new TeamPlayerItemComponent(transform);
            // Both handlers are bound once here and read teamMember and db at click time, so they
            // follow later SetData and RefreshData calls.
            component.add_Btn.OnClickEvent = OnClickInvite;
            component.headBg.OnClickEvent = OnClickHead;

        }
        public void OnRegister()
        {
        }
        public void OnUnRegister()
        {
        }
        /// <summary>
        /// 设置
        /// </summary>
        public void SetData(TeamMember data)
        {
            teamMember = data;
            LoadCom();
        }
        void LoadCom()
        {
            // There are three states: in a team with a member, in a team with an empty seat (add
            // button shown), and no team, where both are hidden.
            if (ManagedSingleton<TeamData>.Ins.HasTeam)
            {
                if(teamMember!= null)
                {
                    GameObjectUtil.SetActive(component.playerGroup, true);
                    GameObjectUtil.SetActive(component.add_Btn, false);
                    var proto = teamMember.proto;
                    component.name.text = proto.Name.ToStringUtf8();
                    component.hotNum.text = BigInt.ToString(proto.Power.A, proto.Power.B, 2, true);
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
                else
                {
                    GameObjectUtil.SetActive(component.playerGroup, false);
                    GameObjectUtil.SetActive(component.add_Btn, true);
                }
            }
            else
            {
                GameObjectUtil.SetActive(component.playerGroup, false);
                GameObjectUtil.SetActive(component.add_Btn, false);
            }
            // db stays null until RefreshData has been called once, so the first SetData skips the
            // stage record.
            if(db!= null)
            {
                RefreshData(db);
            }
           
        }
        /// <summary>
        /// 刷新等级
        /// </summary>
        public void RefreshData(TeamMountainDB db)
        {
            this.db = db;
            // db is stored before this check, so an empty seat still remembers it for the invite
            // button and for later SetData calls.
            if (teamMember == null)
            {
                return;
            }
            // passLayer maps a stage to the layer shown as today's record; a missing key shows the
            // not-challenged text.
            if(teamMember.passLayer.ContainsKey(db.stage))
            {
                component.recordTxt.text = string.Format(Lang.Ins.Get("今日记录：第{0}层"), teamMember.passLayer[db.stage]);
            }
            else
            {
                component.recordTxt.text = Lang.Ins.Get("今日记录：未挑战");
            }
            // When the member fails CanEnter, the condition text appears and the record text sits
            // lower, at y -25 instead of -5.
            bool meridian = teamMember.CanEnter(db);
            GameObjectUtil.SetActive(component.conditionTxt, !meridian);
            if (meridian)
            {
                ((component.recordTxt.transform as RectTransform)).anchoredPosition = new Vector2(0, -5);
            }
            else
            {
                ((component.recordTxt.transform as RectTransform)).anchoredPosition = new Vector2(0, -25);
            }
        }

        void OnClickInvite()
        {
            // The invite window receives the last db given to RefreshData, which is null if
            // RefreshData was never called.
            AOT.Singleton<WindowManager>.Ins.Open<TeamInviteMemberWindow>(UIRootType.PopUI, db);
        }
        void OnClickHead()
        {
            if (teamMember == null)
            {
                return;
            }
            var proto = teamMember.proto;
            // Clicking one's own head opens nothing.
            if (GlobalModule.SelfData.HeroId.IsSame(proto.Id))
            {
                return;
            }
            HeroId heroId = new HeroId();
            heroId.Decode(proto.Id);
            // Operation codes 0, 1, 2 and 4 are offered to every member, and 7 is added only when
            // the local player leads the team.
            List<int> operates = new List<int>() { 0, 1, 2, 4 };
            if (ManagedSingleton<TeamData>.Ins.IsLeader){
                operates.Add(7);
            }
            PopRoleInfoWindow.Data data = new PopRoleInfoWindow.Data()
            {
                heroId = heroId,
                frameId = proto.FrameID,
                headId = proto.HeadID,
                level = proto.Level,
                name = proto.Name.ToStringUtf8(),
                guildName = proto.GuildName.ToStringUtf8(),
                vip = proto.VipLevel,
                mainDungeonLayer = proto.MainDungeonLayer,
                mainDungeonWave = proto.MainDungeonWave,
                wearTitle = proto.WearTitle,
                operates = operates,
            };
            AOT.Singleton<WindowManager>.Ins.Open<PopRoleInfoWindow>(UIRootType.AfficheUI, data);
        }
    }
}
