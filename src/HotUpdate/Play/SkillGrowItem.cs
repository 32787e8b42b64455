/*
 * Drives one row of a skill growth list: it wraps a GrowSkillItemComponent built from the row's
 * transform, fills it from a Skill in SetData, and routes the row's three buttons to an info
 * popup, an upgrade request and a cost item popup. The skill stored by SetData is the state all
 * three click handlers read, so SetData must run before the row can be clicked. SetData places the
 * row, renders its texts and icons, and sets the upgrade button's look from bag items, skill
 * points and hero level. The upgrade handler then repeats its own checks before sending SkillUp.
 */
using AOT;
using HotUpdate.UI;
using UnityEngine;
using HotUpdate.UIExtern;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class SkillGrowItem
    {
        private GrowSkillItemComponent component;
        /// <summary>
        /// Null until SetData runs; every click handler dereferences it, so a click before SetData
        /// throws.
        /// </summary>
        private Skill skill;
        /// <summary>
        /// Fetched once from ViewManager and used only to load the skill and cost textures.
        /// </summary>
        private SkillGrowView view;
        public SkillGrowItem(Transform transform)
        {
            // Handlers and the localized static labels are set once here because they do not
            // depend on which skill the row shows.
            component = new GrowSkillItemComponent(transform);
            component.help_Btn.OnClickEvent = OnOpenSkillInfoPop;
            component.upgrad_Btn.OnClickEvent = OnBtnSkillUpgrad;
            component.cost.OnClickEvent = OpenItemPop;
            component.full_Txt.text = Singleton<Lang>.Ins.Get("已满级");
            component.upgrad_Btn_Txt.text = Singleton<Lang>.Ins.Get("升级");
            view = Singleton<ViewManager>.Ins.Get<SkillGrowView>();
        }
        public void SetActive(bool isActive)
        {
            GameObjectUtil.SetActive(component.mTransform, isActive);
        }

        public void SetData(int index, Skill skill)
        {
            this.skill = skill;
            // Rows are named and placed by index. x is fixed at 375 and y steps down 242 per row
            // from -98.5, so index 2 lands at -98.5 - 484 = -582.5.
            component.mTransform.name = "Skill" + index;
            (component.mTransform as RectTransform).anchoredPosition = new Vector2(375, -98.5f - 242 * index);
            view.LoadTex2d(UIAssetDefine.AtLoadSkill + skill.Describe.icon, component.icon_Ima);
            
            component.level_Txt.text = skill.Level.ToString();
            component.nameTxt.text = Singleton<Lang>.Ins.DBGet(skill.Describe.name);
            // Float division keeps the fraction, so a cd of 1500 shows as "1.5s".
            component.cDTxt.text = $"{skill.Info.cd / 1000f}s";
            var desParam = skill.GetDescribeParam(skill.Level);
            // Level-specific description parameters are used when present; otherwise the
            // underscore-separated describeParam from Info is split and used instead.
            if (desParam == null)
            {
                component.desTxt.text = TipsUtils.DescribeChange(StringExtensions.ToStringList(skill.Info.describeParam, '_'), 
                    Singleton<Lang>.Ins.DBGet(skill.Describe.describe), skill.Describe.id);
            }
            else
            {
                component.desTxt.text = TipsUtils.DescribeChange(desParam, 
                    Singleton<Lang>.Ins.DBGet(skill.Describe.describe), skill.Describe.id);
            }
            // Rebuilds the top group's layout now so its sizes reflect the new texts. It then
            // scrolls the description back to the top, since 1 is the top in normalized position.
            LayoutRebuilder.ForceRebuildLayoutImmediate(component.top_Group.GetComponent<RectTransform>());
            component.des_Txt_Scroll.GetComponent<ScrollRect>().verticalNormalizedPosition = 1;
            // After 0.05 s, vertical scrolling is turned off when the scroll area's height delta
            // exceeds the text's, and on otherwise. The callback reads whatever sizes are current
            // when it fires.
            Timer.Once(0.05f, () =>
            {
                if (component.des_Txt_Scroll.GetComponent<RectTransform>().sizeDelta.y >
                    component.desTxt.GetComponent<RectTransform>().sizeDelta.y)
                {
                    component.des_Txt_Scroll.GetComponent<ScrollRect>().vertical = false;
                }
                else
                {
                    component.des_Txt_Scroll.GetComponent<ScrollRect>().vertical = true;
                }
            });

            // Only exact equality with bestLevel selects the max-level state; any other level
            // shows the upgrade group.
            if (skill.Describe.bestLevel == skill.Level)
            {
                GameObjectUtil.SetActive(component.upgradGroup, false);
                GameObjectUtil.SetActive(component.fullLevel_Ima.gameObject, true);
            }
            else
            {
                GameObjectUtil.SetActive(component.upgradGroup, true);
                GameObjectUtil.SetActive(component.fullLevel_Ima.gameObject, false);
                // A CostId of zero or less sets only a white "0"; the upgrade button and hD keep
                // their previous state.
                if (skill.CostId > 0)
                {
                    var costItemId = skill.CostId;
                    var costCount = skill.GetCostCount();
                    component.coin_Txt.text = $"{costCount}";
                    // Enough items turns the cost text white, but the button is only reset to
                    // default when Info also exists, the race's skill points cover
                    // upgradeSpellPointCost and the player's level reaches upgradeMinHeroLevel.
                    // Example: a cost of 5 with 3 in the bag gives red text and a gray button
                    // whatever the other checks say.
                    if (ManagedSingleton<BagData>.Ins.GetBagItemCount(costItemId) >= costCount)
                    {
                        component.coin_Txt.color = Color.white;
                        if (skill.Info != null &&
                            skill.Info.upgradeSpellPointCost <= ManagedSingleton<SkillData>.Ins.GetSkillPoint(skill.Race) &&
                            skill.Info.upgradeMinHeroLevel <= GlobalModule.SelfData.level)
                        {
                            component.upgrad_Btn.SetDefault();
                            GameObjectUtil.SetActive(component.hD, true);
                        }
                        else
                        {
                            component.upgrad_Btn.SetGray(false);
                            GameObjectUtil.SetActive(component.hD, false);
                        }
                    }
                    else
                    {
                        component.coin_Txt.color = Color.red;
                        component.upgrad_Btn.SetGray(false);
                        GameObjectUtil.SetActive(component.hD, false);
                    }
                    view.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(costItemId).icon, component.coin_Ima);
                }
                else
                {
                    component.coin_Txt.text = "0";
                    component.coin_Txt.color = Color.white;
                }
            }
        }

        /// <summary>
        /// Checks max level, then item count, then hero level; the first one that fails shows a tip
        /// and stops. Skill points are not checked here, and &lt;= also refuses a level above
        /// bestLevel.
        /// </summary>
        private void OnBtnSkillUpgrad()
        {
            if (skill.Describe.bestLevel <= skill.Level)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("技能已满级，无法升级"));
                return;
            }

            if (skill.CostId > 0) // 有升级道具需求
            {
                var costItemId = skill.CostId;
                var costCount = skill.GetCostCount();
                if (ManagedSingleton<BagData>.Ins.GetBagItemCount(costItemId) < costCount) // 道具不足
                {
                    TipsUtils.OpenCommonItemLackTips(costItemId,
                        Singleton<Lang>.Ins.Get("{0}不足，无法升级"));
                    return;
                }
            }

            if (skill.Info != null &&
                skill.Info.upgradeMinHeroLevel > GlobalModule.SelfData.level) // 有角色等级升级需求
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("角色等级不足，无法升级"));
                return;
            }

            // Passive skills are sent with source type 2 and their type mapped through
            // GetRealType; all other skills send 1 and their own Type.
            var skillSourceType = skill is PassiveSkill ? 2 : 1;
            var skillType = skill is PassiveSkill ? PassiveSkill.GetRealType(skill.Type) : skill.Type;
            BaseRequester<SkillRequester>.Ins.SkillUp(skillSourceType, skill.Race, skillType);
            // The effect plays right after the request is sent, without waiting for a reply.
            EffectUtils.PlayEffect(2100013, component.icon_Ima.transform);
        }

        private void OnOpenSkillInfoPop()
        {
            // Anchors the popup to the help button's transform and hands it the row's current
            // skill.
            Singleton<WindowManager>.Ins.Open<SkillInfoPopWindow>(UIRootType.AfficheUI, new SkillInfoPopWindow.Data(){trans = component.help_Btn.transform, skill = skill});
        }

        private void OpenItemPop()
        {
            TipsUtils.OpenCommonItemPop(skill.CostId);
        }
    }
}
