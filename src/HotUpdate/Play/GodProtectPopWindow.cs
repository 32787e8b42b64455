/*
 * Pop-up for the auto-prayer settings. The user picks a minimum quality, which is saved in
 * SettingData under GodProtectAutoLottery, and confirming starts auto prayer on the
 * GodProtectCultivateWindow passed in as data. The choices come from the first GodProtectAttrDB
 * row and are shown through GodProtectPopItem cells, which lead to ChooseQua. Before starting,
 * IsHasQuaUnLock checks the condition under which the cultivate window's refresh calls OnStopBtn,
 * and a confirmation prompt is shown if it already holds.
 */
using System;
using DG.Tweening;
using HotUpdate.UIExtern;
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.Event;
using SuperScrollView;
using UnityEngine.UI;
using UnityEngine;
using Image = UnityEngine.UI.Image;
using Text = UnityEngine.UI.Text;

namespace HotUpdate.Play
{
    public class GodProtectPopWindow : DoWindow
    {
        private GodProtectPopComponent component;
        private int unitAsset = -1;
        private NormalLoopScrollCellList idScrollList;
        private GodProtectCultivateWindow panel;
        private bool inited = false;
        private int costId1;
        private int costId2;
        private bool isConfirmCultivate;
        UIUnit unit;

        private const float CURRENT_SCALE = 1f;
        private const float OTHER_SCALE = 0.8f;
        private const int EMPTY_COUNT = 1;
        private float itemWidth;
        private float viewportWidth;
        private List<int> lstIds;
        private int curIdIndex = -1;

        public int Qua;
        private LoopScrollCellList Quagroup;

        public GodProtectPopWindow()
        {
            LoadViewPrefab("GodProtect/GodProtectPop.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            Inited = true;
            component = new GodProtectPopComponent(Transform);
            Quagroup = component.list.GetComponent<LoopScrollCellList>();
            // Every quality cell gets a GodProtectPopItem bound to this window.
            Quagroup.SetItemLogicDelegate(() => { return new GodProtectPopItem(this);
            });
            InitBtnEvent();
        }


        private void InitBtnEvent()
        {
            component.closeTip_Btn.OnClickEvent = Close;
            component.blackMask.GetComponent<S3Button>().OnClickEvent = Close;
            component.qua.GetComponent<S3Button>().OnClickEvent = OnClickList;
            component.confirm_Btn.OnClickEvent = OpenTips;
        }

        protected override void OnRegister()
        {
            base.OnRegister();
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
        }

        protected override void OnShow()
        {
            base.OnShow();
        }

        protected override void OnHide()
        {
            base.OnHide();
            // The panel reference is dropped on hide.
            panel = null;
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // When data is not a GodProtectCultivateWindow, panel is null. Confirming then only
            // closes the pop-up, and IsHasQuaUnLock returns false.
            panel = data as GodProtectCultivateWindow;

            // The saved threshold is reread each time the pop-up opens, and the choice list starts
            // hidden.
            Qua = ManagedSingleton<SettingData>.Ins.GetInt(SettingType.GodProtectAutoLottery);
            Refresh();
            GameObjectUtil.SetActive(component.list, false);
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, RectTransform);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_Txt.text = Lang.Ins.Get("自动祈福设置");
            component.txt1.text = Lang.Ins.Get("祈福");
            component.txt2.text = Lang.Ins.Get("级别以上品质的效果");
            component.txt.text = Lang.Ins.Get("自动祈福");
        }

        #region 刷新方法

        public void Refresh()
        {
            component.qua_Txt.text = UIConfigure.GetSpriteByQua(Qua);
        }

        private void OpenTips()
        {
            if (IsHasQuaUnLock())
            {
                // "Yes" runs OnOpenAuto. "No" passes no callback, so nothing starts.
                TipsUtils.OpenPopView(string.Format(Lang.Ins.Get("当前有高于选择品质的神佑未锁，是否继续自动祈祷")), OnOpenAuto, null, "是", "否");
                return;
            }

            OnOpenAuto();
        }

        private void OnOpenAuto()
        {
            panel?.AutoPractive();
            Close();
        }

        public void OnClickList()
        {
            GameObjectUtil.SetActive(component.list, true);
            // Uses the first row's value collection and keeps only indices above 2 as quality
            // levels, e.g. six entries give 3, 4, 5. There must be at least one row.
            List<GodProtectAttrDB> list = DB.GetAll<GodProtectAttrDB>().Values.ToList();
            List<int> list1=new List<int>();
            int index = 0;
            foreach (var str in list[0].value)
            {
                if(index>2)
                    list1.Add(index);
                index++;
            }
            Quagroup.SetDataList(list1);
        }
                
        public void ChooseQua(int level)
        {
            Qua = level;
            
            // Persisting the choice is what lets the cultivate window's refresh read the same
            // threshold.
            ManagedSingleton<SettingData>.Ins.Set(SettingType.GodProtectAutoLottery,level);

            Refresh();
            GameObjectUtil.SetActive(component.list, false);
        }

        #endregion

        private void LoadIdList()
        {
            inited = true;
            if (lstIds != null)
            {
                lstIds.Clear();
                lstIds = null;
            }

            lstIds = ManagedSingleton<GodProtectAbsData>.Ins.GetAllId();
            lstIds.InsertRange(0, Enumerable.Repeat(-1, EMPTY_COUNT).ToList());
            lstIds.InsertRange(lstIds.Count, Enumerable.Repeat(-1, EMPTY_COUNT).ToList());

            // The id list is padded with one -1 at each end before it is handed to the list.
            idScrollList.OnlySetData(lstIds, 0);
        }

        /// <summary>
        /// 是否有不低于选择品质且未锁定的修炼能力
        /// </summary>
        /// <returns>true：存在</returns>
        public bool IsHasQuaUnLock()
        {
            if (panel == null)
            {
                return false;
            }

            var godInfo = ManagedSingleton<GodProtectAbsData>.Ins.GetInfo(panel.selectedId);
            if (godInfo == null)
            {
                return false;
            }

            // Checks positions 1..GeAttrNum and skips empty slots. It returns true on the first
            // unlocked slot whose quality is at or above Qua.
            var attrNum = godInfo.GeAttrNum();
            for (int i = 0; i < attrNum; i++)
            {
                var pos = i + 1;
                var cattr = godInfo.GetAttr(pos);
                if (cattr == null)
                {
                    continue;
                }

                if (ManagedSingleton<GodProtectAbsData>.Ins.GetAttrQua(cattr.Type, cattr.Value) >= Qua &&
                    godInfo.GetCultivateLockState(pos) == false)
                {
                    return true;
                }
            }

            return false;
        }

    }
}
