/*
 * Builds and refreshes one talent-tree node from its TalentInfo. A TalentRowItem creates the node,
 * InitDb binds data and places it, and Refresh redraws the node for its current state. Refresh
 * also redraws the connector lines to the prerequisite talents. The node watches talent upgrade
 * and reset events between OnRegister and OnUnRegister, so it can refresh itself. Its toggle
 * belongs to a shared ToggleGroup and passes the selected talent to the callback given by the
 * owner.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class TalentItem
    {
        TalentItemComponent component;
        TalentView view;
        /// <summary>
        /// Pool of connector lines, one per prerequisite. Lines are created on demand, never
        /// destroyed, and hidden again at the start of each InitRow.
        /// </summary>
        private List<RectTransform> rows = new List<RectTransform>();
        public TalentInfo talentInfo;
        private Transform transform;
        public Toggle curBtn;
        private Action<TalentInfo> ac;

        /// <summary>
        /// The node starts hidden until InitDb calls Refresh. If the prefab toggle starts on,
        /// setting isOn to false fires OnCurBtn(false), which only hides the highlight. The group
        /// is assigned afterwards.
        /// </summary>
        public TalentItem(TalentView view, GameObject go, ToggleGroup toggleGroup, Action<TalentInfo> ac)
        {
            this.view  = view;
            transform  = go.transform;
            this.ac    = ac;
            component  = new TalentItemComponent(transform);
            
            GameObjectUtil.SetActive(transform.gameObject, false);
            GameObjectUtil.SetActive(component.zhuPitchOn.gameObject, true);
            GameObjectUtil.SetActive(component.icon.gameObject, true);
            curBtn = transform.GetComponent<ToggleEX>();
            curBtn.onValueChanged.AddListener(OnCurBtn);
            curBtn.isOn  = false;
            curBtn.group = toggleGroup;
        }

        public void SetActive(bool bShow)
        {
            GameObjectUtil.SetActive(transform.gameObject, bShow);
        }

        /// <summary>
        /// Requires InitDb to have run first, because both the HD id and the event handlers read
        /// talentInfo.
        /// </summary>
        public void OnRegister()
        {
            Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID(16L, talentInfo.type),
                                                component.hD.gameObject);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Talent_Level_Upgrade, OnUpgradeOk);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Talent_Reset_Ok,      Refresh);
        }

        public void OnUnRegister()
        {
            Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID(16L, talentInfo.type));
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Talent_Level_Upgrade, OnUpgradeOk);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Talent_Reset_Ok,      Refresh);
            GameObjectUtil.SetActive(component.zhuPitchOn.gameObject, false);
            // Clearing talentInfo makes later upgrade events do nothing here, and tells
            // TalentRowItem to skip this node when registering.
            talentInfo = null;
        }

        /// <summary>
        /// Columns are 150 units apart with a 75 offset, and y is fixed, so column 2 gives x = 225
        /// and y = -63.
        /// </summary>
        public void InitDb(TalentInfo talentInfo)
        {
            (component.mTransform as RectTransform).anchoredPosition = new Vector2(talentInfo.describe.column * 150 - 75, -63);
            this.talentInfo = talentInfo;
            Refresh();
        }

        /// <summary>
        /// Draws one of three states: active with a level label; activatable but unlocked, with the
        /// activate marker shown only if there are enough talent points for db.cost; or locked,
        /// with the lock and a grey background.
        /// </summary>
        private void Refresh()
        {
            InitRow();
            GameObjectUtil.SetActive(transform.gameObject, true);
            GameObjectUtil.SetActive(component.zhuPitchOn.gameObject, talentInfo == view.selectTalentInfo);
            GameObjectUtil.SetActive(component.zhuJiHuo.gameObject, false);
            view.LoadTex2d(UIAssetDefine.AtLoadSkill + talentInfo.describe.icon, component.icon);
            if (talentInfo.isActive)
            {
                GameObjectUtil.SetActive(component.zhuBg.gameObject,   false);
                GameObjectUtil.SetActive(component.zhuBgOn.gameObject, true);
                GameObjectUtil.SetActive(component.bigBg.gameObject,   false);
                GameObjectUtil.SetActive(component.bigBgOn.gameObject, true);
                GameObjectUtil.SetActive(component.levelBg.gameObject,  true);
                GameObjectUtil.SetActive(component.levelTxt.gameObject, true);
                GameObjectUtil.SetActive(component.lockIma.gameObject,  false);
                component.zhuBg.Gray(false);
                component.icon.Gray(false);
                // The label shows MAX at bestLevel, otherwise "level/bestLevel", for example
                // "3/5".
                if (talentInfo.level == talentInfo.describe.bestLevel)
                    component.levelTxt.text = $"MAX";
                else
                    component.levelTxt.text = $"{talentInfo.level}/{talentInfo.describe.bestLevel}";
            }
            else
            {
                if (talentInfo.CanActive)
                {
                    GameObjectUtil.SetActive(component.lockIma.gameObject, false);
                    component.zhuBg.Gray(false);
                    if (ManagedSingleton<TalentData>.Ins.TalentPoint >= talentInfo.db.cost)
                        GameObjectUtil.SetActive(component.zhuJiHuo.gameObject, true);
                    else
                        GameObjectUtil.SetActive(component.zhuJiHuo.gameObject, false);
                }
                else
                {
                    GameObjectUtil.SetActive(component.lockIma.gameObject, true);
                    component.zhuBg.Gray(true);
                    GameObjectUtil.SetActive(component.zhuJiHuo.gameObject, false);
                }

                component.icon.Gray(true);
                GameObjectUtil.SetActive(component.levelBg.gameObject,  false);
                GameObjectUtil.SetActive(component.levelTxt.gameObject, false);
                GameObjectUtil.SetActive(component.zhuBg.gameObject,    true);
                GameObjectUtil.SetActive(component.zhuBgOn.gameObject,  false);
                GameObjectUtil.SetActive(component.bigBg.gameObject,    true);
                GameObjectUtil.SetActive(component.bigBgOn.gameObject,  false);
            }
        }

        /// <summary>
        /// Draws one line from this node to each prerequisite. A line uses the met texture once the
        /// prerequisite's level reaches the required condition[i]. An empty condition string leaves
        /// all lines hidden.
        /// </summary>
        private void InitRow()
        {
            foreach (RectTransform row in rows)
            {
                GameObjectUtil.SetActive(row, false);
            }

            if (String.IsNullOrEmpty(talentInfo.db.condition))
                return;
            
            for (int i = 0; i < talentInfo.preTalents.Count; i++)
            {
                if (rows.Count < i + 1)
                    rows.Add(GetRow());
                
                RectTransform rectRow = rows[i];
                GameObjectUtil.SetActive(rectRow, true);
                bool          check   = false;
                TalentInfo    tal     = ManagedSingleton<TalentData>.Ins.GetTalentInfoByType(talentInfo.preTalents[i]);
                if(tal == null)
                    continue;
                if (tal.level >= talentInfo.condition[i])
                {
                    check = true;
                }

                // Example: this node at yPos 3, column 1, with a prerequisite at yPos 1, column 2,
                // gives vec = (155, 524). The length is about 546.5, and the angle is 73.5 - 90 =
                // -16.5 degrees.
                int     yWid      = talentInfo.describe.yPos - tal.describe.yPos;
                int     xWid      = tal.describe.column - talentInfo.describe.column;
                Vector2 vec       = new Vector2(xWid * 155, yWid * 262f);
                // The line's rect extends along +y from its bottom pivot, and Atan2 measures from
                // +x. Subtracting 90 turns the line toward the prerequisite.
                float   rotate    = Mathf.Atan2(vec.y, vec.x) * Mathf.Rad2Deg - 90;
                float   magnitude = vec.magnitude;
                var     txtbg     = check ? "framebg_jnjt_xian05.png" : "framebg_jnjt_xian01.png";
                view.LoadTex2d(UIAssetDefine.AtLoadCommon + txtbg, rectRow.GetComponent<Image>());
                rectRow.sizeDelta        = new Vector2(12, magnitude);
                rectRow.localEulerAngles = new Vector3(0, 0, rotate);
            }
        }

        /// <summary>
        /// The pivot is at the bottom centre, so sizeDelta.y stretches the line away from the
        /// node's origin toward the prerequisite.
        /// </summary>
        private RectTransform GetRow()
        {
            GameObject go = new GameObject("row");
            go.layer = LayerMask.NameToLayer("UI");
            go.transform.SetParent(component.row.transform);
            
            RectTransform rectTransform = go.AddComponent<RectTransform>();
            rectTransform.pivot = new Vector2(0.5f, 0);
            var image = go.AddComponent<Image>();
            
            rectTransform.localScale    = Vector3.one;
            rectTransform.localPosition = Vector3.zero;
            return rectTransform;
        }

        /// <summary>
        /// Every registered node refreshes, because an upgrade can change point totals and
        /// prerequisite checks for other nodes too. Only the upgraded talent plays the effect.
        /// </summary>
        void OnUpgradeOk(object data)
        {
            int type = (int)data;
            if (talentInfo != null)
            {
                if (type == talentInfo.type)
                {
                    EffectUtils.PlayEffect(2100013, component.icon.transform, Vector3.zero);
                }
                Refresh();
            }
        }
        
        /// <summary>
        /// The callback runs only when the toggle turns on. The highlight follows both on and off.
        /// </summary>
        void OnCurBtn(bool succ)
        {
            if (succ)
            {
                ac?.Invoke(talentInfo);
            }
            GameObjectUtil.SetActive(component.zhuPitchOn.gameObject, succ);
        }
    }
}
