/*
 * Shows the skill mastery panel for one race. SwitchView receives the race and its skills and
 * groups them by yPos. RefreshSkill then builds one row object per yPos, with the highest yPos on
 * top, fills each row with skill items, and updates the point counter and the detail block.
 * PriorSelectItem then highlights a skill by fixed priority and tweens the scroll view to its row.
 * The selected skill is kept in the field skill, and RefreshSkillTips redraws the detail block
 * from it. While the window is registered, the upgrade, learn and point-change events re-run parts
 * of that redraw. skillCellItems and scrollPos are indexed by the same row number, so they must be
 * rebuilt together.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DG.Tweening;


using HotUpdate.Event;
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;

using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play
{
    /// <summary>
    /// 技能精通界面
    /// </summary>
    public class SkillMasterWindow : DoWindow
    {
        //数据
        private Skill skill;                                //选中技能
        private SkillMasterComponent component;             //组件
        /// <summary>
        /// Filled by the asset callbacks started in the constructor; CreateCells and
        /// SetCellObjsData instantiate from these two fields, so they rely on the loads having
        /// delivered.
        /// </summary>
        private GameObject rowObj;                          //父预制体
        private GameObject itemObj;                         //子预制体
        private ScrollRect skillScroll;                     //技能容器
        /// <summary>
        /// Keyed by Describe.yPos. It is created in OnInited and cleared on every SwitchView that
        /// carries data.
        /// </summary>
        private Dictionary<int, List<Skill>> skillInfos;    //技能集合
        /// <summary>
        /// Largest yPos key. It turns a yPos into a row index (row = maxY - yPos), so the highest
        /// yPos lands in row 0.
        /// </summary>
        private int maxY;                                   //当前职业的技能最大高度
        /// <summary>
        /// Row wrappers. Rows are only appended and only removed from the end, so each entry's
        /// rowIndex equals its position in this list.
        /// </summary>
        private List<SkillCellItem> skillCellItems = new List<SkillCellItem>();//技能行容器
        /// <summary>
        /// One normalized vertical scroll target per row. InitScrollPos rebuilds it with the row
        /// count, and ScrollToRow reads it by rowIndex.
        /// </summary>
        private List<float> scrollPos = new List<float>();                     //滚动条位置记录
        /// <summary>
        /// Stays -1 until SwitchView supplies a race. The point text, the currency icons, the reset
        /// popup and the upgrade request all read it.
        /// </summary>
        private int race = -1;                              //当前展示职业
 
        //组件
        public ToggleGroupEX toggleGroup { get; private set; }  //职业容器


        /// <summary>
        /// Starts the view load and both item prefab loads. The callbacks only store the assets, so
        /// rows and skill items can be created only after they arrive.
        /// </summary>
        public SkillMasterWindow()
        {
            //预加载
            LoadViewPrefab("Skill/SkillMaster.prefab");
            LoadItemPrefab<GameObject>("UI/Skill/Item/MasterRowlItem.prefab", asset =>
            {
                rowObj = asset;
            });
            LoadItemPrefab<GameObject>("UI/Skill/Item/MasterSkillItem.prefab", asset =>
            {
                itemObj = asset;
            });
        }

        /// <summary>
        /// Null data leaves everything as it was. Non-null data regroups the skills, rebuilds the
        /// rows and then picks a selection. When the skill list is null, only the detail block is
        /// redrawn.
        /// </summary>
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (null != data)
            {
                Data openData = data as Data;
                race = openData.race;
                // Runs before the null check, so a null skill list still empties the groups. On
                // that path the existing rows are not rebuilt.
                skillInfos.Clear();
                if (null == openData.skills) {
                    RefreshSkillTips();
                    return;
                }
                for (int i=0;i< openData.skills.Count; i++)
                {
                   
                    // Skills with a negative yPos or a column of 4 or more get no cell. The others
                    // are grouped by yPos in input order, which is the order SetCellObjsData
                    // places them in the row.
                    if (openData.skills[i].Describe.yPos < 0 || openData.skills[i].Describe.column >= 4)
                    {
                        continue;
                    }
                    List<Skill> skillList;
                    if (!skillInfos.TryGetValue(openData.skills[i].Describe.yPos, out skillList))
                    {
                        skillList = new List<Skill>();
                        skillInfos.Add(openData.skills[i].Describe.yPos, skillList);
                    }
                    skillList.Add(openData.skills[i]);
                }
                // The rows and scrollPos must exist before PriorSelectItem walks them and scrolls.
                RefreshSkill();
                PriorSelectItem();
            }
        }

        /// <summary>
        /// 初始化区域
        /// </summary>
        /// <param name="areas"></param>
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Registers the whole window rect as its main area.
            areas.Add(AreaType.MainArea, RectTransform);
        }

        /// <summary>
        /// 刷新技能信息
        /// </summary>
        public void RefreSkillMsg(Skill skill)
        {
            // The selection is stored even when it is null, so a null call clears the selected
            // skill without hiding the detail block. Only a non-null skill triggers a redraw.
            this.skill = skill;
            if (null == skill)
            {
                return;
            }
            RefreshSkillTips();
        }
        #region 继承父类接口
        protected override void OnInited()
        {
            base.OnInited();

            component = new SkillMasterComponent(Transform); 
            // Created only here, so SwitchView must not run before OnInited, or Clear would throw
            // a NullReferenceException.
            skillInfos = new Dictionary<int, List<Skill>>();

            // The toggle group and the scroll rect both sit on the same skillPack object.
            toggleGroup = component.skillPack.GetComponent<ToggleGroupEX>();
            skillScroll = component.skillPack.GetComponent<ScrollRect>();

            InitBtnEvent();
        }

        protected override void OnShow()
        {
            base.OnShow();
        }
       
        protected override void OnRegister()
        {
            base.OnRegister();
            // Clears every toggle before the event listeners attach.
            toggleGroup.SetAllTogglesOff(true);
            //技能升级成功监听
            Singleton<EventModule>.Ins.WatchEvent(EventId.Skill_Upgrade_Ok, OnUpgradeOk);
            //技能学习成功监听
            Singleton<EventModule>.Ins.WatchEvent(EventId.Skill_Get_OK, RefreshSkillTips);
            //技能精通点变化监听
            Singleton<EventModule>.Ins.WatchEvent(EventId.Skill_Piont_Change, RefreSkillPointTxt);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            // Each RemoveEvent names the same method as its WatchEvent in OnRegister. Otherwise
            // that handler would keep firing after the window unregisters.
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Skill_Upgrade_Ok, OnUpgradeOk);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Skill_Get_OK, RefreshSkillTips);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Skill_Piont_Change, RefreSkillPointTxt);
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Dropping the selection makes the next open start fresh through PriorSelectItem. Rows
            // and items survive hiding, and only the items that hold a skill are cleared.
            skill = null;
            for (int i = 0; i < skillCellItems.Count; i++)
            {
                foreach (var item in skillCellItems[i].items)
                {
                    if (item.Skill != null)
                    {
                        item.OnClear();
                    }   
                }
                
            }
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            // Sets the localized panel title.
            component.group_Txt.text = Lang.Ins.Get("技能精通");
        }

        #endregion

        #region 初始化


        //初始化绑定点击事件
        private void InitBtnEvent()
        {
            //重置技能
            component.reset_Btn.OnClickEvent = OnBtnResetSkill;
            //技能升级
            component.skillUp_Btn.OnClickEvent = OnBtnSkillUp;
            //关闭界面
            component.goBack_Btn.OnClickEvent = OnBtnClose;
            //打开技能说明
            component.skillInfoBtn.OnClickEvent = OnOpenSkillInfoPop;
            //打开职业技能说明
            component.help_Btn.OnClickEvent = OnOpenRulePop;
            //打开精通点获取说明
            component.point.OnClickEvent = OpenItemPop;
            // The point counter and the cost display both open the same source popup for the
            // race's currency item.
            component.needPoint.OnClickEvent = OpenItemPop;
        }
        #endregion

        #region 初始化技能列表

        /// <summary>
        /// Order matters. The rows must exist before RefreshSkillList fills them, and
        /// RefreshSkillTips runs last so that GetSkillMasterItem sees the filled items.
        /// </summary>
        private void RefreshSkill()
        {
            RefreshCellItemList();
            RefreSkillPointTxt();
            RefreshSkillList();
            RefreshSkillTips();
        }

        /// <summary>
        /// 选中优先的技能（可激活未学习，可激活已学习，没激活未学习已学习，激活未满级，最后一行第一个）
        /// </summary>
        private void PriorSelectItem()
        {
            //可激活未学习
            for (int i = skillCellItems.Count - 1; i >= 0; i--)
            {
                // Every priority pass walks rows from the last (lowest yPos) up to row 0 and takes
                // the first matching item. This first pass wants skills that can be activated, can
                // be studied and are still at level 0.
                foreach (var item in skillCellItems[i].items)
                {
                    if (item.Skill != null)
                    {
                        if (ManagedSingleton<SkillData>.Ins.CanActive(item.Skill) && ManagedSingleton<SkillData>.Ins.CanStudy(item.Skill) && item.Skill.Level == 0)
                        {
                            // Compared by reference. If the match is already the selected skill,
                            // it is not reselected and only the detail block is redrawn.
                            if (item.Skill != skill)
                            {
                                item.SetSelectOn();
                                ScrollToRow(skillCellItems[i].rowIndex);
                                return;
                            }
                            else
                            {
                                RefreshSkillTips();
                                return;
                            }
                        }   
                    }
                }
            }
            //可激活已学习
            for (int i = skillCellItems.Count - 1; i >= 0; i--)
            {
                foreach (var item in skillCellItems[i].items)
                {
                    if (item.Skill != null)
                    {
                        // This is the same test as the first pass without the level check. Any
                        // level-0 match would already have returned above, so this pass in effect
                        // finds activatable, studyable skills above level 0.
                        if (ManagedSingleton<SkillData>.Ins.CanActive(item.Skill) && ManagedSingleton<SkillData>.Ins.CanStudy(item.Skill))
                        {
                            if (item.Skill != skill)
                            {
                                item.SetSelectOn();
                                ScrollToRow(skillCellItems[i].rowIndex);
                                return;
                            }
                            else
                            {
                                RefreshSkillTips();
                                return;
                            }
                        }
                    }
                }
            }
            

            //没激活未学习
            for (int i = skillCellItems.Count - 1; i >= 0; i--)
            {
                foreach (var item in skillCellItems[i].items)
                {
                    if (item.Skill != null )
                    {
                        // The third pass takes any level-0 skill, whether it can be activated or
                        // not.
                        if ( item.Skill.Level == 0)
                        {
                            if (item.Skill != skill)
                            {
                                item.SetSelectOn();
                                ScrollToRow(skillCellItems[i].rowIndex);
                                return;
                            }
                            else
                            {
                                RefreshSkillTips();
                                return;
                            }
                        }
                    }
                }
            }

            //激活未满级
            for (int i = skillCellItems.Count - 1; i >= 0; i--)
            {
                foreach (var item in skillCellItems[i].items)
                {
                    if (item.Skill != null)
                    {
                        // The fourth pass takes the first skill below its bestLevel, for example
                        // level 2 of 5.
                        if (item.Skill.Level < item.Skill.Describe.bestLevel)
                        {
                            if (item.Skill != skill)
                            {
                                item.SetSelectOn();
                                ScrollToRow(skillCellItems[i].rowIndex);
                                return;
                            }
                            else
                            {
                                RefreshSkillTips();
                                return;
                            }
                        }
                    }
                }
            }

            //默认选第一个
            foreach (var item in skillCellItems)
            {
                // The fallback walks rows from row 0 (highest yPos) and, inside a row, from the
                // last item backward, so it takes the last item holding a skill in the topmost
                // such row. If no item holds a skill, nothing is selected and the detail block is
                // not redrawn.
                for (int i = item.items.Count - 1; i >= 0; i--)
                {
                    if (item.items[i].Skill != null)
                    {
                        if (item.items[i].Skill != skill)
                        {
                            item.items[i].SetSelectOn();
                            ScrollToRow(item.rowIndex);
                            return;
                        }
                        else
                        {
                            RefreshSkillTips();
                            return;
                        }
                    }
                }
            }
        }


        //滑动到需要的行
        private void ScrollToRow(int row)
        {
            // Tweens the ScrollRect over 0.3 s with InOutQuad. A verticalNormalizedPosition of 1
            // is the top in Unity, so row 0 scrolls to the top. row must be below scrollPos.Count,
            // which holds while scrollPos is rebuilt with the row count.
            DOTween.To(() => skillScroll.verticalNormalizedPosition, v => skillScroll.verticalNormalizedPosition = v, scrollPos[row], 0.3f).SetEase(Ease.InOutQuad);
        }

        /// <summary>
        /// 刷新技能列表
        /// </summary>
        private void RefreshSkillList()
        {
            // Gets the yPos keys in ascending order. With no keys, the rows are left untouched.
            List<int> tmpHeight =skillInfos.Keys.ToList();
            tmpHeight.Sort();
            if (tmpHeight.Count == 0)
            {
                return;
            }
            maxY = tmpHeight.Max();
            for (int i = 0; i < tmpHeight.Count; i++)
            {
                if (skillInfos.TryGetValue(tmpHeight[i], out List<Skill> skillList))
                {
                    // Example: keys {0, 2, 5} give maxY 5 and six rows. yPos 5 fills row 0, yPos 2
                    // fills row 3 and yPos 0 fills row 5. Rows 1, 2 and 4 keep every item hidden
                    // from InitCellItems.
                    SetCellObjsData(skillCellItems[maxY-tmpHeight[i]], skillList);
                }
            }
        }




       
        //设置行数据
        private void SetCellObjsData(SkillCellItem cellObj,List<Skill> data)
        {
            // Hides every existing item first, so a row that now has fewer skills shows only the
            // new ones.
            for (int i = 0; i < cellObj.items.Count; i++)
            {
                cellObj.items[i].SetActive(false);
            }
            for (int i = 0; i < data.Count; i++)
            {
                // Items are pooled per row. A new one is instantiated under the row only when the
                // row has fewer items than skills, and none are destroyed here.
                if (cellObj.items.Count<(i + 1))
                {
                    GameObject obj = UnityEngine.Object.Instantiate(itemObj, cellObj.cellObj.transform);
                    cellObj.items.Add(new SkillMasterItem(obj.transform));
                }
                cellObj.items[i].SetActive(true);
                // Passes the column reduced by one, so column 3 becomes 2.
                cellObj.items[i].InitDb(data[i].Describe.column-1,data[i]);
            }
        }
        //刷新行数量
        private void RefreshCellItemList()
        {
            // With no groups, every existing row is destroyed and the method returns.
            if (skillInfos.Count == 0 && skillCellItems != null && skillCellItems.Count > 0)
            {
                HideCells(skillCellItems.Count);
                return;
            }
            int tmpCount = 0;
            if(skillInfos.Count>0)
            {
                // The row count is the highest yPos plus one, not the number of groups. Keys {0,
                // 2, 5} need 6 rows, including empty ones for yPos 1, 3 and 4.
                tmpCount = skillInfos.Select(x => x.Key).ToList().Max() + 1;
            }
            if (tmpCount > skillCellItems.Count)
            {
                // Grows or shrinks the row list to exactly tmpCount. Surplus rows are destroyed
                // from the end, which keeps rowIndex equal to list position.
                CreateCells(tmpCount - skillCellItems.Count);
            }
            else
            {
                HideCells(skillCellItems.Count - tmpCount);
            }
            // Hides every item in every row, so RefreshSkillList shows only the items it fills.
            InitCellItems();

            // Must follow the resize so that there is one scroll target per row.
            InitScrollPos(tmpCount);

        }

        private void InitScrollPos(int count)
        {
            scrollPos.Clear();
            for (int i = 0; i < count; i++)
            {
                // Spreads positions evenly from 1 to 0 by row index. With 5 rows this gives 1,
                // 0.75, 0.5, 0.25, 0. A single row gets 0, which avoids dividing by zero.
                scrollPos.Add(count > 1 ? 1f - i * (1f / (count-1)) : 0f);
            }
        }

        //创建行
        private void CreateCells(int count)
        {
            for (int i = 0; i < count; i++)
            {
                // Each row is instantiated, then moved under content with zero local position and
                // unit scale. Its rowIndex is the list index it is about to occupy.
                GameObject obj = GameObject.Instantiate(rowObj);
                obj.transform.SetParent(component.content.transform);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                GameObjectUtil.SetActive(obj, true);
                SkillCellItem item = new SkillCellItem();
                item.items = new List<SkillMasterItem>();
                item.rowIndex = skillCellItems.Count;
                item.cellObj = obj;
                skillCellItems.Add(item);
            }
        }

        private void InitCellItems()
        {
            foreach (var item in skillCellItems)
            {
                foreach (var subItem in item.items)
                {
                    subItem.SetActive(false);
                }
            }
        }
        //初始化行下技能页签显隐
        private void InitCellItemObjs(List<SkillMasterItem> items,GameObject cellGo)
        {
            for (int i = 1; i <= 3; i++)
            {
                SkillMasterItem item = new SkillMasterItem(cellGo.transform.Find(string.Format("SkillItem{0}",i)));
                items.Add(item);
            }
        }
        //隐藏行
        private void HideCells(int count)
        {

            // Destroys the last count rows, walking back from the end. For example, 6 rows and a
            // count of 2 remove index 5, then index 4. count must not exceed the row count.
            int indx = skillCellItems.Count;
            for (int i = 1; i <= count; i++)
            {
                UnityEngine.Object.Destroy(skillCellItems[indx- i].cellObj);
                skillCellItems.RemoveAt(indx-i);
            }
        }
        #endregion

        #region 更新技能列表
        //刷新精通点数量
        private void RefreSkillPointTxt()
        {
            // Shows the race's current mastery point total.
            component.num_Txt.text = string.Format("{0}", ManagedSingleton<SkillData>.Ins.GetSkillPoint(race));
            int itemId = ManagedSingleton<SkillData>.Ins.GetCurrencyIdByRace(race);
            // Loads the icon of the race's currency item, using the AtLoadItem prefix plus the
            // item's icon name.
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(itemId).icon, component.point_Ima);

        }

        //刷新技能页签文本
        private void RefreshSkillTips()
        {
            // With no selection, the whole detail block is hidden and nothing else is touched.
            if (skill == null)
            {
                GameObjectUtil.SetActive(component.tip_Des.gameObject, false);
                return;
            }
            GameObjectUtil.SetActive(component.tip_Des.gameObject, true);


            LoadTex2d(UIAssetDefine.AtLoadSkill + skill.Describe.icon, component.icon_Ima);
            int itemId = ManagedSingleton<SkillData>.Ins.GetCurrencyIdByRace(race);
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(itemId).icon, component.tipsPointIma);
            //技能描述条件转化
            string tmpDes = Lang.Ins.DBGet(skill.Describe.describe).Replace("#25a45a","#ff8e32");
            // The localized description has had one colour tag swapped for another. If
            // describeParam is set, it is split on '_' and substituted in by DescribeChange, and
            // <br> tags then become newlines.
            if (!string.IsNullOrEmpty(skill.Info.describeParam))
            {
                tmpDes = TipsUtils.DescribeChange(skill.Info.describeParam.ToStringList('_'), tmpDes,skill.Describe.id);
            }
            tmpDes = tmpDes.Replace(@"<br>", "\n");

            component.des_Txt.text = tmpDes;
            component.name_Txt.text = Lang.Ins.DBGet(skill.Describe.name);

            // This lookup is used only to decide whether the locked branch hides its controls. If
            // the skill has no cell, those controls keep their previous state.
            SkillMasterItem item = GetSkillMasterItem(skill.Describe.column, skill.Describe.yPos);
            //技能已激活
            if (skill.IsActive)
            {
                // For an active skill, the level shows as "Level/bestLevel", for example "3/5".
                GameObjectUtil.SetActive(component.level_Ima.gameObject, true);
                component.level_Txt.text = string.Format("{0}/{1}", skill.Level , skill.Describe.bestLevel);
                //最高级
                if (skill.Level == skill.Describe.bestLevel)
                {
                    // At max level, the upgrade button and its cost give way to a max-level
                    // notice.
                    GameObjectUtil.SetActive(component.skillUp_Btn.gameObject, false);
                    GameObjectUtil.SetActive(component.tips_Txt.gameObject, true);
                    component.tips_Txt.text = "该技能已满级";
                    GameObjectUtil.SetActive(component.needPoint.gameObject, false);
                }
                //可升级
                else
                {
                    GameObjectUtil.SetActive(component.skillUp_Btn.gameObject, true);
                    GameObjectUtil.SetActive(component.tips_Txt.gameObject, false);
                    GameObjectUtil.SetActive(component.needPoint.gameObject, true);
                    component.needPointTxt.text = string.Format("{0}", skill.Info.upgradeSpellPointCost);
                    component.skillUp_Txt.text = Lang.Ins.Get("升级");
                    //可学习
                    if (ManagedSingleton<SkillData>.Ins.CanStudy(skill))
                    {
                        // The button stays visible but turns gray when CanStudy fails.
                        component.skillUp_Btn.SetDefault();
                    }
                    else
                    {
                        component.skillUp_Btn.SetGray(false);
                    }
                    
                }
            }
            else
            {
                GameObjectUtil.SetActive(component.level_Ima.gameObject, false);
                GameObjectUtil.SetActive(component.bigBg.gameObject, true);
                //技能可激活
                if (ManagedSingleton<SkillData>.Ins.CanActive(skill))
                {
                    // A non-zero actorId ties the skill to an actor. If that actor has no proto,
                    // the button is hidden and the tip names the actor that must be activated
                    // first.
                    if (skill.Info.actorId != 0)
                    {
                        //可激活未召唤
                        ActorInfo sub = ManagedSingleton<ActorData>.Ins.GetActorByActorId(skill.Info.actorId);
                        if (sub.proto == null)
                        {
                            GameObjectUtil.SetActive(component.skillUp_Btn.gameObject, false);
                            GameObjectUtil.SetActive(component.tips_Txt.gameObject, true);
                            GameObjectUtil.SetActive(component.needPoint.gameObject, false);
                            component.tips_Txt.text = string.Format(Lang.Ins.Get("激活{0}古神可学习该技能"), Lang.Ins.DBGet(sub.db.name));
                        }
                        else
                        {
                            GameObjectUtil.SetActive(component.skillUp_Btn.gameObject, true);
                            GameObjectUtil.SetActive(component.tips_Txt.gameObject, false);
                            GameObjectUtil.SetActive(component.needPoint.gameObject, true);
                            component.needPointTxt.text = string.Format("{0}", skill.Info.upgradeSpellPointCost);
                            component.skillUp_Txt.text = Lang.Ins.Get("学习");
                        }
                    }
                    else
                    {
                        GameObjectUtil.SetActive(component.skillUp_Btn.gameObject, true);
                        GameObjectUtil.SetActive(component.tips_Txt.gameObject, false);
                        GameObjectUtil.SetActive(component.needPoint.gameObject, true);
                        component.needPointTxt.text = string.Format("{0}", skill.Info.upgradeSpellPointCost);
                        component.skillUp_Txt.text = Lang.Ins.Get("学习");
                        component.skillUp_Btn.SetDefault();
                    }
                    // Runs after either branch above, so it overrides their styling. On the
                    // hidden-button path, it only changes the hidden button's look.
                    if (ManagedSingleton<SkillData>.Ins.CanStudy(skill))
                    {
                        component.skillUp_Btn.SetDefault();
                    }
                    else
                    {
                        component.skillUp_Btn.SetGray(false);
                    }


                }
                //技能未被激活（本体未解锁）
                else
                {
                    // For a skill that cannot be activated, the button, cost and tip are hidden
                    // only when the skill has a cell.
                    if(item != null)
                    {
                        GameObjectUtil.SetActive(component.skillUp_Btn.gameObject, false);
                        GameObjectUtil.SetActive(component.needPoint.gameObject, false);
                        GameObjectUtil.SetActive(component.tips_Txt.gameObject, false);
                    }
                   
                }
            }
        }


        //获取技能Cell
        private SkillMasterItem GetSkillMasterItem(int x,int y)
        {
            // Returns the first item whose skill matches both column and yPos, scanning rows from
            // the bottom. Returns null when there is no match.
            for (int i = skillCellItems.Count - 1; i >= 0; i--)
            {
                foreach (var item in skillCellItems[i].items)
                {
                    if (item.Skill != null)
                    {
                        if (item.Skill.Describe.column == x && item.Skill.Describe.yPos == y)
                        {
                            return item;
                        }
                    }
                }
            }
            return null;
        }
        #endregion

        #region 操作方法
        //重置弹窗打开
        private void OnBtnResetSkill()
        {
            // Opens the reset popup on the PopUI layer in Skill mode for the current race.
            WindowManager.Ins.Open<SkillResetPopWindow>(UIRootType.PopUI,new SkillResetPopWindow.Data()
            {
                type =  SkillResetPopWindow.WindowType.Skill,
                race = race
            });
        }

        //技能升级
        private void OnBtnSkillUp()
        {
            //技能等级锁上限
            if (skill.Level >= skill.Describe.bestLevel)
            {
                // The checks run in order (max level, hero level, then points), and each stops
                // with its own tip, so only the first failing one shows.
                TipsUtils.OpenTips(Lang.Ins.Get("技能已满级，无法升级"));
                return;
            }
            SkillInfoDB skillInfo = skill.Info;
            //精通等级锁
            if (skillInfo.upgradeMinHeroLevel > GlobalModule.SelfData.level)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("角色等级不足，无法升级"));
                return;
            }
            //精通点限制
            if (ManagedSingleton<SkillData>.Ins.SkillPoint.TryGetValue(skill.Race, out int count))
            {
                // Points are looked up under the skill's own Race. When that race has no entry,
                // the point check is skipped and the request is still sent.
                if (count < skillInfo.upgradeSpellPointCost)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("精通点不足，无法升级"));
                    return;
                }
            }

            //请求服务器，开始技能升级
            int spellType = 1;
            // By default the request sends spellType 1 with the skill's Type. SpellType 100
            // switches it to spellType 2 and converts the type with PassiveSkill.GetRealType.
            int type = skill.Type;
            if (skill.SpellType == 100)
            {
                spellType = 2;
                type = PassiveSkill.GetRealType(type);
            }
            // The request carries the window's race. Nothing changes locally, and the window
            // redraws only when the upgrade and point-change events fire.
            BaseRequester<SkillRequester>.Ins.SkillUp(spellType, race, type);
        }


        //升级成功刷新
        private void OnUpgradeOk()
        {
            //技能满级
            if (skill.Level >= skill.Describe.bestLevel)
            {
                // If the upgrade reached max level, PriorSelectItem moves the highlight to another
                // skill. Otherwise, the same skill's detail is redrawn with its new level.
                PriorSelectItem();
                return;
            }
            RefreshSkillTips();
        }

        //关闭界面
        private void OnBtnClose()
        {
            this.Close();
        }

        //技能说明Pop
        private void OnOpenSkillInfoPop()
        {
            // Anchors the popup to the info button and passes the current selection.
            WindowManager.Ins.Open<SkillInfoPopWindow>(UIRootType.AfficheUI, new SkillInfoPopWindow.Data()
            {
                trans = component.skillInfoBtn.transform,
                skill = skill
            });
        }

        //职业说明Pop
        private void OnOpenRulePop()
        {
            TipsUtils.OpenCommonRulePop(2);
        }

        //打开跳转页
        private void OpenItemPop()
        {
            int id = ManagedSingleton<SkillData>.Ins.GetCurrencyIdByRace(race);
            // Opens the source popup for the race's currency item.
            TipsUtils.OpenCommonItemPop(id);
        }
        #endregion



        /// <summary>
        /// Open data: the race to show and its skills. A null skill list only redraws the detail
        /// block.
        /// </summary>
        public class Data               //打开数据
        {
            public int race;            //职业Type
            public List<Skill> skills;  //技能集合
        }
    }
}
