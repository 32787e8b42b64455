/*
 * Drives one node of the cultivate tree view. The constructor wraps a prefab instance, hides it
 * and adds its toggle to the window's group. InitDb places the node by column, stores its
 * CultivateInfo, subscribes to cultivate events and draws it. Refresh draws the icon, the level, a
 * maxed highlight, a marker for the active cultivation and a lock state. InitRow draws connector
 * lines to the prerequisite nodes. A completion event for this node or for one of its
 * prerequisites redraws it. OnClear undoes the subscriptions, keyed by the node's type.
 */
using System;
using System.Linq;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using AOT;

namespace HotUpdate.Play
{
    public class CultivateItem
    {

        private CultivateItemComponent component;
        private CultivateWindow win;
        private CultivateInfo cultivateInfo;
        private ToggleEX curBtn;

        public CultivateInfo CultivateInfo
        {
            get { return cultivateInfo; }
            set { cultivateInfo = value; }
        }
        
        
        /// <summary>
        /// These are the pixel distances per column and per row used to size the connectors, with
        /// heigth equal to 235.
        /// </summary>
        private float width = 148;
        private float heigth = 215 + 20;

        public CultivateItem(Transform transform, ToggleGroupEX toggleGroup)
        {
            component = new CultivateItemComponent(transform);
            // The window is fetched once here, and both Refresh and OnCurBtn use it.
            win = Singleton<WindowManager>.Ins.Get<CultivateWindow>();
            GameObjectUtil.SetActive(transform.gameObject, false);
            curBtn = transform.GetComponent<ToggleEX>();
            curBtn.onValueChanged.AddListener(OnCurBtn);
            curBtn.isOn = false;
            // Using selectIma as the toggle graphic makes the selection frame show only while this
            // toggle is on.
            curBtn.graphic = component.selectIma;
            toggleGroup.AddChild(curBtn);
        }

        private void Register()
        {
            Singleton<EventModule>.Ins.WatchEvent(EventId.CultivateCompleteOk, OnCultivateComplete);
            Singleton<EventModule>.Ins.WatchEvent(EventId.CultivateDirectCompleteOk, OnCultivateComplete);
            Singleton<EventModule>.Ins.WatchEvent(EventId.CultivateStartOk, OnCultivateStart);
            // The red-dot id is built from HeroProps and this node's type. UnRegister releases the
            // same id, so the type must not change between Register and UnRegister.
            Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID((long)SystemConst.Big.HeroProps, cultivateInfo.type), component.hD.gameObject);
        }
        private void UnRegister()
        {
            Singleton<EventModule>.Ins.RemoveEvent(EventId.CultivateCompleteOk, OnCultivateComplete);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.CultivateDirectCompleteOk, OnCultivateComplete);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.CultivateStartOk, OnCultivateStart);
            Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID((long)SystemConst.Big.HeroProps, cultivateInfo.type));
        }

        public void SetActive(bool bShow)
        {
            GameObjectUtil.SetActive(component.mTransform.gameObject,bShow);
        }

        public void SetSelect(bool isOn)
        {
            curBtn.isOn = isOn;
        }

        public void OnClear()
        {
            // If InitDb was never called, nothing was registered, so there is nothing to undo.
            if (cultivateInfo==null)
            {
                return;
            }
            UnRegister();
            Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID((long)SystemConst.Big.HeroProps, cultivateInfo.type));
        }
        
        public void InitDb(int column ,CultivateInfo cultivateInfo)
        {
            (component.mTransform as RectTransform).anchoredPosition = new Vector2(column * 142+91, -63f);
            // The info must be assigned first, because Register and Refresh both read
            // cultivateInfo.type.
            this.cultivateInfo = cultivateInfo;
            Register();
            Refresh();
        }
        private void Refresh()
        {
            InitRow();
            component.cultivatingTxt.text = Singleton<Lang>.Ins.Get("修炼中");
            win.LoadTex2d(UIAssetDefine.AtLoadSkill+cultivateInfo.describe.icon, component.icon);
            // A node at or above bestLevel counts as maxed: it gets the mask, the check mark and
            // yellow text such as 10/10.
            if (cultivateInfo.level >= cultivateInfo.describe.bestLevel)
            {
                GameObjectUtil.SetActive(component.mask,true);
                GameObjectUtil.SetActive(component.gouIma, true);
                component.levelTxt.text = string.Format("<color=#FCF301>{0}/{1}</color>",
                                                                cultivateInfo.level,
                                                                cultivateInfo.describe.bestLevel);
            }
            else
            {
                GameObjectUtil.SetActive(component.mask, false);
                GameObjectUtil.SetActive(component.gouIma, false);
                component.levelTxt.text = $"{cultivateInfo.level}/{cultivateInfo.describe.bestLevel}";
            }
            // The marker shows only on the node whose type matches the one currently being
            // cultivated.
            GameObjectUtil.SetActive(component.cultivatingIma, cultivateInfo.type == ManagedSingleton<CultivateData>.Ins.CurCultivateType);
            GameObjectUtil.SetActive(component.cultivatingTxt, cultivateInfo.type == ManagedSingleton<CultivateData>.Ins.CurCultivateType);

            // A node that cannot be cultivated has its icon grayed, its level hidden and a lock
            // shown.
            if (!ManagedSingleton<CultivateData>.Ins.CanCultivate(cultivateInfo))
            {
                component.icon.Gray(true);
                GameObjectUtil.SetActive(component.levelBg, false);
                GameObjectUtil.SetActive(component.levelTxt, false);
                GameObjectUtil.SetActive(component.lockIma, true);
                GameObjectUtil.SetActive(component.lockIcon, true);
            }
            else
            {
                component.icon.Gray(false);
                GameObjectUtil.SetActive(component.levelBg,true);
                GameObjectUtil.SetActive(component.levelTxt,true);
                GameObjectUtil.SetActive(component.lockIma, false);
                GameObjectUtil.SetActive(component.lockIcon,false);
            }
           
        }

        private void InitRow()
        {
            // With an empty condition, the method returns before touching the connectors, so they
            // keep whatever state they already had.
            if (string.IsNullOrEmpty(cultivateInfo.db.condition))
            {
                return;
            }

            // All six connector objects are hidden first, so only those set in the loop below end
            // up visible.
            GameObjectUtil.SetActive(component.row.gameObject, false);
            GameObjectUtil.SetActive(component.rowOn.gameObject, false);
            GameObjectUtil.SetActive(component.rowLeft.gameObject, false);
            GameObjectUtil.SetActive(component.rowLeftOn.gameObject, false);
            GameObjectUtil.SetActive(component.rowRight.gameObject, false);
            GameObjectUtil.SetActive(component.rowRightOn.gameObject, false);
            // preCultivates and condition are parallel lists, where condition[i] is the level that
            // preCultivates[i] must reach.
            for (int i = 0; i < cultivateInfo.preCultivates.Count;i++)
            {
                CultivateInfo preCultivate =
                    ManagedSingleton<CultivateData>.Ins.GetCultivateInfoByType(cultivateInfo.preCultivates[i]);
                if (preCultivate != null)
                {
                    // When the prerequisite's level meets its condition, the lit "On" copy of the
                    // connector is shown over the base line.
                    var bEnough = preCultivate.level >= cultivateInfo.condition[i];
                    var ySpace = cultivateInfo.describe.yPos - preCultivate.describe.yPos;
                    // xSpace is the prerequisite's column minus this node's column, so a negative
                    // value means the prerequisite lies to the left.
                    var xSpace = preCultivate.describe.column - cultivateInfo.describe.column;
                    if (xSpace == 0)
                    {
                        // In the same column, the line is 12 px wide and ySpace*235 px tall, so
                        // ySpace 1 gives a height of 235.
                        var size = new Vector2(12, ySpace * heigth);
                        component.row.transform.GetComponent<RectTransform>().sizeDelta = size;
                        GameObjectUtil.SetActive(component.row.gameObject, true);
                        component.rowOn.transform.GetComponent<RectTransform>().sizeDelta = size;
                        GameObjectUtil.SetActive(component.rowOn.gameObject, bEnough);
                    }
                    else
                    {
                        var size = new Vector2(xSpace * width, ySpace * heigth);
                        // The line graphic runs along its local y axis, so the angle from atan2 is
                        // shifted by -90. For example, xSpace 1 and ySpace 1 give size (148,235),
                        // an atan2 of about 57.8°, a degree of about -32.2 and a magnitude of
                        // about 277.7.
                        var degree = Mathf.Atan2(size.y, size.x) * Mathf.Rad2Deg - 90;
                        var magnitude = size.magnitude;
                        // Each side has one connector pair, so a later prerequisite on the same
                        // side overwrites the size and angle set by an earlier one.
                        if(xSpace < 0)
                        {
                            GameObjectUtil.SetActive(component.rowLeft.gameObject, true);
                            GameObjectUtil.SetActive(component.rowLeftOn.gameObject, bEnough);
                            component.rowLeft.transform.GetComponent<RectTransform>().sizeDelta =
                                new Vector2(12,magnitude);
                            component.rowLeft.transform.GetComponent<RectTransform>().localEulerAngles =
                                new Vector3(0, 0, degree);
                            // The lit copy is sized and rotated only when it is shown.
                            if (bEnough)
                            {
                                component.rowLeftOn.transform.GetComponent<RectTransform>().sizeDelta =
                                    new Vector2(12, magnitude);
                                component.rowLeftOn.transform.GetComponent<RectTransform>().localEulerAngles =
                                    new Vector3(0, 0, degree);
                            } 
                        }
                        else
                        {
                            GameObjectUtil.SetActive(component.rowRight.gameObject, true);
                            GameObjectUtil.SetActive(component.rowRightOn.gameObject, bEnough);
                            component.rowRight.transform.GetComponent<RectTransform>().sizeDelta =
                                new Vector2(12, magnitude);
                            component.rowRight.transform.GetComponent<RectTransform>().localEulerAngles =
                                new Vector3(0, 0, degree);
                            if (bEnough)
                            {
                                component.rowRightOn.transform.GetComponent<RectTransform>().sizeDelta =
                                    new Vector2(12, magnitude);
                                component.rowRightOn.transform.GetComponent<RectTransform>().localEulerAngles =
                                    new Vector3(0, 0, degree);
                            } 
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// This handler only turns the marker on for the node now being cultivated, and it hides
        /// nothing.
        /// </summary>
        private void OnCultivateStart()
        {
            if (cultivateInfo != null
                && ManagedSingleton<CultivateData>.Ins.CurCultivateType == cultivateInfo.type)
            {
                GameObjectUtil.SetActive(component.cultivatingIma, true);
                GameObjectUtil.SetActive(component.cultivatingTxt, true);
            }
        }

        private void OnCultivateComplete(object data)
        {
            // The event payload is the completed type, and unboxing anything other than an int
            // throws InvalidCastException.
            int type = (int)data;
            if (cultivateInfo != null)
            {
                // A prerequisite's completion changes this node's lock state and connector colour,
                // so that case also triggers a redraw.
                if (type == cultivateInfo.type
                    || cultivateInfo.preCultivates.Contains(type))
                {
                    Refresh();
                }
            }
        }

        private void OnCurBtn(bool succ)
        {
            // Turning off inside the toggle group also raises this callback, but only turning on
            // selects the node in the window.
            if (succ)
            {
                win.OnSetCultivate(cultivateInfo);
            }
        }
        

    }

}
