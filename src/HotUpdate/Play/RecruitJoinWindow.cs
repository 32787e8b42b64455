/*
 * Shows a recruiting team before the player asks to join it. OnInited builds the component and
 * four member slot views. SwitchView takes a TeamClientProto, resets the requirement flags, copies
 * the team's requirements into zhaomu and calls FreshList, which fills the title, the slots and
 * the level and power lines. FreshList clears IsNeedLvl or IsNeedPower when the player falls
 * short, and onBtnJoin reads those flags. MemHeadsView drives one slot, showing either a member or
 * an add button that calls back into the window.
 */
using System;
using System.Collections.Generic;
using AOT;
using UnityEngine;
using UnityEngine.UI;
using Proto;
using Google.Protobuf;
using LitJson;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class RecruitJoinWindow : DoWindow
    {
        /// <summary>
        /// Built from the proto in SwitchView; FreshList reads needLevel, needPower and db from it.
        /// </summary>
        private TeamZhaoMuData zhaomu;
        private TeamClientProto teamMsg;
        private int teamId;
        /// <summary>
        /// The effective level requirement, computed in FreshList as the higher of the team's and
        /// the map's minimum; reset to 0 in OnUnRegister.
        /// </summary>
        private int needLvl = 0;
        private Transform transform;
        private RecruitJoinComponent Component;
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }
        protected override void OnInited()
        {
            base.OnInited();
            transform = RectTransform;
            Component = new RecruitJoinComponent(transform);
            // Four slots, matching the fixed team size of 4 shown in the title; each one is the
            // child named item0 to item3 under bg.
            for (int i = 0; i < 4; i++)
            {
                MemHeadsView view = new MemHeadsView();
                view.Init(Component.bg.transform.Find(string.Format("item{0}", i)), i, this);
                views.Add(view);
            }
            Component.needLevelBg.text = Singleton<Lang>.Ins.Get("入队需求等级");
            Component.needpowerBg.text = Singleton<Lang>.Ins.Get("入队需求评分");
            GameObjectUtil.SetActive(Component.needLevelBg, false);
            GameObjectUtil.SetActive(Component.needpowerBg, false);
            Component.text.text = Singleton<Lang>.Ins.Get("申请加入");
            Component.joinBtn.OnClickEvent = onBtnJoin;
            // A press on the window's root PointEvent closes the window.
            transform.GetComponent<PointEvent>().OnClickDownEvent = onBtnClose;
        }
        private List<MemHeadsView> views = new List<MemHeadsView>();
        private bool IsNeedLvl = true;      //等级需求  这两个判定通行证
        private bool IsNeedPower = true;    //战力需求
        private bool isNeedLock = true;         //解锁需求
        private bool hasTimes = true;           //次数需求
        private bool isWuxingCostEnough = true; //道具需求

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // The flags are reset before each show because FreshList only ever sets them to false;
            // without this, a shortfall against an earlier team would still block joining a later
            // one.
            IsNeedLvl = true;
            IsNeedPower = true;
            isNeedLock = true;
            hasTimes = true;
            isWuxingCostEnough = true;

            // data must be a TeamClientProto: any other value leaves teamMsg null, and the next
            // line then throws.
            teamMsg = data as TeamClientProto;
            zhaomu = new TeamZhaoMuData { db = DB.Get<MapBaseDB>(teamMsg.SceneCfgID), teamId = teamMsg.TeamID, sceneId = teamMsg.SceneCfgID, needLevel = teamMsg.RequireLevel, needPower = teamMsg.RequirePower };
            FreshList(teamMsg);
        }

        protected override void OnUnRegister()
        {
            foreach (var view in views)
            {
                view.Release();
            }
            IsNeedLvl = true;
            IsNeedPower = true;
            needLvl = 0;
            base.OnUnRegister();
        }
        private void onBtnJoin()
        {
            // Checks run in order, and the first one that fails logs and returns; being in any
            // team, this one or another, blocks joining.
            if (GlobalModule.SelfData.teamId > 0)
            {
                if (GlobalModule.SelfData.teamId == teamId)
                {
                    LogUtil.LogError("RecruitJoinWindow onBtnJoin - 您已经在此队伍中");
                    return;
                }
                LogUtil.LogError("RecruitJoinWindow onBtnJoin - 已经有队伍了");
                return;
            }
            if (GlobalModule.SelfData.level < needLvl)
            {
                LogUtil.LogError("RecruitJoinWindow onBtnJoin - 您的等级不足，无法加入");
                return;
            }
            if (!isWuxingCostEnough)
            {
                LogUtil.LogError("RecruitJoinWindow onBtnJoin - 材料不足，无法加入");
                return;
            }
            if (!isNeedLock)
            {
                LogUtil.LogError("RecruitJoinWindow onBtnJoin - 你尚未解锁次关卡，无法加入");
                return;
            }
            if (!hasTimes)
            {
                LogUtil.LogError("RecruitJoinWindow onBtnJoin - 今日挑战次数已用完，无法加入");
                return;
            }
            if (!IsNeedLvl)
            {
                LogUtil.LogError("RecruitJoinWindow onBtnJoin - 你的角色等级不符合入队需求，无法申请");
                return;
            }
            if (!IsNeedPower)
            {
                LogUtil.LogError("RecruitJoinWindow onBtnJoin - 你的角色评分不符合入队需求，无法申请");
                return;
            }
            Close();
            return;
        }
        private void onBtnClose()
        {
            Close();
        }
        private void FreshList(TeamClientProto teamClientProto)
        {
            teamId = teamClientProto.TeamID;
            Component.title.text = "";
            // The title is filled only when the scene config is a MapDB; otherwise it stays empty
            // from the line above. The count reads, for example, [2/4] for two members.
            if (DB.Get<MapBaseDB>(teamClientProto.SceneCfgID) is MapDB tmpDB)
            {
                var str = Singleton<Lang>.Ins.DBGet(tmpDB.BaseName) + "  " + string.Format(Singleton<Lang>.Ins.Get("Lv.{0}"), tmpDB.BaseMinLevel) + Singleton<Lang>.Ins.Get("以上") + string.Format("<color=#38e375>[{0}/{1}]</color>", teamClientProto.Member.Count, 4);
                Component.title.text = str;
            }
            // Slots past the member count get a null proto, which shows the add button wired to
            // OnJoinErrClick; members beyond the fourth have no slot.
            for (int i = 0; i < views.Count; i++)
            {
                if (i < teamClientProto.Member.Count)
                {
                    views[i].Refresh(teamClientProto.Member[i].Member);
                }
                else
                {
                    views[i].Refresh(null, () =>
                    {
                        OnJoinErrClick();
                    });
                }
            }
            //显示等级需求和战力需求
            needLvl = zhaomu.needLevel > zhaomu.db.BaseMinLevel ? zhaomu.needLevel : zhaomu.db.BaseMinLevel;
            GameObjectUtil.SetActive(Component.needLevelBg, true);
            // needLvl, set just above, is the larger of the two requirements: a team asking for 30
            // on a map with minimum 25 gives 30, and a team asking for 0 gives 25. Meeting it
            // shows the level in green; otherwise it shows in red and IsNeedLvl is cleared.
            if (GlobalModule.SelfData.level >= needLvl)
            {
                Component.needLevel.text = ColorUtil.GetColorStr(string.Format(Singleton<Lang>.Ins.Get("{0}级"), needLvl), ColorUtil.EColor.GREEN);
            }
            else
            {
                IsNeedLvl = false;
                Component.needLevel.text = ColorUtil.GetColorStr(string.Format(Singleton<Lang>.Ins.Get("{0}级"), needLvl), ColorUtil.EColor.RED);
            }
            GameObjectUtil.SetActive(Component.needpowerBg, true);
            // Power is compared with the team's RequirePower using the same green, red and flag
            // rule.
            if (ManagedSingleton<ActorData>.Ins.GetMainActorPower() >= zhaomu.needPower)
            {
                Component.needPower.text = ColorUtil.GetColorStr(zhaomu.needPower, ColorUtil.EColor.GREEN);
            }
            else
            {
                IsNeedPower = false;
                Component.needPower.text = ColorUtil.GetColorStr(zhaomu.needPower, ColorUtil.EColor.RED);
            }
        }
        /// <summary>
        /// Called from an empty slot's add button; it only logs, and only while teamId is positive.
        /// </summary>
        public void OnJoinErrClick()
        {
            if (teamId > 0)
            {
                LogUtil.LogError("RecrutJoinWindow OnJoinErrClick -您已经在此队伍中");
            }
        }
    }


    /// <summary>
    /// One member slot: Init caches the child widgets by name, and Refresh shows either a member's
    /// head, name, level, power and frame, or the add button.
    /// </summary>
    public class MemHeadsView
    {
        private Transform transform;
        private RecruitJoinWindow win;
        //player
        private Transform playerObj;
        private Image icon;
        private Image frameImg;//头像框
        private Text name, level, power;

        private S3Button addBtn;
        /// <summary>
        /// Callback for the add button; it is replaced only when Refresh receives a null member.
        /// </summary>
        private Action back;
        private HeroProfileProto memProto;

        /// <summary>
        /// Expects children named onBtn and player, with iconhead, iconframe, name, level and zl
        /// under player.
        /// </summary>
        public void Init(Transform tras, int i, RecruitJoinWindow w)
        {
            transform = tras;
            win = w;
            addBtn = transform.Find("onBtn").GetComponent<S3Button>();
            addBtn.OnClickEvent = OnAddClick;
            playerObj = transform.Find("player");
            icon = playerObj.Find("iconhead").GetComponent<Image>();
            frameImg = playerObj.Find("iconframe").GetComponent<Image>();
            name = playerObj.Find("name").GetComponent<Text>();
            level = playerObj.Find("level").GetComponent<Text>();
            power = playerObj.Find("zl").GetComponent<Text>();
        }

        public void Refresh(HeroProfileProto _memProto, Action fback = null)
        {
            memProto = _memProto;
            //加载数据
            bool p = memProto != null;
            GameObjectUtil.SetActive(playerObj, p);
            // The frame is hidden first so that a previous member's frame does not stay visible
            // when the new member has no frame or an unknown FrameID.
            GameObjectUtil.SetActive(frameImg, false); //先隐藏头像框
            if (memProto != null)
            {
                GameObjectUtil.SetActive(addBtn, false);
                win.LoadTex2d(UIConfigure.GetHeadIcon(memProto.Race, true), icon, null, false);
                // The name arrives as protobuf bytes and is decoded as UTF-8.
                name.text = memProto.Name.ToStringUtf8();
                level.text = memProto.Level.ToString();
                power.text = memProto.Power.ToString();
                // Any non-negative FrameID is looked up, and the frame is shown only if a
                // PhotoFrameDB entry exists.
                if (memProto.FrameID >= 0)
                {
                    //显示头像框
                    var db = DB.Get<PhotoFrameDB>(memProto.FrameID);
                    if (db != null)
                    {
                        GameObjectUtil.SetActive(frameImg, true);
                        win.LoadTex2d(UIAssetDefine.AtLoadChat + "/photo/" + db.icon, frameImg, null, false);
                    }
                }
            }
            else
            {
                back = fback;
                GameObjectUtil.SetActive(addBtn, true);
            }
        }

        private void OnAddClick()
        {
            if (back != null) back();
        }
        /// <summary>
        /// Drops the member reference; the widgets keep their last content until the next Refresh.
        /// </summary>
        public void Release()
        {
            memProto = null;
        }
    }
}
