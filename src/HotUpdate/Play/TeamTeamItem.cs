/*
 * Lists one joinable team in a scroll list. It fills up to three member slots through TeamCellItem
 * and shows either a join button or a full badge. Initialize builds one TeamCellItem per child of
 * the group object. SetData then fills the slots in order from the team's member list, leaving
 * later slots empty. The join button sends JoinTeam with the team id and scene id.
 */
using LitJson;
using TMPro;
using Proto;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// 队伍详情 玩家对象
    /// </summary>
    public class TeamTeamItem : UIExtern.LoopScrollCellItemDelegate
    {
        public TeamTeamItemComponent component;
        private TeamClientProto proto;
        /// <summary>
        /// Sized for three slots. Initialize writes one entry per child of the group, and
        /// LoadPlayer calls SetData on every entry.
        /// </summary>
        private TeamCellItem[] playerItems = new TeamCellItem[3];

        private UI.BaseView view;
        public TeamTeamItem(UI.BaseView view)
        {
            this.view = view;
        }
        public override void Initialize(UIExtern.LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new TeamTeamItemComponent(transform);
            for (int i=0; i< component.group.transform.childCount;i++)
            {
                playerItems[i] = new TeamCellItem(component.group.transform.GetChild(i),view);
            }
            component.btn.OnClickEvent = OnClickEvent;
        }
        public override void OnRegister()
        {
        }
        public override void OnUnRegister()
        {

        }

        public override void SetData(object data)
        {
            base.SetData(data);
            proto = data as TeamClientProto;
            LoadCom();
            LoadPlayer();
        }
        void LoadCom()
        {
            component.txt.text = Lang.Ins.Get("加入");
            component.fullTxt.text = Lang.Ins.Get("队满");
        }

        void LoadPlayer()
        {
            bool isFull = true;
            for (int i = 0; i < playerItems.Length; i++)
            {
                TeamMemberClientProto memberProto = null;
                // Slot i is filled when the list has at least i+1 members. For example, 2 members
                // fill slots 0 and 1, leave slot 2 empty, and clear isFull.
                if (proto.Member.Count >= i + 1)
                {
                    memberProto = proto.Member[i];
                }
                else 
                {
                    isFull = false;
                }
                playerItems[i].SetData(memberProto);
            }
            // Exactly one of the join button and the full badge is shown.
            GameObjectUtil.SetActive(component.btn, !isFull);
            GameObjectUtil.SetActive(component.fullIma, isFull);
        }
        void OnClickEvent()
        {
            BaseRequester<TeamRequester>.Ins.JoinTeam(proto.TeamID, proto.SceneCfgID);
        }
    }
}
