/*
 * Binds one teammate slot in the team dungeon HUD to a TeamMember. SetPlayer shows or hides the
 * slot and fills in the name, head, frame and optional title, and resets HP to full. UnitHpChange
 * updates the bar only for the hero whose guid matches this member. SetFillAmount sets the bar
 * directly and clears the dead mask. Textures load through the owning view passed in the
 * constructor.
 */
using System;
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class MainTeamPlayerItem
    {
        private MainTeamPlayerItemComponent component;
        private TeamMember data;
        private BaseView win;

        public MainTeamPlayerItem(Transform trans, BaseView win)
        {
            this.win = win;
            component = new MainTeamPlayerItemComponent(trans);
            // The mask label is set once here, because SetPlayer only toggles the mask and never
            // rewrites its text.
            component.txt.text = Singleton<Lang>.Ins.Get("阵亡");
        }

        public void SetPlayer(TeamMember data)
        {
            this.data = data;
            // A null member hides the whole slot, and the null checks in the other methods then
            // make them do nothing.
            GameObjectUtil.SetActive(component.mTransform, data != null);
            if (data != null)
            {
                // A newly assigned member always starts at full HP with the mask hidden, until a
                // later HP event updates it.
                component.hpBarLight.fillAmount = 1;
                component.hpBarTxt.text = "100%";
                GameObjectUtil.SetActive(component.mask, false);
                var proto = data.proto;
                component.name.text = UIConfigure.GetAwakenTitleName(proto.TitleID) + proto.Name.ToStringUtf8();
                win.LoadTex2d(UIConfigure.GetHeadIcon(proto.HeadID), component.headIcon);
                UIConfigure.SetHeadFrameIcon(proto.FrameID, win, component.kuang);
                // A WearTitle of 0 means no title, which hides the title icon; otherwise the
                // title's icon, colour name and outline colour are applied.
                if (proto.WearTitle != 0)
                {
                    GameObjectUtil.SetActive(component.titleIcon, true);
                    TitleDB titleDB = DB.Get<TitleDB>(proto.WearTitle);
                    win.LoadTex2d(UIAssetDefine.AtLoadTitle + titleDB.icon, component.titleIcon);
                    component.title_Txt.text = Singleton<Lang>.Ins.DBGet(titleDB.colorname);
                    component.title_Txt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(titleDB.OutLineColor));
                }
                else
                {
                    GameObjectUtil.SetActive(component.titleIcon, false);
                }
            }
        }

        public void UnitHpChange(HeroData unit)
        {
            if (data == null) return;
            // HP events are broadcast to every slot; each slot keeps only the event whose guid
            // matches its member's converted hero id.
            if (unit.Guid == data.proto.Id.ToHeroIdLong())
            {
                // For example, an HP of 4567 out of 10000 gives a fill of 0.4567 and the text
                // "45.67%".
                double per = BigInt.DividerToDouble(unit.Hp, unit.MaxHp);
                component.hpBarLight.fillAmount = (float)per;
                component.hpBarTxt.text = (per * 100).ToString("F2") + "%";
                // The mask is shown here once HP reaches zero, but it is hidden again only by
                // SetPlayer or SetFillAmount.
                if (unit.Hp <= 0)
                {
                    GameObjectUtil.SetActive(component.mask, true);
                }
            }
        }

        public void SetFillAmount(float fillAmount)
        {
            // Empty slots are skipped, so a reset on load does not fill bars for slots with no
            // member.
            if (data != null)
            {
                component.hpBarLight.fillAmount = fillAmount;
                component.hpBarTxt.text = (fillAmount * 100).ToString("F2") + "%";
                GameObjectUtil.SetActive(component.mask, false);
            }
        }
    }
}
