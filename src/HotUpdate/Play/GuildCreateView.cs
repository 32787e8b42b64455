/*
 * Builds the guild creation form. It has name and declaration inputs with live length counters, a
 * join-mode toggle group, a join-layer stepper kept within 1..500, and a horizontal totem
 * carousel. The carousel's data is the totem table padded with two null cells at each end.
 * ListenerScale runs every Update: it shrinks cells by their distance from the centre and makes
 * the centred totem current. Releasing a drag or clicking a totem snaps the carousel to
 * curTotemId. OnBtnCreate validates membership, name, declaration and bound gold in turn, then
 * sends the create request with the chosen totem, mode and layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using AOT;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class GuildCreateView : UIView
    {
        private GuildCreateComponent component;
        private NormalLoopScrollCellList totemLoopList;
        private InputField nameInput;
        private InputField decInput;
        private InputField layerInput;

        /// <summary>
        /// gridWidth and the three X positions are computed once in InitTotemLoopList. They bound
        /// the band that ListenerScale treats as visible.
        /// </summary>
        private float gridWidth;
        private float startPosX;
        private float endPosX;
        private float centerPosX;
        const float CURRENT_SCALE = 1f;
        const float OTHER_SCALE = 0.65f;
        /// <summary>
        /// Number of null placeholder cells at each end of the totem list. They let the first and
        /// last real totems scroll to the centre.
        /// </summary>
        const int EMPTY_COUNT = 2;
        /// <summary>
        /// Starts at 1, which SrollToCurTotem maps to the first non-placeholder cell. LoadTotemList
        /// replaces it with a random id on every show.
        /// </summary>
        private int curTotemId = 1;
        /// <summary>
        /// Index of the selected join-mode toggle, 0 until the group reports another. Index 1 is
        /// the mode that shows the layer condition panel.
        /// </summary>
        private int curJoinMode;
        /// <summary>
        /// Kept within 1..500 by LayerClamp. It is sent to the server only when curJoinMode is 1.
        /// </summary>
        private int curLayer = 1;


        /// <summary>
        /// Lets LoadTotemList build the padded data list only on the first show.
        /// </summary>
        private bool inited;
        private int nameMaxLimit;
        /// <summary>
        /// Minimum name length, read from nameLimit in OnInited.
        /// </summary>
        private int nameMixLimit;
        private ToggleGroupEX toggleGroup;
        private Color selectColor = new Color(0.18f, 0.17f, 0.19f);
        private Color unSelectColor = new Color(0.5f, 0.5f, 0.5f);

        public GuildCreateView()
        {
            LoadViewPrefab("Guild/GuildCreate/GuildCreate.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new GuildCreateComponent(Transform);
            nameInput = component.nameInput.GetComponent<InputField>();
            decInput = component.decInput.GetComponent<InputField>();
            layerInput = component.layer.GetComponent<InputField>();

            nameInput.onValueChanged.AddListener(NameInputValueChange);
            decInput.onValueChanged.AddListener(DecInputValueChange);
            layerInput.onValueChanged.AddListener(LayerInputValueChange);
            layerInput.onEndEdit.AddListener(LayerInputEndEidt);
            GameObjectUtil.SetActive(component.condPanel, false);
            InitToggle();
            InitTotemLoopList();

            InitButtonEvents();

            // nameLimit is split on '=': the first value is the minimum and the second the
            // maximum. For example, "2=8" gives min 2 and max 8. The maximum also becomes the
            // input's characterLimit.
            nameMixLimit = ManagedSingleton<GuildInfoData>.Ins.GuildDB.nameLimit.ToIntArr('=')[0];
            nameMaxLimit = ManagedSingleton<GuildInfoData>.Ins.GuildDB.nameLimit.ToIntArr('=')[1];
            nameInput.characterLimit = nameMaxLimit;
            component.nameLimitTxt.text = string.Format("{0}/{1}", nameInput.text.Length, nameInput.characterLimit);
            // Setting the text fires LayerInputValueChange, which sets curLayer to 1.
            layerInput.text = "1";
        }


        protected override void DoClose()
        {
            base.DoClose();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            
            // ListenerScale is tied to the Update event and removed again in OnUnRegisterHD.
            Singleton<EventModule>.Ins.WatchEvent(EventUnityType.Update, ListenerScale);
        }

        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
            
            Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.Update, ListenerScale);
        }




        protected override void OnShow()
        {
            base.OnShow();

            // Zero offsets make the view's rect match its anchors inside the container it was
            // opened in.
            RectTransform.offsetMin = Vector2.zero;
            RectTransform.offsetMax = Vector2.zero;

            // The cost and totem choice refresh on every show, so the button state follows current
            // bound gold and a new random totem is picked.
            RefreshCost();
            LoadTotemList();
        }


        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.nameHolder.text = Lang.Ins.Get("点击输入门派名字");
            component.decHolder.text = Lang.Ins.Get("写下门派宣言，能更快的找到志同道合的伙伴");
            component.nameTxt.text = Lang.Ins.Get("门派名字");
            component.decTxt.text = Lang.Ins.Get("门派宣言");
            component.allowTxt.text = Lang.Ins.Get("自由加入");
            component.conditionTxt.text = Lang.Ins.Get("关卡要求");
            component.forbidTxt.text = Lang.Ins.Get("禁止加入");
            component.condTxt.text = Lang.Ins.Get("关卡要求");
            component.createTxt.text = Lang.Ins.Get("创建门派");
            component.waveTxt.text = "-1";
        }

        #region logic

        private void InitToggle()
        {
            toggleGroup = component.option.GetComponent<ToggleGroupEX>();
            toggleGroup.onChildSwitch = OnChildSwitch;
        }

        private void InitButtonEvents()
        {
            component.createBtn.OnClickEvent = OnBtnCreate;
            component.cost.OnClickEvent = OpenCommonItemPop;
            (component.reduce as S3PressButton).OnPressEvent = OnBtnReduceLayer;
            (component.add as S3PressButton).OnPressEvent = OnBtnAddLayer;
        }


        private void InitTotemLoopList()
        {
            totemLoopList = component.totemGroup.GetComponent<NormalLoopScrollCellList>();
            // Each cell gets a GuildTotemItem that holds this view, and clicks go to OnTotemClick.
            // Releasing a drag stops the scroll and snaps to curTotemId, which ListenerScale kept
            // updating during the drag.
            totemLoopList.SetItemLogicDelegate(() => { return new GuildTotemItem(this); });
            totemLoopList.SetItemClickCallback(OnTotemClick);
            totemLoopList.ScrollRect2.OnDragEndCallback = () =>
            {
                totemLoopList.StopScroll();
                SrollToCurTotem();
            };
            gridWidth = totemLoopList.GetPrefabCellSize().x;
            // Derived from the list width and cell width. For example, width 600 and cell 150 give
            // startPosX = (600 - 300) / 2 = 150, endPosX = 450 and centerPosX = 300: a band two
            // cells wide in the middle of the list.
            startPosX = (totemLoopList.GetComponent<RectTransform>().sizeDelta.x - gridWidth * EMPTY_COUNT) / 2;
            endPosX = startPosX + gridWidth * EMPTY_COUNT;
            centerPosX = startPosX + gridWidth;
        }

        private void RefreshCost()
        {
            // Item 1 is the creation currency. Its icon and the formatted CREATE_COST_gold_bound
            // amount fill the cost widget.
            LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(1).icon,
                component.costIcon);
            component.costNum.text =
                ManagedSingleton<BagData>.Ins.GetItemValueStr(1,
                    ManagedSingleton<GuildInfoData>.Ins.GuildDB.CREATE_COST_gold_bound);
            // The button is greyed when bound gold is below the cost and restored otherwise.
            // OnBtnCreate still checks the amount itself through CheckItemEnough.
            if (ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.GoldBound) <
                ManagedSingleton<GuildInfoData>.Ins.GuildDB.CREATE_COST_gold_bound)
            {
                component.createBtn.SetGray(false);
            }
            else
            {
                component.createBtn.SetDefault();
            }
        }

        private void LoadTotemList()
        {
            if (!inited)
            {
                inited = true;
                List<GangtotemDB> nData = DB.GetAll<GangtotemDB>().Values.ToList();
                //两个空数据作为第一个数据的占位
                nData.Insert(0, null);
                // Two nulls go in front and two at the end. With 10 totems the list holds 14
                // entries, and the real totems sit at indices 2 to 11.
                nData.Insert(0, null);
                nData.Insert(nData.Count, null);
                nData.Insert(nData.Count, null);
                totemLoopList.SetDataList(nData);
            }

            //随机
            System.Random random = new System.Random();
            // Next excludes its upper bound, so with 14 entries this gives 2 to 9. The value is
            // used as a totem id, not a cell index.
            curTotemId = random.Next(2, totemLoopList.DataList.Count - 4);
            SrollToCurTotem();
        }


        private int LayerClamp(int layer)
        {
            // Used both for typed values and for the +/- buttons.
            return Mathf.Clamp(layer, 1, 500);
        }

        #endregion


        #region UI

        private void OnChildSwitch(int index, bool isOn, object d)
        {
            // A second on event for the current mode returns before any colour change. Only mode 1
            // shows the condition panel. An off event greys the label of the toggle being turned
            // off, which is its second child.
            if (isOn)
            {
                if (curJoinMode == index)
                {
                    return;
                }

                curJoinMode = index;
                (toggleGroup.childs[index].transform.GetChild(1).GetComponent<Text>()).color = selectColor;
                GameObjectUtil.SetActive(component.condPanel, curJoinMode == 1);
            }
            else
            {
                (toggleGroup.childs[index].transform.GetChild(1).GetComponent<Text>()).color = unSelectColor;
            }
        }

        private void NameInputValueChange(string text)
        {
            // Shows the current length against the limit, such as "3/8".
            component.nameLimitTxt.text = string.Format("{0}/{1}", nameInput.text.Length, nameInput.characterLimit);
        }

        private void DecInputValueChange(string text)
        {
            component.decLimitTxt.text = string.Format("{0}/{1}", decInput.text.Length, decInput.characterLimit);
        }

        private void LayerInputValueChange(string text)
        {
            // An empty field sets curLayer to 1 but is left empty so the user can keep typing.
            // LayerInputEndEidt writes "1" if the field is still empty when editing ends.
            if (string.IsNullOrEmpty(text))
            {
                curLayer = 1;
                return;
            }

            // Typed values are clamped and written back, so "900" becomes "500". Writing the text
            // runs this handler again with "500", which clamps to the same number.
            curLayer = LayerClamp(Convert.ToInt32(text));
            layerInput.text = string.Format("{0}", curLayer);
        }

        private void LayerInputEndEidt(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                curLayer = 1;
                layerInput.text = string.Format("{0}", curLayer);
                return;
            }
        }


        private void OnTotemClick(LoopScrollCellItem item)
        {
            GuildTotemItem it = item.delegater as GuildTotemItem;
            // A cell with TotemId 0 is ignored, as in ListenerScale. Any other click makes that
            // totem current and centres it.
            if (it.TotemId != 0)
            {
                curTotemId = it.TotemId;
                SrollToCurTotem();
            }
        }

        //让当前的图标居中
        private void SrollToCurTotem()
        {
            // Turns a totem id into a cell index by skipping the two placeholders: id 1 maps to
            // cell 2 and id 5 to cell 6.
            totemLoopList.SrollToCell((curTotemId - 1) + EMPTY_COUNT, 2000);
        }

        /// <summary>
        /// Checks run in order, and the first failure shows a tip and returns: already in a guild,
        /// name too short or too long, '*' or a name-filter hit, '*' in the declaration, sensitive
        /// words, then bound gold.
        /// </summary>
        private void OnBtnCreate()
        {
            string name = nameInput.text;
            string des = decInput.text;
            //是否加入门派
            if (ManagedSingleton<GuildInfoData>.Ins.ID != null)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("已加入门派"));
                return;
            }

            //名字长度，是否包含敏感字符;不需输入时特殊符 \n 
            if (nameInput.text.Length < nameMixLimit)
            {
                TipsUtils.OpenTips(string.Format(Lang.Ins.Get("很抱歉，门派名称不可少于{0}个字，请重新输入"), nameMixLimit));
                return;
            }

            if (nameInput.text.Length > nameMaxLimit)
            {
                TipsUtils.OpenTips(string.Format(Lang.Ins.Get("很抱歉，门派名称不可大于{0}个字，请重新输入"), nameMaxLimit));
                return;
            }

            if (name.Contains("*") || StringExtensions.IsNameFliter(name))
            {
                TipsUtils.OpenTips(Lang.Ins.Get("很抱歉，门派名称中包含非法字符，请重新输入"));
                return;
            }

            if (des.Contains("*"))
            {
                TipsUtils.OpenTips(Lang.Ins.Get("很抱歉，门派宣言中包含非法字符，请重新输入"));
                return;
            }

            // The name passes only when its trimmed form equals what StringFilter.DoFilter returns
            // for it. The declaration gets the same test below.
            if (!name.Trim().Equals(StringFilter.DoFilter(name)))
            {
                TipsUtils.OpenTips(Lang.Ins.Get("很抱歉，门派名称中包含敏感字符，请重新输入"));
                return;
            }

            if (!des.Trim().Equals(StringFilter.DoFilter(des)))
            {
                TipsUtils.OpenTips(Lang.Ins.Get("很抱歉，门派宣言中包含敏感字符，请重新输入"));
                return;
            }

            if (!TipsUtils.CheckItemEnough(1, ManagedSingleton<GuildInfoData>.Ins.GuildDB.CREATE_COST_gold_bound,
                    true, Lang.Ins.Get("很抱歉，您的{0}不足，无法创建")))
            {
                return;
            }

            // In mode 1 the mode argument is 0 and the layer is curLayer. Other modes send the
            // toggle index with layer 0, so mode 2 sends (2, 0).
            BaseRequester<GuildRequester>.Ins.OnGuildCreate(name, curTotemId, des, curJoinMode == 1 ? 0 : curJoinMode,
                curJoinMode == 1 ? curLayer : 0);
        }


        /// <summary>
        /// Runs every frame. pos is the content's X offset, so a cell counts as visible when its X
        /// lies strictly between startPosX - pos and endPosX - pos.
        /// </summary>
        private void ListenerScale()
        {
            List<LoopScrollCellItemDelegate> cells = totemLoopList.GetAllCellItemDelegate();
            var pos = totemLoopList.ScrollRect2.Content.anchoredPosition.x;

            for (int i = 0; i < cells.Count; i++)
            {
                GuildTotemItem it = cells[i] as GuildTotemItem;

                if (it.TotemId == 0)
                {
                    continue;
                }

                var childPosX = it.Transform.GetComponent<RectTransform>().anchoredPosition;

                if (childPosX.x > startPosX - pos && childPosX.x < endPosX - pos) //屏幕内都需要处理
                {
                    // The cell's fractional offset within a grid step, flipped when right of
                    // centre, drives a lerp from full size at 0 to 0.65 at 1. For example, with
                    // grid 150, pos 0 and X 200, the offset is 50/150 ≈ 0.33 and the scale comes
                    // out near 0.88.
                    float scale = Mathf.Abs((childPosX.x - pos) % gridWidth) / gridWidth;
                    if (childPosX.x > centerPosX - pos)
                    {
                        scale = 1 - scale;
                    }

                    // Every visible cell with a value of at most 0.5 becomes current, and the last
                    // one in the cell list wins. The drag-end snap then lands on that totem.
                    if (scale <= 0.5 && it.TotemId != curTotemId)
                    {
                        curTotemId = it.TotemId;
                    }

                    it.SetScale(Vector3.Lerp(Vector3.one * CURRENT_SCALE, Vector3.one * OTHER_SCALE, scale));
                }
                else
                {
                    // Cells outside the band are drawn at the small size.
                    it.SetScale(Vector3.one * OTHER_SCALE);
                }
            }
        }

        private void OpenCommonItemPop()
        {
            TipsUtils.OpenCommonItemPop(1);
        }

        private void OnBtnAddLayer()
        {
            // Increments, then clamps: at 500 the value steps to 501 and clamps back to 500.
            // Writing the text also runs LayerInputValueChange.
            curLayer = LayerClamp(++curLayer);
            layerInput.text = string.Format("{0}", curLayer);
        }

        private void OnBtnReduceLayer()
        {
            // Mirrors OnBtnAddLayer, so at 1 the value drops to 0 and clamps back to 1.
            curLayer = LayerClamp(--curLayer);
            layerInput.text = string.Format("{0}", curLayer);
        }

        #endregion
    }
}
