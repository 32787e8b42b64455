/*
 * Popup with tabs over ConquerRecord lists. Each tab carries a type in its data (1 or 2), and
 * selecting a tab sends CheckRecord with true for type 1 and false for type 2. Results arrive as
 * the Conquer_Check_Record event, watched between OnRegister and OnUnRegister. OnGetRefresh then
 * reads the matching list from ConquerData.GetRecordData, sorts it newest first and hands it to
 * the loop list, whose cells are ConquerRecordItem. curTypeId links each request to its reply, so
 * it must already be set when the reply arrives.
 */
using System;
using HotUpdate.UIExtern;
using HotUpdate.UI;
using AOT;
using System.Collections.Generic;

using UnityEngine.UI;
using UnityEngine;

using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class ConquerRecordView : DoWindow
    {
        private ConquerRecordComponent component;
        private SliderToggleGroupEX labelToggleGroup;
        private List<ConquerRecord> memList;
        private LoopScrollCellList rankGroup;
        private BaseView currentChildView;
        /// <summary>
        /// -1 means no tab is active yet. DoClose resets it to -1.
        /// </summary>
        public int curTypeId = -1;
        private int selectedId;
        private ConquerInfo firstItem;
        public int CurTypeId { get => curTypeId; }
        Vector2 Def = new Vector2(650f, 639f);
        Vector2 Hight = new Vector2(650f, 731f);
        public ConquerRecordView()
        {
            LoadViewPrefab("Conquer/ConquerRecord.prefab");
        }
        public override void OnInitArea(Dictionary<AreaType, UnityEngine.RectTransform> areas)
        {   
            areas.Add(AreaType.PopArea, component.popArea.GetComponent<UnityEngine.RectTransform>());
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);

            if (data != null)
            {
                // data must be a boxed int. Values 0 to 2 turn on the toggle with that index,
                // other values turn on nothing, and a null data selects the first toggle.
                int id = (int)data;
                switch (id)
                {
                    case 0:
                        labelToggleGroup.childs[0].isOn = true;
                        break;
                    case 1:
                        labelToggleGroup.childs[1].isOn = true;
                        break;
                    case 2:
                        labelToggleGroup.childs[2].isOn = true;
                        break;

                    default:
                        break;
                }
            }
            else
            {
                labelToggleGroup.childs[0].isOn = true;
            }
        }
        protected override void OnInited()
        {
            base.OnInited();
            component = new ConquerRecordComponent(Transform);
            memList = new List<ConquerRecord>();
            rankGroup = component.rankingView.GetComponent<LoopScrollCellList>();
            // Each new cell gets this view so it can load textures through it.
            rankGroup.SetItemLogicDelegate(() => { return new ConquerRecordItem(this); });
            component.mask_btn.OnClickEvent = OnClickClose;
            component.close.OnClickEvent = OnClickClose;
            InitToggle();
        }

        protected override void OnShow()
        {
            base.OnShow();
        }

        protected override void DoClose()
        {
            if (currentChildView != null)
            {
                Singleton<UIController>.Ins.CloseView(currentChildView);
            }
            // Turning all toggles off and resetting curTypeId to -1 keeps the first tab switch
            // after reopening from being dropped by the same-type check in OnChildSwitch.
            ToggleGroupExtend.SetAllToggleExOff(labelToggleGroup);
            currentChildView = null;
            curTypeId = -1;
            base.DoClose();
        }

        protected override void OnHide()
        {
            // Hiding drops the loaded records and empties the list.
            memList.Clear();
            selectedId = 0;
            rankGroup.Clear(true);
            base.OnHide();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_txt.text = Singleton<Lang>.Ins.Get("战报");
            labelToggleGroup.childs[0].transform.Find("Txt").GetComponent<Text>().text = Singleton<Lang>.Ins.Get("征服记录");
            labelToggleGroup.childs[1].transform.Find("Txt").GetComponent<Text>().text = Singleton<Lang>.Ins.Get("防守纪律");
        }
        protected override void OnRegister()
        {
            base.OnRegister();
            // Watched for the whole registered period and removed in OnUnRegister with the same
            // handler.
            Singleton<EventModule>.Ins.WatchEvent(EventId.Conquer_Check_Record, OnGetRefresh, -1);
        }
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Conquer_Check_Record, OnGetRefresh);
        }

        /// <summary>
        /// 初始化标签切换按钮
        /// </summary>
        private void InitToggle()
        {
            labelToggleGroup = component.labelBtn_ToggleGroup.GetComponent<SliderToggleGroupEX>();
            labelToggleGroup.onChildSwitch = OnChildSwitch;

            // These data values are the type ids that OnChildSwitch and OnGetRefresh switch on.
            labelToggleGroup.childs[0].data = 1;
            labelToggleGroup.childs[1].data = 2;
            InitView();
        }
        private void InitView()
        { 
                // The first tab's records are requested during init, before any toggle event
                // fires.
                curTypeId = 1;
                OnClickBtn(true);
        }
        private void OnChildSwitch(int index, bool isOn, object d)
        {
            // Toggles without data are ignored.
            if (d == null)
            {
                return;
            }
            int type = (int)d;
            // Re-selecting the current tab sends nothing. An off event from another tab leaves
            // curTypeId unchanged but still re-requests the current type.
            if (type == curTypeId & isOn)
            {
                return;
            }
            if (isOn)
            {
                curTypeId = type;
            }
            switch (curTypeId)
            {
                case 1:
                    OnClickBtn(true);
                    break;
                case 2:
                    OnClickBtn(false);
                    break;
            }
        }
        private void OnClickBtn(bool isAff)
        {
            BaseRequester<ConquerRequester>.Ins.CheckRecord(isAff);
        }
        /// <summary>
        /// 获取记录刷新
        /// </summary>
        private void OnGetRefresh()
        {
            // curTypeId at reply time decides which list is read. Any type other than 1 or 2 keeps
            // the previous memList.
            switch (curTypeId)
            {
                case 1:
                    memList = ManagedSingleton<ConquerData>.Ins.GetRecordData(true);
                    break;
                case 2:
                    memList = ManagedSingleton<ConquerData>.Ins.GetRecordData(false);
                    break;
            }
            RefashView();
            
        }

        private void RefashView()
        {
            memList.Sort(sort);
            rankGroup.SetDataList<ConquerRecord>(memList);
        }
        /// <summary>
        /// The larger time sorts first, so the newest record ends up on top; times 200 and 100 come
        /// out as 200, then 100.
        /// </summary>
        int sort(ConquerRecord A, ConquerRecord B)
        {
            if (A.time > B.time)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }
        /// <summary>
        /// 关闭界面
        /// </summary>
        private void OnClickClose()
        {
            Close();
        }

    }
}
