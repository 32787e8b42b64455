/*
 * Shows one member slot of a team: given a member proto it fills in name, power, head, frame and
 * worn title, and given null it shows an add button and a vacancy label instead. SetData stores
 * the proto and redraws at once, loading textures through the view passed to the constructor.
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
    public class TeamCellItem
    {
        public TeamCellItemComponent component;
        private TeamMemberClientProto proto;
        private UI.BaseView view;
        public TeamCellItem(Transform transform, UI.BaseView view) 
        {
            this.view = view;
            component = new TeamCellItemComponent(transform);
        }
        public void SetData(TeamMemberClientProto data)
        {
            this.proto = data;
            LoadCom();
        }
        void LoadCom()
        {
            // The three toggles share one null test, so a filled slot and an empty slot never show
            // the head and the add button together.
            GameObjectUtil.SetActive(component.headBg, proto != null);
            GameObjectUtil.SetActive(component.addBtn, proto == null);
            GameObjectUtil.SetActive(component.hot, proto != null);
            if (proto != null)
            {
                HeroProfileProto heroProto = proto.Member;
                // The awaken title prefix is joined directly to the UTF-8 name, with no separator
                // between them.
                component.name.text = UIConfigure.GetAwakenTitleName(heroProto.TitleID) + heroProto.Name.ToStringUtf8();

                // Power arrives split into the proto's A and B parts, and BigInt.ToString combines
                // them into the shown text.
                component.hotNum.text = BigInt.ToString(heroProto.Power.A, heroProto.Power.B, 2, true);
                //加载头像
                view.LoadTex2d(UIConfigure.GetHeadIcon(heroProto.HeadID), component.headIcon);
                //加载头像框
                UIConfigure.SetHeadFrameIcon(heroProto.FrameID, view, component.kuang);


                // A WearTitle of zero hides the title icon; any other value looks up a TitleDB row
                // that supplies the icon, the localized colored name and the outline color.
                if (heroProto.WearTitle != 0)
                {
                    GameObjectUtil.SetActive(component.titleIcon, true);
                    TitleDB titleDB = DB.Get<TitleDB>(heroProto.WearTitle);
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
                // For an empty slot only the name label is rewritten, to the localized vacancy
                // text; the other texts are not reset.
                component.name.text = Lang.Ins.Get("虚位已待");
            }
        }
    }


}
