/*
 * Drives one team slot in the 3v3 high-arena team view. The constructor caches child widgets by
 * fixed paths and wires the add button and the head button. SetData stores the member, team id,
 * slot index and a flag, then calls Refresh. Refresh picks one of three looks: a hidden slot when
 * the flag is 0, an empty slot showing only the add button when no member is set, or a filled slot
 * with head, frame, section badge, worn title, name, power and a leader mark. Both click handlers
 * read the stored member at click time, so they follow the latest SetData.
 */
using Google.Protobuf;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class HighArenaPlayer
    {
        private Image light;
        private Image kuang;
        private Image icon;
        private Image titleIcon;
        private Image IsLeader;
        private Image level;
        private GameObject player;
        private Text name;
        private Text hot;
        private Text titletxt;

        private S3Button Jia;
        private S3Button bg;
        private BaseView baseView;
        private Action<int> clickAc;
        /// <summary>
        /// Release hands this unit back to UnitFactory and clears rocker's link to it.
        /// </summary>
        private UIUnit unit;
        private UnitRocker rocker;
        private TeamMember actor;
        private int teamId;
        /// <summary>
        /// Slot index within the team; slot 0 gets the leader mark in Refresh.
        /// </summary>
        private int cell;
        /// <summary>
        /// Set from SetData's wuxing argument; 0 hides the whole slot in Refresh, and any other
        /// value lets it show.
        /// </summary>
        private int HasTeam;

        /// <summary>
        /// Find paths are fixed against the prefab layout. If a child is renamed, Find returns null
        /// and the chained GetComponent throws.
        /// </summary>
        public HighArenaPlayer(Transform transform, BaseView baseView)
        {
            this.baseView = baseView;
            light = transform.Find("Di2").GetComponent<Image>();
            kuang = transform.Find("player/HeadBg/HeadPhoto/Kuang").GetComponent<Image>();
            icon = transform.Find("player/HeadBg/HeadPhoto").GetComponent<Image>();
            titleIcon = transform.Find("player/HeadBg/TitleIcon").GetComponent<Image>();
            IsLeader = transform.Find("player/teamr").GetComponent<Image>();
            level = transform.Find("player/show/icon").GetComponent<Image>();
            player = transform.Find("player").gameObject;
            name = transform.Find("player/show/name").GetComponent<Text>();
            hot = transform.Find("player/show/hot").GetComponent<Text>();
            titletxt = transform.Find("player/HeadBg/TitleIcon/Title_Txt").GetComponent<Text>();

            Jia = transform.Find("jia").GetComponent<S3Button>();
            bg = transform.Find("player/HeadBg").GetComponent<S3Button>();
            Jia.OnClickEvent = OnClickLeaderSet;
            bg.OnClickEvent = OnClickHead;
        }

        /// <summary>
        /// wuxing defaults to 0, so a caller that omits it gets a hidden slot. Example:
        /// SetData(null, t, 1, cb, 1) shows an empty slot with only the add button.
        /// </summary>
        public void SetData(TeamMember actor, int teamId, int cell, Action<int> clickAc, int wuxing = 0)
        {
            this.actor = actor;
            this.teamId = teamId;
            this.cell = cell;
            this.clickAc = clickAc;
            HasTeam = wuxing;
            Refresh();
        }

        public void Refresh()
        {
            if (HasTeam == 0)
            {
                GameObjectUtil.SetActive(light, false);
                GameObjectUtil.SetActive(player, false);
                GameObjectUtil.SetActive(Jia, false);
            }
            else if (actor == null)
            {
                GameObjectUtil.SetActive(light, false);
                GameObjectUtil.SetActive(player, false);
                GameObjectUtil.SetActive(Jia, true);
            }
            else
            {
                GameObjectUtil.SetActive(light, true);
                GameObjectUtil.SetActive(player, true);
                GameObjectUtil.SetActive(Jia, false);

                var proto = actor.proto;

                baseView.LoadTex2d(UIConfigure.GetHeadIcon(proto.HeadID), icon);
                UIConfigure.SetHeadFrameIcon(proto.FrameID, baseView, kuang);
                // The badge path is the AtLoadHighArena prefix plus imageName from the
                // Arena3V3SectionDB row for the member's sectionId.
                var sectionDB = DB.Get<Arena3V3SectionDB>(actor.sectionId);
                baseView.LoadTex2d(UIAssetDefine.AtLoadHighArena + sectionDB.imageName, level);

                // WearTitle 0 means no worn title. Otherwise the TitleDB row supplies the icon,
                // the localized colored name and the outline color.
                if (proto.WearTitle != 0)
                {
                    GameObjectUtil.SetActive(titleIcon, true);
                    TitleDB config = DB.Get<TitleDB>(proto.WearTitle);
                    baseView.LoadTex2d(UIAssetDefine.AtLoadTitle + config.icon, titleIcon);
                    titletxt.text = Lang.Ins.DBGet(config.colorname);
                    titletxt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(config.OutLineColor));
                }
                else
                {
                    GameObjectUtil.SetActive(titleIcon, false);
                }

                name.text = actor.proto.Name.ToStringUtf8();
                // Power is formatted through BigInt's ToString(2).
                hot.text = new BigInt(actor.proto.Power).ToString(2);
                GameObjectUtil.SetActive(IsLeader, cell == 0);
            }
        }
        private void OnBtnClick()
        {
        }
        /// <summary>
        /// Redraws from the already stored member and slot data without changing them.
        /// </summary>
        public void RefreshActor()
        {
            Refresh();
        }

        /// <summary>
        /// Clears the rocker's link before recycling, so the rocker no longer points at a unit that
        /// UnitFactory may hand out again. Nulling unit makes a second call do nothing.
        /// </summary>
        public void Release()
        {
            if (unit != null)
            {
                unit.Release();
                rocker.SetUnit(null);
                UnitFactory.Ins.Recover(unit);
                unit = null;
            }
        }
        private void OnClickLeaderSet()
        {
            // While Arena3V3Data reports matching, the add button only shows a tip.
            if (ManagedSingleton<Arena3V3Data>.Ins.isMatch)
            {
                TipsUtils.OpenTips("匹配中无法邀请其他玩家");
                return;
            }
            // Only an empty slot opens the teammate chooser; on a filled slot the click does
            // nothing.
            if (actor == null)
            {
                WindowManager.Ins.Open<HighArenaChooseTeamr>();
            }
        }
        private void OnClickHead()
        {
            if (actor == null)
            {
                return;
            }

            var proto = actor.proto;
            // Clicking your own head opens nothing.
            if (GlobalModule.SelfData.HeroId.IsSame(proto.Id))
            {
                return;
            }

            // proto.Id is decoded into a fresh HeroId for the popup data.
            HeroId heroid = new HeroId();
            heroid.Decode(proto.Id);
            // Operation codes passed to the popup. 7 is added only when the local player leads the
            // team.
            List<int> operates = new List<int> { 0, 1, 2, 4 };
            if (ManagedSingleton<TeamData>.Ins.IsLeader)
            {
                operates.Add(7);
            }
            PopRoleInfoWindow.Data data = new PopRoleInfoWindow.Data
            {
                heroId = heroid,
                frameId = proto.FrameID,
                headId = proto.HeadID,
                level = proto.Level,
                name = proto.Name.ToStringUtf8(),
                guildName = proto.GuildName.ToStringUtf8(),
                vip = proto.VipLevel,
                mainDungeonLayer = proto.MainDungeonLayer,
                mainDungeonWave = proto.MainDungeonWave,
                wearTitle = proto.WearTitle,
                operates = operates
            };

            // The role-info popup opens on the AfficheUI root.
            WindowManager.Ins.Open<PopRoleInfoWindow>(UIRootType.AfficheUI, data);
        }
    }
}
