/*
 * A popup for choosing how many of a target item to compose from a source item, and then sending
 * the compose request. SwitchView receives the target id, looks up its compose info, and derives
 * the maximum count from bag stock of the first source item and its first cost entry. RefreshCom
 * draws the item slots and recomputes stock and maximum. The count changes through the input field
 * or through add/reduce buttons that repeat while held, and every path clamps it to the minimum
 * and maximum. Bag change events redraw the slots and recolor the count. OnInited must run before
 * SwitchView, because it creates component and numInput.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class MagicWeaponComposePopWindow : DoWindow
    {
        /// <summary>
        /// Built in OnInited from the loaded prefab. It is null before that.
        /// </summary>
        private MagicWeaponComposePopComponent component;

        /// <summary>
        /// Owned source count divided by the per-compose cost, using integer division, and never
        /// below 1 so the clamp range is never empty. For example, 7 owned at cost 3 gives 2, while
        /// 2 owned at cost 3 gives 0, which is raised to 1.
        /// </summary>
        private int maxComposeCount = 1;
        private int minComposeCount = 1;
        /// <summary>
        /// The selected count. It is reset to 1 in SwitchView and OnHide.
        /// </summary>
        private int curComposCount = 0;
        /// <summary>
        /// The step applied on each tick of OnCountChange: +1 after the add button goes down, -1
        /// after the reduce button goes down.
        /// </summary>
        private int countInterval = 1;
        private int targetId;
        private MagicWeaponComposeAndTransformItemInfo composeInfo;

        private InputField numInput;

        private Color canComposColor;
        /// <summary>
        /// Cached stock of the first source item. It is read by the compose check and the color
        /// checks, so it must be refreshed whenever the bag changes.
        /// </summary>
        private int ownSourceCount;

        public MagicWeaponComposePopWindow()
        {
            // 添加被加载的Prefab资源路径
            LoadViewPrefab("MagicWeapon/MagicWeaponComposePop.prefab");
        }

        /// <summary>
        /// 编辑器中配置区域类型为弹窗
        /// 必选，缺省的话ui的层级配置不正确
        /// </summary>
        /// <param name="areas"></param>
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.PopArea, component.container.GetComponent<RectTransform>());
        }

        /// <summary>
        /// data must be a boxed int target id; any other type makes the unboxing cast throw. If
        /// data is null, the call returns and leaves the previous state shown.
        /// </summary>
        public override void SwitchView(int systemId, object data = null)
        {
            if (data == null)
            {
                return;
            }
            
            GameObjectUtil.SetActive(component.placeholder.gameObject, true);
            targetId = (int)data;
            composeInfo = ManagedSingleton<MagicWeaponData>.Ins.GetComposeInfo(targetId);
            ownSourceCount = ManagedSingleton<BagData>.Ins.GetBagItemCount(composeInfo.SourceIdList[0]);
            maxComposeCount = ownSourceCount / composeInfo.CostNumList[0];
            if (maxComposeCount <= 0)
            {
                maxComposeCount = 1;
            }
            curComposCount = 1;
            // Assigning text raises onValueChanged, so OnInputValueChanged also clamps and colors
            // this value.
            numInput.text = curComposCount.ToString();
            RefreshCom();
        }

        #region 重载
        protected override void OnInited()
        {
            base.OnInited();
            component = new MagicWeaponComposePopComponent(Transform);
            numInput = component.num_input.GetComponent<InputField>();
            // The hex string has no leading '#'. This is the count color used when the stock is
            // enough.
            canComposColor = ColorUtil.HexToColor("2E2C31");
            BindBtn();
        }

        protected override void OnHide()
        {
            GameObjectUtil.SetActive(component.placeholder.gameObject, true);
            curComposCount = 1;
            // The empty text raises OnInputValueChanged, which returns early on empty input, so
            // curComposCount stays at 1.
            numInput.text = "";
            base.OnHide();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_txt.text = Lang.Ins.Get("合成");
            component.des_txt.text = Lang.Ins.Get("请选择合成数量");
            component.compose_btn_txt.text = Lang.Ins.Get("材料合成");
            // The placeholder shows 1 to match the default count.
            component.placeholder.text = "1";
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // Subscribes the same method group that OnUnRegister removes, so the pair must stay
            // matched.
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_BagItemChange, OnItemChange);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_BagItemChange, OnItemChange);
        }
        #endregion

        #region 事件
        private void BindBtn()
        {
            component.mask.OnClickEvent = Close;
            component.close_btn.OnClickEvent = Close;
            // The middle slot and the target slot both show the target item's tips.
            component.item.OnClickEvent = () => { OnOpenItemPop(targetId); };
            component.source_item.OnClickEvent = () => { OnOpenItemPop(composeInfo.SourceIdList[0]); };
            component.target_item.OnClickEvent = () => { OnOpenItemPop(targetId); };
            component.compose_btn.OnClickEvent = OnCompose;
            // Pointer down only sets the step direction, and pointer up cancels the pending timer
            // tick. The stepping itself happens in the press handler.
            component.add_btn.OnClickDownEvent = OnAddPointerDown;
            component.add_btn.OnClickUpEvent = OnAddPointerUp;
            (component.add_btn as S3PressButton).OnPressEvent = OnAddPress;
            // The reduce button also presses into OnAddPress. It still counts down because
            // OnReducePointerDown has already set countInterval to -1.
            component.reduce_btn.OnClickDownEvent = OnReducePointerDown;
            component.reduce_btn.OnClickUpEvent = OnReducePointerUp;
            (component.reduce_btn as S3PressButton).OnPressEvent = OnAddPress;
            
            // 支持Android
            if (Device.Platform == DevicePlatform.Android)
            {
                // On Android this hides the mobile input bar so the digits are edited in the field
                // itself.
                numInput.shouldHideMobileInput = true;
            }
            numInput.onValueChanged.AddListener(OnInputValueChanged);
            // When editing ends on empty text, curComposCount keeps its last valid value and the
            // cost text is redrawn from that value.
            numInput.onEndEdit.AddListener((str) =>
            {
                if (string.IsNullOrEmpty(str))
                {
                    GameObjectUtil.SetActive(component.placeholder.gameObject, true);
                }
                RefreshNumText();
            });
            // Tapping the count text focuses the hidden input field and hides the placeholder.
            component.num_txt.OnClickEvent = OnClickTxt;
        }

        /// <summary>
        /// The target id drives both the middle slot and the target slot. This method does not
        /// clamp curComposCount, so after stock drops the count can exceed the new maximum until
        /// OnItemChange marks it red.
        /// </summary>
        private void RefreshCom()
        {
            //中间装备 只跟targetId绑定
            ItemBaseDB midItemBase = ManagedSingleton<BagData>.Ins.GetItemBaseDB(composeInfo.TargetId);
            LoadTex2d($"{UIAssetDefine.AtLoadCommon}{UIConfigure.GetQuaSquareImg(midItemBase.quality)}", component.item.GetComponent<Image>());
            LoadTex2d($"{UIAssetDefine.AtLoadCommon}{UIConfigure.GetQuaSquareImg(midItemBase.quality)}", component.target_item.GetComponent<Image>());
            LoadTex2d($"{UIAssetDefine.AtLoadItem}{midItemBase.icon}", component.item_icon_img);
            LoadTex2d($"{UIAssetDefine.AtLoadItem}{midItemBase.icon}", component.target_icon_img);

            // 中间装备拥有的数量
            component.item_num_txt.text = Lang.Ins.Get("拥有{0}",ManagedSingleton<BagData>.Ins.GetBagItemCount(targetId));

            ItemBaseDB sourceItemBase = ManagedSingleton<BagData>.Ins.GetItemBaseDB(composeInfo.SourceIdList[0]);
            LoadTex2d($"{UIAssetDefine.AtLoadCommon}{UIConfigure.GetQuaSquareImg(sourceItemBase.quality)}", component.source_item.GetComponent<Image>());
            LoadTex2d($"{UIAssetDefine.AtLoadItem}{sourceItemBase.icon}", component.source_icon_img);
            ownSourceCount = ManagedSingleton<BagData>.Ins.GetBagItemCount(composeInfo.SourceIdList[0]);
            maxComposeCount = ownSourceCount / composeInfo.CostNumList[0];
            if (maxComposeCount <= 0)
            {
                maxComposeCount = 1;
            }
            component.source_num_txt.text = ownSourceCount.ToString();
            RefreshNumText();
        }

        private void RefreshNumText()
        {
            // Shows the total cost over the per-compose cost. For example, cost 3 and count 4 give
            // "12/3".
            component.cost_num_txt.text = $"{composeInfo.CostNumList[0] * curComposCount}/{composeInfo.CostNumList[0]}";
            component.transform_num_txt.text = $"x{curComposCount}";
        }

        // 道具改变
        private void OnItemChange(object data)
        {
            // data is expected to be a list of the changed item ids.
            List<int> dataList = data as List<int>;
            if (composeInfo == null)
                return;
            bool affected = false;
           if (dataList.Contains(composeInfo.TargetId))
            {
                affected = true;
            }

           // A change to any source id counts, although only the first source feeds the numbers.
           foreach (int sourceId in composeInfo.SourceIdList)
           {
                if (dataList.Contains(sourceId))
                {
                    affected = true;
                    break;
                }
           }
            if (affected)
            {
                RefreshCom();
                // For example, with 5 owned, count 2 and cost 3, 5 is less than 6, so the count
                // turns red and the button is grayed.
                if (ownSourceCount < curComposCount * composeInfo.CostNumList[0])
                {
                    component.num_txt.GetComponent<Text>().color = Color.red;
                    component.compose_btn.SetGray();
                    return;
                }
                component.num_txt.GetComponent<Text>().color = canComposColor;
                component.compose_btn.SetDefault();
            }
        }

        /// <summary>
        /// 输入框内容改变事件
        /// </summary>
        /// <param name="numStr"></param>
        private void OnInputValueChanged(string numStr)
        {
            if (string.IsNullOrEmpty(numStr))
                return;
            int num = numStr.ToInt();
            // For example, typing "99" with a maximum of 4 gives 4. Writing "4" back re-enters
            // this handler with "4", which is then stable.
            num = Mathf.Clamp(num, minComposeCount, maxComposeCount);
            numInput.text = num.ToString();
            curComposCount = num;
            if (ownSourceCount < curComposCount * composeInfo.CostNumList[0])
            {
                component.num_txt.GetComponent<Text>().color = Color.red;
                component.compose_btn.SetGray();
            }
            else
            {
                component.num_txt.GetComponent<Text>().color = canComposColor;
                component.compose_btn.SetDefault();
            }
            RefreshNumText();
        }

        private void OnAddPointerDown()
        {
            // Sets the direction before any press tick runs.
            countInterval = 1;
        }

        private void OnAddPointerUp()
        {
            // Cancels the repeat tick scheduled by OnAddPress.
            Timer.Clear(OnCountChange);
        }

        private void OnReducePointerDown()
        {
            countInterval = -1;
        }

        private void OnReducePointerUp()
        {
            Timer.Clear(OnCountChange);
        }

        private void OnAddPress()
        {
            OnCountChange();
            // Applies one step now and schedules one more step 0.02 seconds later. That later step
            // is cancelled if the pointer comes up first.
            Timer.Once(0.02f, OnCountChange);
        }

        private void OnCountChange()
        {
            curComposCount += countInterval;
            curComposCount = Mathf.Clamp(curComposCount, minComposeCount, maxComposeCount);
            if (curComposCount > maxComposeCount || curComposCount < minComposeCount)
            {
                component.add_btn.ForcePressUp();
                component.reduce_btn.ForcePressUp();
                return;
            }
            // Reaching either bound forces both buttons up, which ends the hold. When min and max
            // are both 1, every tick takes this path.
            if (curComposCount == maxComposeCount || curComposCount == minComposeCount)
            {
                component.add_btn.ForcePressUp();
                component.reduce_btn.ForcePressUp();
            }
            RefreshNumText();
            // Assigning text re-runs OnInputValueChanged, which updates the red/gray state for the
            // new count.
            numInput.text = curComposCount.ToString();
        }

        private void OnCompose()
        {
            // The count is parsed from the input text rather than taken from curComposCount. For
            // example, with 5 owned at cost 3, a count of 2 shows the shortage tip and sends no
            // request.
            int curSelectComposCount = numInput.text.ToInt();
            if (ownSourceCount < curSelectComposCount * composeInfo.CostNumList[0])
            {
                TipsUtils.OpenTips(Lang.Ins.Get("材料合成数量不足"));
                return;
            }
            // The request carries the weapon id, the level and the chosen count from the compose
            // info.
            BaseRequester<MagicWeaponRequester>.Ins.OnMagicWeaponResonanceCompos(composeInfo.MagicWeaponId,composeInfo.Level,curSelectComposCount);
        }

        private void OnClickTxt()
        {
            numInput.ActivateInputField();
            GameObjectUtil.SetActive(component.placeholder.gameObject, false);
        }

        // 道具展开
        private void OnOpenItemPop(int itemId)
        {
            // Opens the shared item tips for the given id.
            TipsUtils.OpenCommonItemPop(itemId);
        }
        #endregion
    }
}
