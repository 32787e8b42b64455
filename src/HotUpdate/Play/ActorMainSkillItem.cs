/*
 * Fills one skill cell with the skill's icon, name and level, its description with the parameters
 * substituted, a percentage bonus and a pair of before/after level labels. Textures load through
 * the ActorSelectWindow obtained from the WindowManager, so the icon is left unchanged when that
 * window is not available.
 */
using AOT;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ActorMainSkillItem:LoopScrollCellItemDelegate
    {
        private ActorSkillItemComponent component;
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new ActorSkillItemComponent(transform);
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            Skill skill = data as Skill;
            ActorSelectWindow win = Singleton<WindowManager>.Ins.Get<ActorSelectWindow>();
            win?.LoadTex2d(UIAssetDefine.AtLoadSkill + skill.Describe.icon, component.icon_Ima);
            component.level_Txt.text = "Lv." + skill.Level.ToString();
            component.name_Txt.text = Lang.Ins.DBGet(skill.Describe.name);
            string text = Lang.Ins.DBGet(skill.Describe.describe);
            // The skill's parameters are filled into the description when it has any; otherwise
            // the plain description is shown.
            if (!string.IsNullOrEmpty(skill.Info.describeParam))
            {
                // Per-level parameters are used first; when the skill returns none for its level,
                // the raw parameter string split on '_' is used instead.
                var tempStrArr = skill.GetDescribeParam(skill.Level);
                if (tempStrArr == null)
                    text = TipsUtils.DescribeChange(skill.Info.describeParam.ToStringList('_'), Lang.Ins.DBGet(skill.Describe.describe),
                    skill.Describe.id);
                else
                {
                    text = TipsUtils.DescribeChange(tempStrArr, Lang.Ins.DBGet(skill.Describe.describe),
                    skill.Describe.id);
                }

            }
            component.des_Txt.text = text;

            // The stored addition is in hundredths of a percent, so 1500 shows as "15%".
            component.rateTxt.text = string.Format("{0}%",skill.Info.addition * 0.01f);
            component.newLv.text = "Lv."+skill.Level;
            // Shows the level after and before, e.g. level 5 gives "Lv.5" and "Lv.4", and level 1
            // gives "Lv.0".
            component.oldLv.text = "Lv."+(skill.Level-1);
        }

        public override void OnClear()
        {
            base.OnClear();
        }
        
    }

}
