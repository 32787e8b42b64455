/*
 * Draws one node of the master-skill tree inside the SkillMasterWindow that is showing when the
 * node is created. The node's toggle joins that window's group, and selecting it asks the window
 * to show the skill's details. InitDb places the node by column, stores the skill, watches the
 * upgrade and get events, then refreshes. Each refresh redraws the icon state and the connector
 * lines to the node's prerequisite skills. An upgrade of the node's own skill or of one of its
 * prerequisites triggers a redraw. OnClear removes the event watches while a skill is assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using AOT;
using HotUpdate.UI;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class SkillMasterItem
    {
        private MasterSkillItemComponent component;
        public Toggle curBtn;
        /// <summary>
        /// Captured once in the constructor. It provides the toggle group and texture loading and
        /// receives the selection.
        /// </summary>
        SkillMasterWindow win;
        public Skill Skill { get; private set; }

        public SkillMasterItem(Transform mTransform)
        {
            component = new MasterSkillItemComponent(mTransform);

            GameObjectUtil.SetActive(component.zhuPitchOn.gameObject, true);
            GameObjectUtil.SetActive(component.mTransform.gameObject, false);

            curBtn = component.mTransform.GetComponent<HotUpdate.UIExtern.ToggleEX>();
            curBtn.onValueChanged.AddListener(OnCurBtn);
            curBtn.graphic = component.zhuPitchOn;
            // A SkillMasterWindow must already be showing, because its toggleGroup is read
            // straight away.
            win = AOT.Singleton<WindowManager>.Ins.GetShowed<SkillMasterWindow>();
            curBtn.group = (ToggleGroup)win.toggleGroup;
            curBtn.isOn = false;
        }

        public GameObject GetGameObject()
        {
            return component.mTransform.gameObject;
        }

        void OnRegister()
        {
            AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.Skill_Upgrade_Ok, OnUpgradeOk);
            AOT.Singleton<EventModule>.Ins.WatchEvent(EventId.Skill_Get_OK, Refresh);
        }

        void OnUnRegister()
        {
            AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.Skill_Upgrade_Ok, OnUpgradeOk);
            AOT.Singleton<EventModule>.Ins.RemoveEvent(EventId.Skill_Get_OK, Refresh);
        }

        /// <summary>
        /// Unregisters only while a skill is assigned, mirroring InitDb, which registers as it
        /// assigns one.
        /// </summary>
        public void OnClear()
        {
            if (Skill != null)
                OnUnRegister();
        }

        public void SetActive(bool bShow)
        {
            GameObjectUtil.SetActive(component.mTransform.gameObject, bShow);
            if (!bShow)
                Skill = null;
        }

        public void SetSelectOn()
        {
            curBtn.isOn = true;
        }

        /// <summary>
        /// Column 1 sits at x 0, and each further column is 204 to the right: column 3 gives x 408.
        /// </summary>
        public void InitDb(int column, Skill Skill)
        {
            (component.mTransform as RectTransform).anchoredPosition = new Vector2
                (
                    column * 204 - 204,
                    0
                );

            this.Skill = Skill;
            OnRegister();
            Refresh();
        }

        private void Refresh()
        {
            RefreshCom();
            RefreshRow();
        }

        private void RefreshCom()
        {
            GameObjectUtil.SetActive(component.mTransform.gameObject, true);
            GameObjectUtil.SetActive(component.zhuJiHuo.gameObject, false);
            GameObjectUtil.SetActive(component.icon.gameObject, true);
            win.LoadTex2d(UIAssetDefine.AtLoadSkill + Skill.Describe.icon, component.icon, null);
            // Active skills show a coloured icon and "level/bestLevel".
            if (Skill.IsActive)
            {
                component.icon.Gray(false);
                GameObjectUtil.SetActive(component.lockIma.gameObject, false);
                GameObjectUtil.SetActive(component.bigBg.gameObject, false);
                GameObjectUtil.SetActive(component.bigBgOn.gameObject, true);
                GameObjectUtil.SetActive(component.levelBg.gameObject, true);
                GameObjectUtil.SetActive(component.levelTxt.gameObject, true);
                component.levelTxt.text = string.Format("{0}/{1}", Skill.Level, Skill.Describe.bestLevel);
            }
            else
            {
                // Inactive skills show a grey icon. The lock shows only when CanActive fails.
                // Otherwise the zhuJiHuo marker shows for a studyable level-0 skill, or, if the
                // skill is not studyable, when its bound actor has a proto.
                if (ManagedSingleton<SkillData>.Ins.CanActive(Skill))
                {
                    GameObjectUtil.SetActive(component.lockIma.gameObject, false);

                    if (ManagedSingleton<SkillData>.Ins.CanStudy(Skill))
                        GameObjectUtil.SetActive(component.zhuJiHuo.gameObject, Skill.Level == 0);
                    else
                    {
                        GameObjectUtil.SetActive(component.zhuJiHuo.gameObject, false);

                        if (Skill.Info.actorId != 0)
                        {
                            ActorInfo actorInfo = ManagedSingleton<ActorData>.Ins.GetActorByActorId(Skill.Info.actorId);
                            // Expects GetActorByActorId to return an actor for any nonzero
                            // actorId.
                            GameObjectUtil.SetActive(component.zhuJiHuo.gameObject, actorInfo.proto != null);
                        }
                    }
                }
                else
                {
                    GameObjectUtil.SetActive(component.lockIma.gameObject, true);
                }

                component.icon.Gray(true);
                GameObjectUtil.SetActive(component.levelBg.gameObject, false);
                GameObjectUtil.SetActive(component.levelTxt.gameObject, false);
                GameObjectUtil.SetActive(component.bigBg.gameObject, true);
                GameObjectUtil.SetActive(component.bigBgOn.gameObject, false);
            }
        }

        private void RefreshRow()
        {
            // All six lines are hidden first, so a skill without prerequisites shows none.
            GameObjectUtil.SetActive(component.row.gameObject, false);
            GameObjectUtil.SetActive(component.rowOn.gameObject, false);
            GameObjectUtil.SetActive(component.rowLeft.gameObject, false);
            GameObjectUtil.SetActive(component.rowLeftOn.gameObject, false);
            GameObjectUtil.SetActive(component.rowRight.gameObject, false);
            GameObjectUtil.SetActive(component.rowRightOn.gameObject, false);
            if (Skill.PreSkill == null)
                return;
            // 前置技能
            foreach (int[] skillInfo in Skill.PreSkill)
            {
                // In each prerequisite entry, index 1 is the skill type and index 2 the required
                // level.
                Skill TmpSkill = ManagedSingleton<SkillData>.Ins.GetSkillByType(Skill.Race, skillInfo[1]);
                if (TmpSkill != null)
                {
                    //获得状态
                    bool isOn = TmpSkill.Level >= skillInfo[2];

                    // Row and column offsets from this node to the prerequisite.
                    int yPos = Skill.Describe.yPos - TmpSkill.Describe.yPos;
                    int column = TmpSkill.Describe.column - Skill.Describe.column;

                    // In the same column the line is vertical, 12 wide and 231 per row: two rows
                    // apart gives a height of 462.
                    if (column == 0)
                    {
                        Vector2 size = new Vector2(12, yPos * 231);

                        //非点亮
                        (component.row.transform.GetComponent<RectTransform>()).sizeDelta = size;
                        GameObjectUtil.SetActive(component.row.gameObject, true);

                        //点亮
                        (component.rowOn.transform.GetComponent<RectTransform>()).sizeDelta = size;
                        GameObjectUtil.SetActive(component.rowOn.gameObject, isOn);
                    }
                    else
                    {
                        // Across columns the line points at (column*215, rows*210+25). The -90
                        // turns the line's vertical axis toward that point. For column 1 and row 1
                        // the target is (215, 235), the length is about 318.5 and the angle about
                        // -42.5 degrees.
                        Vector2 target = new Vector2(column * 215, yPos * 210 + 25);
                        float angle = Mathf.Atan2(target.y, target.x) * Mathf.Rad2Deg - 90f;          //计算角度
                        float dis = target.magnitude;
                        // Only one left pair and one right pair exist, so a later prerequisite on
                        // the same side sets the size and angle last.
                        if (column < 0)
                        {
                            //非点亮
                            GameObjectUtil.SetActive(component.rowLeft.gameObject, true);
                            //点亮
                            GameObjectUtil.SetActive(component.rowLeftOn.gameObject, isOn);

                            (component.rowLeft.transform.GetComponent<RectTransform>()).sizeDelta = new Vector2(12, dis);
                            component.rowLeft.transform.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, angle);
                            // The lit line is resized only when the prerequisite level is reached;
                            // otherwise it stays hidden.
                            if (isOn)
                            {
                                (component.rowLeftOn.transform.GetComponent<RectTransform>()).sizeDelta = new Vector2(12, dis);
                                component.rowLeftOn.transform.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, angle);
                            }
                        }
                        else
                        {
                            //非点亮
                            GameObjectUtil.SetActive(component.rowRight.gameObject, true);
                            //点亮
                            GameObjectUtil.SetActive(component.rowRightOn.gameObject, isOn);

                            (component.rowRight.transform.GetComponent<RectTransform>()).sizeDelta = new Vector2(12, dis);
                            component.rowRight.transform.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, angle);
                            if (isOn)
                            {
                                (component.rowRightOn.transform.GetComponent<RectTransform>()).sizeDelta = new Vector2(12, dis);
                                component.rowRightOn.transform.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, angle);
                            }
                        }
                    }
                }
            }
        }

        private void OnCurBtn(bool succ)
        {
            if (win == null)
                return;
                
            // Only a selection is reported; deselection is ignored.
            if (succ)
            {
                win.RefreSkillMsg(Skill);
            }
        }

        private void OnUpgradeOk(object data)  //升级是否成功
        {
            // The payload is the upgraded skill's type as a boxed int.
            int type = (int)data;
            if (Skill == null)
                return;

            // An upgrade of the node's own skill plays effect 2100013 on the icon. An upgrade of a
            // prerequisite only refreshes, which updates the lit lines.
            if (type == Skill.Type)
            {
                EffectUtils.PlayEffect(2100013, component.icon.transform, Vector3.zero);
                Refresh();
            }
            else
            {
                if (Skill.PreSkill == null)
                    return;

                foreach (int[] skillInfo in Skill.PreSkill)
                {
                    // Matches on the prerequisite's type and refreshes once, even if several
                    // entries match.
                    if (skillInfo[1] == type)
                    {
                        Refresh();
                        return;
                    }
                }
            }
        }
    }
}
