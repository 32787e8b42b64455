/*
 * Builds a popup tooltip for one of two equipment resonance tracks, chosen by a RoleTipsType: wash
 * stars or intensify levels. Refresh resets the shared fields, then runs a data step (Star or
 * Intensify) and a text step (SetStarTxt or SetIntensifyTxt), and finally RoleStretch. The data
 * step adds up a total over the equipped items. It also reads the current table row by its stored
 * id and the next row by id + 1, and fills level, cur, next and the attribute rows. The text step
 * reads those fields to pick one of three layouts, so it must run after the data step. The
 * activate button sends a server request only when the text step has set canActive, and the
 * View_AwakenEquipQHTotleOk event rebuilds the view.
 */
using AOT;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using HotUpdate.Event;
using System.Reflection;

namespace HotUpdate.Play
{
    public class GeneralStateWindow : DoWindow
    {
        /// <summary>
        /// The prefab is loaded at construction time, so the Transform used in OnInited comes from
        /// this prefab.
        /// </summary>
        public GeneralStateWindow()
        {
            LoadViewPrefab("AwakenEquip/GeneralStateTips.prefab");
        }

        /// <summary>
        /// Running total summed from the equipped items by Star or Intensify; Refresh sets it back
        /// to 0 first because the data steps only add to it.
        /// </summary>
        int level;
        /// <summary>
        /// Threshold of the current and next table rows; -1 means no row was found, and both text
        /// steps and RoleStretch branch on this value.
        /// </summary>
        int cur = -1; int next = -1;
        /// <summary>
        /// Ids of the current and next table rows, shown as the resonance level numbers.
        /// </summary>
        int curGongmingLevel; int nextGongmingLevel;
        /// <summary>
        /// Set only by the text steps when level has reached next; OnBtnActive reads it to decide
        /// whether to send a request.
        /// </summary>
        bool canActive;
        RectTransform groupRect;
        RoleTipsType roleTipsType;
        BagData bagData;
        GeneralStateTipsComponent component;

        protected override void OnInited()
        {
            base.OnInited();
            component = new GeneralStateTipsComponent(Transform);

            // RoleStretch resizes the height of this background rect.
            groupRect = component.bg_Ima.transform.GetComponent<RectTransform>();
            component.mark.OnClickEvent = Close;
            component.active_Btn.OnClickEvent = OnBtnActive;
            component.active_Txt.text = Lang.Ins.Get("激活");
            component.noActive_Txt.text = Lang.Ins.Get("激活");
        }

        /// <summary>
        /// The data object must be a RoleTipsType, because it is cast directly; a null data keeps
        /// the previous content.
        /// </summary>
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (data != null)
            {
                Refresh((RoleTipsType)data);
            }
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Subscribes to the activation result so the tooltip redraws itself; OnUnRegister
            // removes the same handler.
            EventModule.Ins.WatchEvent(EventId.View_AwakenEquipQHTotleOk, QHLevelUpOK, -1);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.View_AwakenEquipQHTotleOk, QHLevelUpOK);
        }

        public void Refresh(RoleTipsType type)
        {
            // Clears the previous result because both data steps add to level, and they leave
            // cur/next untouched when a row is missing.
            level = 0;
            cur = -1; next = -1;
            curGongmingLevel = 0; nextGongmingLevel = 0;
            string tittle = "";
            roleTipsType = type;
            canActive = false;

            // Restores the default visibility before a text step hides or shows elements for its
            // branch.
            component.curState_Txt.gameObject.SetActive(true);
            component.nextTarget_Txt.gameObject.SetActive(true);
            component.full_txt.gameObject.SetActive(false);
            component.active_Btn.gameObject.SetActive(true);
            GameObjectUtil.SetActive(component.noActive_Txt, false);

            // Each case runs the data step before the text step, since the text step reads cur,
            // next and level.
            switch (type)
            {
                case RoleTipsType.Star:
                    tittle = Lang.Ins.Get("洗练共鸣");
                    component.full_txt.text = Lang.Ins.Get("洗练共鸣已达到当前最大等级");
                    Star();
                    SetStarTxt();
                    break;
                case RoleTipsType.Intensify:
                    tittle = Lang.Ins.Get("强化共鸣");
                    component.full_txt.text = Lang.Ins.Get("强化共鸣已达到当前最大等级");
                    Intensify();
                    SetIntensifyTxt();
                    break;
                // Any other type leaves cur and next at -1, so no text step runs and RoleStretch
                // uses the short height.
                default:
                    component.full_txt.text = "";
                    break;
            }
            component.tittle_Txt.text = tittle;

            // Runs last, because it depends on cur and next as set by the data step.
            RoleStretch();
        }

        /// <summary>
        /// Chooses the layout: next == -1 means the maximum is reached, cur == -1 means nothing is
        /// active yet and the first level is shown in the current slots, and otherwise both the
        /// current and next sections are shown.
        /// </summary>
        private void SetStarTxt()
        {
            if (next == -1)
            {
                component.full_txt.gameObject.SetActive(true);
                component.active_Btn.gameObject.SetActive(false);
                component.nextTarget_Txt.gameObject.SetActive(false);
                component.curState_Txt.text = string.Format(Lang.Ins.Get("当前等级  共鸣{0}级"), curGongmingLevel);
                component.curLevel_Txt.text = string.Format(Lang.Ins.Get("激活条件  穿戴装备累计{0}星(已达成)"), cur);
                return;
            }
            else if (cur == -1)
            {
                // With no active level, the next level's details go into the current-state fields
                // and the separate next section stays hidden.
                component.nextTarget_Txt.gameObject.SetActive(false);
                component.curState_Txt.text = string.Format(Lang.Ins.Get("下一等级  共鸣{0}级"), nextGongmingLevel);
                component.active_Btn.SetGray(false);
                GameObjectUtil.SetActive(component.noActive_Txt, true);
                // Example: stars 3, 5 and 0 on the equipped items give level 8; with next = 10 the
                // else branch shows (8/10) and canActive stays false.
                if (level >= next)
                {
                    canActive = true;
                    component.active_Btn.SetDefault();
                    GameObjectUtil.SetActive(component.noActive_Txt, false);
                    component.curLevel_Txt.text = string.Format(Lang.Ins.Get("激活条件  穿戴装备累计{0}星(已达成)"), next);
                }
                else
                {
                    component.curLevel_Txt.text = string.Format(Lang.Ins.Get("激活条件  穿戴装备累计{0}星({1}/{2})"), next, level, next);
                }
                return;
            }
            else
            {
                // Both rows exist: the current row is shown as achieved, and the progress towards
                // next goes into nextState_Txt.
                component.curState_Txt.text = string.Format(Lang.Ins.Get("当前等级  共鸣{0}级"), curGongmingLevel);
                component.curLevel_Txt.text = string.Format(Lang.Ins.Get("激活条件  穿戴装备累计{0}星(已达成)"), cur);

                component.nextTarget_Txt.text = string.Format(Lang.Ins.Get("下一等级  共鸣{0}级"), nextGongmingLevel);
                component.active_Btn.SetGray(false);
                GameObjectUtil.SetActive(component.noActive_Txt, true);
                if (level >= next)
                {
                    canActive = true;
                    component.active_Btn.SetDefault();
                    GameObjectUtil.SetActive(component.noActive_Txt, false);
                    component.nextState_Txt.text = string.Format(Lang.Ins.Get("激活条件  穿戴装备累计{0}星(已达成)"), next);
                }
                else
                {
                    component.nextState_Txt.text = string.Format(Lang.Ins.Get("激活条件  穿戴装备累计{0}星({1}/{2})"), next, level, next);
                }
            }
        }

        /// <summary>
        /// Same three-way layout as SetStarTxt, but it also toggles component.line and never
        /// touches noActive_Txt.
        /// </summary>
        private void SetIntensifyTxt()
        {
            if (next == -1)
            {
                GameObjectUtil.SetActive(component.line, false);
                component.full_txt.gameObject.SetActive(true);
                component.active_Btn.gameObject.SetActive(false);
                component.nextTarget_Txt.gameObject.SetActive(false);
                component.curState_Txt.text = string.Format(Lang.Ins.Get("当前等级  共鸣{0}级"), curGongmingLevel);
                component.curLevel_Txt.text = string.Format(Lang.Ins.Get("激活条件  穿戴装备强化总等级达到{0}级(已达成)"), cur);
                return;
            }
            else if (cur == -1)
            {
                // The divider is hidden when only one section is shown.
                GameObjectUtil.SetActive(component.line, false);
                component.nextTarget_Txt.gameObject.SetActive(false);
                component.curState_Txt.text = string.Format(Lang.Ins.Get("下一等级  共鸣{0}级"), nextGongmingLevel);
                component.active_Btn.SetGray(false);

                if (level >= next)
                {
                    canActive = true;
                    component.active_Btn.SetDefault();
                    component.curLevel_Txt.text = string.Format(Lang.Ins.Get("激活条件  穿戴装备强化总等级达到{0}级(已达成)"), next);
                }
                else
                {
                    component.curLevel_Txt.text = string.Format(Lang.Ins.Get("激活条件  穿戴装备强化总等级达到{0}级({1}/{2})"), next, level, next);
                }
                return;
            }
            else
            {
                GameObjectUtil.SetActive(component.line, true);
                component.curState_Txt.text = string.Format(Lang.Ins.Get("当前等级  共鸣{0}级"), curGongmingLevel);
                component.curLevel_Txt.text = string.Format(Lang.Ins.Get("激活条件  穿戴装备强化总等级达到{0}级(已达成)"), cur);

                component.nextTarget_Txt.text = string.Format(Lang.Ins.Get("下一等级  共鸣{0}级"), nextGongmingLevel);
                component.active_Btn.SetGray(false);

                if (level >= next)
                {
                    canActive = true;
                    component.active_Btn.SetDefault();
                    component.nextState_Txt.text = string.Format(Lang.Ins.Get("激活条件  穿戴装备强化总等级达到{0}级(已达成)"), next);
                }
                else
                {
                    component.nextState_Txt.text = string.Format(Lang.Ins.Get("激活条件  穿戴装备强化总等级达到{0}级({1}/{2})"), next, level, next);
                }
            }
        }

        /// <summary>
        /// The total here is the sum of QhLevel over the equipped items; items that are null or
        /// have no equipClientProto add nothing.
        /// </summary>
        private void Intensify()
        {
            int QhLevelID = ManagedSingleton<BagData>.Ins.QHTotalLevelId;//当前强化等级参数ID
            List<ItemEntity> itemList = ManagedSingleton<BagData>.Ins.GetEquipList();
            for (int i = 0, Length = itemList.Count; i < Length; i++)
            {
                if (itemList[i] != null && itemList[i].equipClientProto != null)
                {
                    level += itemList[i].equipClientProto.QhLevel;
                }
            }
            // The current row is looked up by the stored id; if the lookup returns null, cur keeps
            // its -1 from Refresh.
            IntensifyLevelsDB curIntensify = DB.Get<IntensifyLevelsDB>(QhLevelID);
            if (curIntensify != null)
            {
                cur = curIntensify.level;
                curGongmingLevel = curIntensify.id;
                var attr = curIntensify.ATTR_AttributeStruct1;
                // index counts only the attributes that are shown, so they fill the child slots in
                // order; this needs at least as many children as shown attributes.
                int index = 0;
                foreach (var item in attr)
                {
                    int attId = item.Key;
                    if (AttrUtils.IsShowAttr(item.Key))
                    {
                        Transform child = component.curAttr.transform.GetChild(index);
                        child.gameObject.SetActive(true);
                        Text desc = child.Find("Desc_txt").GetComponent<Text>();
                        Text attr_txt = child.Find("Attr_txt ").GetComponent<Text>();
                        desc.text = AttrUtils.GetAttrDes(attId);
                        attr_txt.text = "+" + AttrUtils.PersentValShow(attId, new BigInt((long)item.Value));
                        index++;
                    }
                }
            }
            // The next row is assumed to have id + 1; when it does not exist, next stays -1 and
            // the text step shows the maximum-level layout.
            IntensifyLevelsDB nextIntensify = DB.Get<IntensifyLevelsDB>(QhLevelID + 1);
            if (nextIntensify != null)
            {
                next = nextIntensify.level;
                nextGongmingLevel = nextIntensify.id;
                var attr = nextIntensify.ATTR_AttributeStruct1;
                int index = 0;
                foreach (var item in attr)
                {
                    int attId = item.Key;
                    if (AttrUtils.IsShowAttr(item.Key))
                    {
                        Transform child = component.nextAttr.transform.GetChild(index);
                        // With no current row, the next row's attributes fill the current slots,
                        // which matches the layout chosen by the text step.
                        if (cur == -1)
                        {
                            child = component.curAttr.transform.GetChild(index);
                        }
                        child.gameObject.SetActive(true);

                        Text desc = child.Find("Desc_txt").GetComponent<Text>();
                        Text attr_txt = child.Find("Attr_txt ").GetComponent<Text>();
                        // The next level's values are wrapped in rich-text color tags to set them
                        // apart from the active values.
                        desc.text = "<color=#646464>" + AttrUtils.GetAttrDes(attId) + "</color>";
                        attr_txt.text = "<color=#646464>+" + AttrUtils.PersentValShow(attId, new BigInt((long)item.Value)) + "</color>";
                        index++;
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as Intensify, but it sums equipStars and reads the attributes through
        /// ShowAttr, which uses reflection.
        /// </summary>
        private void Star()
        {
            int WashStarID = ManagedSingleton<BagData>.Ins.WashTotalStarId;//当前洗练等级
            List<ItemEntity> itemList = ManagedSingleton<BagData>.Ins.GetEquipList();
            // Only null items are skipped here; every non-null item adds its equipStars.
            for (int i = 0; i < itemList.Count; i++)
            {
                if (itemList[i] != null)
                {
                    level += itemList[i].equipStars;
                }
            }
            // The stored wash-star id gives the current row; a null result leaves cur at -1.
            EquipStarsDB cur_star = DB.Get<EquipStarsDB>(WashStarID);
            if (cur_star != null)
            {
                cur = cur_star.level;
                curGongmingLevel = cur_star.id;
                var attr = ShowAttr(cur_star);
                int index = 0;
                foreach (var item in attr)
                {
                    string attId = item.Key;
                    if (AttrUtils.IsShowAttr(item.Key))
                    {
                        Transform child = component.curAttr.transform.GetChild(index);
                        child.gameObject.SetActive(true);

                        Text desc = child.Find("Desc_txt").GetComponent<Text>();
                        Text attr_txt = child.Find("Attr_txt ").GetComponent<Text>();
                        desc.text = AttrUtils.GetAttrDes(attId);
                        attr_txt.text = "+" + AttrUtils.PersentValShow(attId, new BigInt((long)item.Value));
                        index++;
                    }
                }
            }

            // The next row is read with id + 1, and as in Intensify, a missing row means the
            // maximum is reached.
            EquipStarsDB next_star = DB.Get<EquipStarsDB>(WashStarID + 1);
            if (next_star != null)
            {
                next = next_star.level;
                nextGongmingLevel = next_star.id;
                var attr = ShowAttr(next_star);
                int index = 0;
                foreach (var item in attr)
                {
                    string attId = item.Key;
                    if (AttrUtils.IsShowAttr(item.Key))
                    {
                        // The next attributes go into the current slots when no level is active
                        // yet.
                        Transform child = component.nextAttr.transform.GetChild(index);
                        if (cur == -1)
                        {
                            child = component.curAttr.transform.GetChild(index);
                        }
                        child.gameObject.SetActive(true);

                        Text desc = child.Find("Desc_txt").GetComponent<Text>();
                        Text attr_txt = child.Find("Attr_txt ").GetComponent<Text>();
                        desc.text = "<color=#646464>" + AttrUtils.GetAttrDes(attId) + "</color>";
                        attr_txt.text = "<color=#646464>+" + AttrUtils.PersentValShow(attId, new BigInt((long)item.Value)) + "</color>";
                        index++;
                    }
                }
            }
        }

        /// <summary>
        /// Collects, through reflection, every public property of the row whose name starts with
        /// ATTR and is longer than 5 characters.
        /// </summary>
        private Dictionary<string, int> ShowAttr(object intensify)
        {
            Dictionary<string, int> ShowMAttr = new Dictionary<string, int>();
            PropertyInfo[] properties = intensify.GetType().GetProperties();
            for (int i = 0, Length = properties.Length; i < Length; i++)
            {
                var info = properties[i];
                // The length check keeps Substring(0, 4) in range and makes sure something is left
                // after the 5-character prefix is removed.
                if (info.Name.Length > 5)
                {
                    if (info.Name.Substring(0, 4) == "ATTR")//修饰属性
                    {
                        // Removes the first 5 characters, for example a property named ATTR_X1
                        // gives the key X1.
                        string AttrType = info.Name.Remove(0, 5);
                        // The property value must be a boxed int, because the unboxing cast throws
                        // for any other type.
                        ShowMAttr.Add(AttrType, (int)info.GetValue(intensify));
                    }
                }
            }
            return ShowMAttr;
        }

        /// <summary>
        /// Shows a tip and does nothing else when the condition is not met; otherwise it sends the
        /// request for the current track, and the refresh comes later from the event.
        /// </summary>
        private void OnBtnActive()
        {
            if (!canActive)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("条件不足，无法激活"));
                return;
            }
            // roleTipsType was stored by the last Refresh, so the request always matches the track
            // on screen.
            if (roleTipsType == RoleTipsType.Intensify)
            {
                BaseRequester<ItemRequester>.Ins.EquipQHTotalLevelActive();
            }
            else if (roleTipsType == RoleTipsType.Star)
            {
                BaseRequester<ItemRequester>.Ins.EquipWashTotalStarActive();
            }
        }

        /// <summary>
        /// Uses the shorter height when only one section is shown (a missing current or next row)
        /// and the taller one when both are shown.
        /// </summary>
        private void RoleStretch()
        {
            if (cur == -1 || next == -1)
            {
                groupRect.sizeDelta = new Vector2(groupRect.sizeDelta.x, 348);
            }
            else
            {
                groupRect.sizeDelta = new Vector2(groupRect.sizeDelta.x, 556);
            }
        }

        /// <summary>
        /// Registers the window's own RectTransform as the popup area.
        /// </summary>
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, RectTransform);
        }

        /// <summary>
        /// The event payload is cast to RoleTipsType, so whoever sends the event must pass one.
        /// </summary>
        private void QHLevelUpOK(object data)
        {
            Refresh((RoleTipsType)data);
        }
    }
}
