/*
 * Shows a pop-up for one skill, with its name, icon, current level and description, plus either
 * the next level's description or a max-level note. SwitchView passes the Data payload to
 * RefreshInfo. RefreshInfo moves the panel to the caller's height and fills the text by level. Its
 * panel size and condition line depend on whether the skill is at max level and whether it is an
 * actor skill. GetNextDesTxt fills the next-level values into the description sentence by
 * sentence. The mark and close button both close the window, and the mark is shown only while the
 * window is shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using AOT;
using HotUpdate.UI;
using System;

namespace HotUpdate.Play
{
    public class SkillInfoPopWindow : DoWindow
    {
        private SkillInfoPopComponent component;
        public SkillInfoPopWindow()
        {
            LoadViewPrefab("Skill/SkillInfoPop.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new SkillInfoPopComponent(Transform);
            component.mark.OnClickEvent = Close;
            component.closeBtn.OnClickEvent = Close;
        }

        protected override void OnRegister()
        {
            base.OnRegister();
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);

            // Without data the previous contents stay on screen.
            if (data != null)
            {
                Data newData = data as Data;
                // isActorSkill becomes the isGodSkill flag that adds the upgrade-condition line.
                RefreshInfo(newData.trans, newData.skill, newData.isActorSkill, newData.showNext);
            }
        }

        private void RefreshInfo(Transform trans, Skill skill, bool isGodSkill, bool showNext = true)
        {
            Vector3 transPos = component.contentPanel.transform.position;
            float minHeight = 998.3f;
            // Only y follows the target transform, and it is clamped from below: a target y of 600
            // puts the panel at 998.3, while 1200 stays 1200.
            component.contentPanel.transform.position = new Vector3(transPos.x, trans.position.y < minHeight ? minHeight : trans.position.y, transPos.z);

            component.nameTxt.text = AOT.Singleton<Lang>.Ins.DBGet(skill.Describe.name);
            //当前介绍
            List<string> skillParams = skill.GetDescribeParam(skill.Level);

            // With no per-level parameters, the skill's fixed describeParam string, split on '_',
            // fills the placeholders.
            if (skillParams == null)
                component.curDesTxt.text = TipsUtils.DescribeChange(skill.Info.describeParam.ToStringList('_'), AOT.Singleton<Lang>.Ins.DBGet(skill.Describe.describe), skill.Describe.id);
            else
                component.curDesTxt.text = TipsUtils.DescribeChange(skillParams, AOT.Singleton<Lang>.Ins.DBGet(skill.Describe.describe), skill.Describe.id);

            LoadTex2d(UIAssetDefine.AtLoadSkill + skill.Describe.icon, component.icon_Ima);
            // A level above bestLevel is still shown as bestLevel.
            bool isMaxLevel = skill.Level >= skill.Describe.bestLevel;  //是否满级
            int showLevel = isMaxLevel ? skill.Describe.bestLevel : skill.Level;
            component.level_Txt.text = string.Format("{0}", showLevel);
            if (!isMaxLevel)
            {
                component.levelTxt.text = string.Format("LV.{0}", skill.Level + 1);

                // With an empty describeParam, the next-level text is the localized description
                // with nothing filled in.
                if (!string.IsNullOrEmpty(skill.Info.describeParam))
                {
                    skillParams = skill.GetDescribeParam(skill.Level + 1);   //下一等级

                    if (skillParams == null)
                        component.nextDesTxt.text = GetNextDesTxt(skill.Info.describeParam.ToStringList('_'), AOT.Singleton<Lang>.Ins.DBGet(skill.Describe.describe));
                    else
                        component.nextDesTxt.text = GetNextDesTxt(skillParams, AOT.Singleton<Lang>.Ins.DBGet(skill.Describe.describe));
                }
                else
                {
                    component.nextDesTxt.text = AOT.Singleton<Lang>.Ins.DBGet(skill.Describe.describe);
                }
                if (isGodSkill)  //古神升级条件
                {
                    // The panel is 50 units taller (483 against 433) to fit the condition line.
                    component.contentPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(649, 483);
                    // The required star count equals the next level: a level-2 skill asks for 3
                    // stars.
                    component.conditionTxt.text = string.Format(AOT.Singleton<Lang>.Ins.Get("升级条件：古神星级达到{0}星"), skill.Level + 1);
                    GameObjectUtil.SetActive(component.conditionTxt.gameObject, true);
                }
                else
                {
                    component.contentPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(649, 433);
                    GameObjectUtil.SetActive(component.conditionTxt.gameObject, false);
                }
            }
            else
            {
                component.contentPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(649, 433);
                GameObjectUtil.SetActive(component.conditionTxt.gameObject, false);
                component.fullLevelTxt.text = AOT.Singleton<Lang>.Ins.Get("已满级");
            }

            // When showNext is false, the arrow, the next-level block and the max-level text are
            // all hidden whatever the level.
            GameObjectUtil.SetActive(component.arrow, showNext);
            GameObjectUtil.SetActive(component.nextSkill, !isMaxLevel & showNext);
            GameObjectUtil.SetActive(component.fullLevelTxt, isMaxLevel & showNext);

            // The condition line is then shown but empty, overriding the choice made above.
            if (!showNext)
            {
                component.conditionTxt.text = "";
                GameObjectUtil.SetActive(component.conditionTxt, true);
            }
        }

        /// <summary>
        /// Splits the description into fragments at the listed punctuation. For each index i it
        /// keeps fragments holding {i}, fills in the value and removes those fragments. Fragments
        /// without a placeholder below strs.Count are dropped, the character 并 is removed, and the
        /// result is joined by line breaks. Example: "Deal {0} damage, lasting {1}s" with
        /// ["10","3"] gives "Deal 10 damage\n lasting 3s", losing the comma.
        /// </summary>
        private string GetNextDesTxt(List<string> strs, string str)
        {
            // With no values the description comes back unchanged, punctuation included.
            if (strs.Count == 0)
                return str;

            List<string> result = new List<string>();
            char[] cs = { ',', ';', '，', '。', '.', '；', '!', '！' };
            List<string> descirbes = str.Split(cs).ToList();

            for (int i = 0; i < strs.Count; i++)
            {
                // Walks backwards so RemoveAt does not skip entries; fragments with the same index
                // therefore join result in reverse order.
                for (int j = descirbes.Count - 1; j >= 0; j--)
                {
                    if (descirbes[j].Contains("{" + i.ToString() + "}"))
                    {
                        result.Add(descirbes[j].Replace("{" + i.ToString() + "}", strs[i]));
                        descirbes.RemoveAt(j);
                    }
                }
                // Fills later placeholders in fragments already taken: a fragment holding {0} and
                // {1} is picked at i = 0 and gets its {1} here at i = 1.
                for (int j = result.Count - 1; j >= 0; j--)
                {
                    if (result[j].Contains("{" + i.ToString() + "}"))
                        result[j] = result[j].Replace("{" + i.ToString() + "}", strs[i]);
                }
            }
            for (int i=0;i<result.Count;i++)
            {
                result[i] = result[i].Replace("并", "");
            }
            return string.Join("\n",result);
         }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Registers the content panel as the window's pop-up area.
            areas.Add(AreaType.PopArea, component.contentPanel.GetComponent<RectTransform>());
        }

        protected override void OnShow()
        {
            base.OnShow();
            GameObjectUtil.SetActive(component.mark, true);
        }

        protected override void OnHide()
        {
            GameObjectUtil.SetActive(component.mark, false);
            base.OnHide();
        }
        public class Data
        {
            public Transform trans;
            public Skill skill;
            public bool isActorSkill;
            public bool showNext = true;
        }

    }
}
