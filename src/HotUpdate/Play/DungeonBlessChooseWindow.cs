/*
 * Shows the blessing choice offered when entering a card dungeon stage: up to three blessing
 * items, the main team's equipment, a refresh button with its cost, and an optional auto-choose
 * countdown. SwitchView takes a list of blessing ids, resets the selection, mask and button
 * states, fills the items, and starts or hides the countdown based on a saved setting. Opening
 * slides the main area up from below. Only when that finishes does base.OnOpenAnim run DoOpen,
 * which starts the staggered item open animations. Choosing, by button or by countdown, sends a
 * request, and the window closes when the Dungeon_Choose_Bless_Ok event fires. Closing flies the
 * chosen item, plays the close animation on the others, fades the mask, and then calls DoClose.
 */
using System.Collections.Generic;
using AOT;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.UIExtern;
using HotUpdate.Event;
using LitJson;

namespace HotUpdate.Play
{
    /// <summary>
    /// 闯关进入时庇护选择界面
    /// </summary>
    public class DungeonBlessChooseWindow : Window
    {
        private DungeonBlessChooseComponent component;
        // 庇佑组
        private readonly DungeonBlessItem[] blessItems = new DungeonBlessItem[3];
        private ToggleGroupEX toggleGroup;
        // 主区域
        private RectTransform mainArea;
        /// <summary>
        /// Prefix for the countdown text, filled in OnFixedLanguage.
        /// </summary>
        private string countDownKey;
        /// <summary>
        /// Resting y of the main area, captured once in OnInited; the open tween slides back to
        /// this value.
        /// </summary>
        private float winPosY;
        // 当前选择的庇佑Id
        private int curBlessId = -1;

        // 卡牌类型副本
        private CardDungeonInfo cardDungeon;

        // 自动选择等待时间
        float timer;

        /// <summary>
        /// Index of the next item for BlessItemOpenAnim to animate; DoOpen resets it to 0.
        /// </summary>
        private int blessItemOpenAnimIndex;

        private Sequence[] blessItemCloseSequences = new Sequence[3];
        private Sequence blessItemFlotageSequence;
        private Tweener openTweener;
        private Tweener closeTweener;
        private Sequence arrowSequence;

        // 箭头X坐标
        private float[] arrowPos = new float[3];
        private Vector2 arrowInitPos;

        public DungeonBlessChooseWindow()
        {
            // Kept for the window's lifetime and used for refresh costs, refresh count, auto time,
            // auto choice and the blessing index lookup.
            cardDungeon = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<CardDungeonInfo>(18);
            LoadViewPrefab("Dungeon/DungeonBlessChoose.prefab");
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);

            // Data must be a List<int>, because RefreshBless reads its Count.
            List<int> blessIds = data as List<int>;

            curBlessId = -1;
            // 重置遮罩灰度
            component.maskGradual.color = new Color(1f, 1f, 1f, 0f);
            // 重置选择按钮灰度
            component.chooseBtn.SetGray(false);
            // 刷新装备
            RefreshEquip();
            // 刷新庇佑
            RefreshBless(blessIds, true);
            // 创建组
            toggleGroup.allowSwitchOff = true;
            ToggleGroupExtend.SetAllToggleExOff(toggleGroup);

            // A stored value of 1 means auto-choose is on; AutoChooseChange writes 1 or 0.
            if (ManagedSingleton<SettingData>.Ins.GetInt(SettingType.AutoBlessChoose) == 1)
            {
                // 展示倒计时
                ShowCountDown();
                // 自动选择开关
                GameObjectUtil.SetActive(component.autoSelectImg, true);
            }
            else
            {
                // 隐藏倒计时
                HideCountDown();
                // 自动选择开关
                GameObjectUtil.SetActive(component.autoSelectImg, false);
            }

            // 刷新消耗图标
            ItemBaseDB itemBaseDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(cardDungeon.refreshCountValueType);
            LoadTex2d(UIAssetDefine.AtLoadItem + itemBaseDB.icon, component.costIcon);
            // 刷新消耗
            RrfreshCost();

            // 精灵箭头
            arrowInitPos = component.arrowImage.transform.localPosition;

            GameObjectUtil.SetActive(component.arrowImage, false);
        }

        // 销毁
        public override bool Destroy()
        {
            // 释放Item
            foreach (var item in blessItems)
            {
                // The tweeners below are built with SetAutoKill(false), so they stay alive until
                // they are killed here.
                item.Release();
            }

            if (openTweener != null)
            {
                openTweener.Kill();
                openTweener = null;
            }
            if (closeTweener != null)
            {
                closeTweener.Kill();
                closeTweener = null;
            }

            return base.Destroy();
        }
        
        protected override void OnInited()
        {
            base.OnInited();
            
            component = new DungeonBlessChooseComponent(Transform);
            mainArea = component.mainArea.GetComponent<RectTransform>();
            winPosY = mainArea.anchoredPosition.y;
            
            // 初始化庇佑组
            InitBlessItem();
            
            // 绑定组的bar刷新回调
            BindToggle();
            // 绑定按钮回调
            BindBtn();
        }
        
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();

            component.chooseTxt.text = Lang.Ins.Get("选择");
            component.freshTxt.text = Lang.Ins.Get("刷新");
            component.tipsTxt.text = Lang.Ins.Get("请选择庇护");
            component.autoTips.text = Lang.Ins.Get("勾选后自动选择庇护");
            countDownKey = Lang.Ins.Get("自动选择倒计时：");
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.Dungeon_Choose_Bless_Ok, Close);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Dungeon_Refresh_Bless_Ok, OnDungeonRefreshBlessOk);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Dungeon_Choose_Bless_Ok, Close);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Dungeon_Refresh_Bless_Ok, OnDungeonRefreshBlessOk);
        }

        protected override void OnHide()
        {
            base.OnHide();
            // 停止箭头动画
            ClearArrowAnime();
     
            Timer.Clear(OnTimerCd);
            Timer.Clear(BlessItemOpenAnim);
            
            //庇护动画强制结束 避免页面未执行完Show&Hide操作导致的异常Bug
            foreach (var blessItem in blessItems)
            {
                blessItem.OpenAnimComplete();
            }
        }

        // 打开动画
        protected override void OnOpenAnim(System.Action onAnimEnd)
        {
            // The onAnimEnd callback is not used. OnOpenAnimComplete calls base.OnOpenAnim(DoOpen)
            // once the slide finishes, so the item animations start only after the panel has
            // arrived.
            OpenAnim();
        }

        // 真正打开窗口
        protected override void DoOpen()
        {
            base.DoOpen();
            blessItemOpenAnimIndex = 0;
            // Animates one item per tick, 0.05 seconds apart, until BlessItemOpenAnim clears the
            // timer after the third item.
            Timer.Loop(0.05f, BlessItemOpenAnim);
        }

        // 关闭动画
        protected override void OnCloseAnim(System.Action onAnimEnd)
        {
            // As with opening, the base close step runs from OnCloseAnimComplete once the mask
            // fade ends.
            CloseAnim();
        }

        // 真正关闭窗口
        protected override void DoClose()
        {
            // Stops any item close sequences still running before the base close.
            for (int i = 0; i < blessItemCloseSequences.Length; i++)
            {
                if (blessItemCloseSequences[i] != null)
                {
                    blessItemCloseSequences[i].Kill(false);
                    blessItemCloseSequences[i] = null;
                }
            }
            // 完成关闭动画
            DoTweenUtil.Complete(closeTweener, false);

            base.DoClose();
        }

        // 打开动画
        private void OpenAnim()
        {
            if (openTweener == null)
            {
                // Starts one full panel height below the resting position. For example, with
                // winPosY 0 and a height of 800, the panel moves from -800 to 0 over 0.3 seconds.
                // SetUpdate(true) makes the tween ignore Unity's time scale.
                mainArea.anchoredPosition = new Vector2(mainArea.anchoredPosition.x, winPosY - mainArea.rect.height);
                openTweener = DOTween.To(() => mainArea.anchoredPosition, v => mainArea.anchoredPosition = v, new Vector2(mainArea.anchoredPosition.x, winPosY), 0.3f)
                    .SetEase(Ease.Linear)
                    .SetAutoKill(false)
                    .SetUpdate(true)
                    .OnComplete(OnOpenAnimComplete);
                return;
            }

            // The tweener is reused on later openings: any running pass is finished, the start
            // position is reset, the callback is attached again, and the tween restarts. Its
            // target position was fixed when the tweener was created.
            DoTweenUtil.Complete(openTweener, false);
            mainArea.anchoredPosition = new Vector2(mainArea.anchoredPosition.x, winPosY - mainArea.rect.height);
            openTweener.OnComplete(OnOpenAnimComplete);
            openTweener.Restart();
        }

        private void OnOpenAnimComplete()
        {
            base.OnOpenAnim(DoOpen);
        }

        // 关闭动画
        private void CloseAnim()
        {
            ClearArrowAnime();
            GameObjectUtil.SetActive(component.arrowImage, false);
            // 播放出战动画
            if (curBlessId == -1)
            {
                LogUtil.LogError("庇佑选择界面关闭的时候未选择庇佑");
                OnCloseAnimComplete();
                return;
            }

            ClearBlessItemFlotageSequence();
            for (int i = 0; i < blessItems.Length; i++)
            {
                if (blessItemCloseSequences[i] != null)
                {
                    blessItemCloseSequences[i].Kill(false);
                    blessItemCloseSequences[i] = null;
                }

                DungeonBlessItem item = blessItems[i];
                // Only the chosen item plays the fly animation; the others play the normal close.
                if (item.BlessId == curBlessId)
                {
                    blessItemCloseSequences[i] = item.CloseFlyAnim();
                }
                else
                {
                    blessItemCloseSequences[i] = item.CloseAnim();
                }
            }

            DoTweenUtil.Complete(openTweener, false);
            if (closeTweener == null)
            {
                // The mask starts this fade from the zero alpha that SwitchView sets.
                closeTweener = component.maskGradual.DOFade(255, 0.5f)
                    .SetAutoKill(false)
                    .SetUpdate(true)
                    .OnComplete(OnCloseAnimComplete);
                return;
            }

            DoTweenUtil.Complete(closeTweener, false);

            closeTweener.OnComplete(OnCloseAnimComplete);
            closeTweener.Restart();
        }

        private void OnCloseAnimComplete()
        {
            base.OnCloseAnim(DoClose);
        }

        // 选择庇佑
        public void ChooseBless(int curId = -1)
        {
            // 自动选择庇佑，以防获取到一个错的庇佑Id
            if (curId == -1)
            {
                LogUtil.LogError("自动选择庇佑，未能选择出庇佑");
                return;
            }

            curBlessId = curId;
            HideCountDown();
            BaseRequester<CardDungeonRequester>.Ins.DungeonChooseBless(curBlessId);
        }

        // 执行选择按钮上的箭头动画
        private void ArrowAnime(int index)
        {
            ClearArrowAnime();
            // 设置精灵箭头初始位置
            GameObjectUtil.SetActive(component.arrowImage, true);
            // The arrow sits above the selected item at the initial y, then moves 3 units up and
            // back down over one second each way, looping until ClearArrowAnime kills it.
            Vector2 arrowTargetPos = new Vector2(arrowPos[index], arrowInitPos.y);
            Vector3 worldPos = arrowTargetPos;

            component.arrowImage.transform.localPosition = worldPos;
            arrowSequence = DOTween.Sequence();
            arrowSequence.Append(component.arrowImage.transform.DOLocalMoveY((arrowTargetPos.y + 3f), 1f).SetEase(Ease.InOutQuad));
            arrowSequence.Append(component.arrowImage.transform.DOLocalMoveY((arrowTargetPos.y), 1f).SetEase(Ease.InOutQuad));
            arrowSequence.SetLoops(-1, LoopType.Yoyo); // 无限循环
        }

        private void ClearArrowAnime()
        {
            if (arrowSequence != null)
            {
                arrowSequence.Kill(false);
                arrowSequence = null;
            }
        }
        
        // 显示倒计时
        private void ShowCountDown()
        {
            // 倒计时
            timer = cardDungeon.AutoTime;
            // 展示倒计时
            GameObjectUtil.SetActive(component.countDown, true);
            // 显示文本
            component.time.text = countDownKey + timer.ToString();
            // 每秒一次执行逻辑
            Timer.Loop(1f, OnTimerCd);
        }

        // 隐藏倒计时
        private void HideCountDown()
        {
            // 隐藏倒计时
            GameObjectUtil.SetActive(component.countDown, false);
            // Also called when a blessing is chosen, so the countdown cannot pick a second time.
            Timer.Clear(OnTimerCd);
        }

        private void OnTimerCd()
        {
            // 每秒减一
            timer -= 1;
            // 时间到，直接选择一个最强的
            if (timer <= 0)
            {
                // 显示文本
                component.time.text = countDownKey + "0";
                // 选择庇佑
                ChooseBless(cardDungeon.AutoBlessChoose(blessItems));
                // 结束回调
                Timer.Clear(OnTimerCd);
            }
            else
            {
                // 显示文本
                component.time.text = countDownKey + timer.ToString();
            }
        }

        // 刷新当前队伍装备信息
        private void RefreshEquip()
        {
            // 当前队伍对应的古神数据
            EquipInfo[] equips = ManagedSingleton<EquipData>.Ins.GetEquipByTeamId(ManagedSingleton<ActorData>.Ins.MainTeamId);

            // Uses the main team, not a team passed in. The equips array and MainTeam are indexed
            // by child position, so both must have at least as many entries as equipGroup has
            // children.
            for (int i = 0; i < component.equipGroup.transform.childCount; i++)
            {
                Transform item = component.equipGroup.transform.GetChild(i);
                RefreshEquipItem(item, equips[i], ManagedSingleton<ActorData>.Ins.MainTeam[i]);
            }
        }

        // 刷新单个装备项
        private void RefreshEquipItem(Transform equipItem, EquipInfo equipInfo, ActorInfo actorInfo)
        {
            // 装备图标
            Image wuxingIcon = equipItem.Find("WuxingIma").GetComponent<Image>();
            Image BgIcon = equipItem.Find("Bg").GetComponent<Image>();
            Image equipIcon = equipItem.Find("Icon").GetComponent<Image>();


            // 装备突破等级
            Text jieTxt = equipItem.Find("QuaTxt").GetComponent<Text>();

            // 有装备
            if (equipInfo != null)
            {
                GameObjectUtil.SetActive(equipIcon.gameObject, true);
                GameObjectUtil.SetActive(jieTxt.gameObject, true);

                // 装备品质背景、图标
                LoadTex2d(UIAssetDefine.AtLoadItem + equipInfo.db.icon, equipIcon);
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaImg(equipInfo.db.quality), BgIcon);
                jieTxt.text = UIConfigure.NumToSprite(equipInfo.db.jieLevel, equipInfo.db.quality);
            }
            else
            {
                GameObjectUtil.SetActive(equipIcon.gameObject, false);
                GameObjectUtil.SetActive(jieTxt.gameObject, false);
            }

            // The wuxing icon depends on the actor in the slot, not on the equipment, so it is
            // shown even when the slot has no equipment.
            if (actorInfo != null)
            {
                GameObjectUtil.SetActive(wuxingIcon.gameObject, true);

                UIConfigure.SetWuXingIcon(actorInfo.db.wuxing, this, wuxingIcon);
            }
            else
            {
                GameObjectUtil.SetActive(wuxingIcon.gameObject, false);
            }
        }

        // 初始化庇佑Item
        private void InitBlessItem()
        {
            for (int i = 0; i < 3; i++)
            {
                blessItems[i] = new DungeonBlessItem(this, component.blessGroup.transform.GetChild(i));
                arrowPos[i] = component.blessGroup.transform.GetChild(i).transform.localPosition.x;
            }
        }

        // 刷新庇佑
        private void RefreshBless(List<int> blessIds, bool open = false)
        {
            for (int i = 0; i < blessItems.Length; i++)
            {
                // Items beyond the received ids get -1 for both values, which marks them as empty.
                if (blessIds.Count > i)
                {
                    int index;
                    // If the id is missing from BlessIdDict, TryGetValue leaves index at 0.
                    cardDungeon.BlessIdDict.TryGetValue(blessIds[i], out index);
                    blessItems[i].Refresh(blessIds[i], index, open);
                }
                else
                {
                    blessItems[i].Refresh(-1, -1, open);
                }
            }
        }

        // 庇佑组们的打开动画
        private void BlessItemOpenAnim()
        {
            // 从0播到2
            if (blessItemOpenAnimIndex < blessItems.Length)
            {
                blessItems[blessItemOpenAnimIndex].OpenAnim();
                blessItemOpenAnimIndex++;
                if (blessItemOpenAnimIndex >= blessItems.Length)
                {
                    Timer.Clear(BlessItemOpenAnim);
                }
            }
        }

        // 庇佑Item的飘动动画
        private void BlessItemFlogateAnim()
        {
            // Only the item holding curBlessId floats; the previous float sequence is killed
            // first, so at most one runs.
            ClearBlessItemFlotageSequence();

            // 只执行一个
            for (int i = 0; i < blessItems.Length; i++)
            {
                if (blessItems[i].BlessId == curBlessId)
                {
                    blessItemFlotageSequence = blessItems[i].FlotageAnim();
                    break;
                }
            }
        }

        private void ClearBlessItemFlotageSequence()
        {
            if (blessItemFlotageSequence != null)
            {
                blessItemFlotageSequence.Kill(false);
                blessItemFlotageSequence = null;
            }
        }

        // 绑定组
        private void BindToggle()
        {
            toggleGroup = component.blessGroup.GetComponent<ToggleGroupEX>();
            // 选中项发生变化的回调
            toggleGroup.onChildSwitch = OnChildSwitch;

            // 自动选择改变
            component.autoSelectBtn.OnClickEvent = AutoChooseChange;
        }

        // 点击回调
        private void OnChildSwitch(int index, bool isOn, object data)
        {
            // Ignores toggles without data, a repeat pick of the current blessing, and switch-off
            // events. Once allowSwitchOff is false, a selection cannot be cleared by clicking.
            if (data == null) return;
            int id = (int)data;
            if (id == curBlessId && isOn) return;
            // 选中
            if (isOn)
            {
                curBlessId = id;

                // 选择按钮可用
                component.chooseBtn.SetDefault();

                // 禁用取消选中
                toggleGroup.allowSwitchOff = false;

                // 庇佑Item飘动动画
                BlessItemFlogateAnim();

                // 箭头动画
                ArrowAnime(index);
            }
        }

        // 自动选择改变
        private void AutoChooseChange()
        {
            // The image's visibility stands for the setting. It is flipped and saved as 1 (on) or
            // 0 (off), and the countdown is started or stopped to match.
            bool isActive = component.autoSelectImg.IsActive();
            GameObjectUtil.SetActive(component.autoSelectImg, !isActive);

            ManagedSingleton<SettingData>.Ins.Set(SettingType.AutoBlessChoose, isActive ? 0 : 1, true);

            if (!isActive)
            {
                ShowCountDown();
            }
            else
            {
                HideCountDown();
            }
        }

        // 绑定按钮
        private void BindBtn()
        {
            component.freshBtn.OnClickEvent = OnBtnRefresh;
            component.chooseBtn.OnClickEvent = OnBtnChoose;
            component.tipsBtn.OnClickEvent = OnBtnOpenBless;
        }

        // 刷新
        private void OnBtnRefresh()
        {
            // refreshCount indexes CostCount. For example, with three costs, refreshes are allowed
            // at counts 0, 1 and 2, and at count 3 the no-remaining tip is shown. The item check
            // uses the cost of the next refresh.
            if (cardDungeon.refreshCount < cardDungeon.CostCount.Length)
            {
                if (TipsUtils.CheckItemEnough(cardDungeon.refreshCountValueType, cardDungeon.CostCount[cardDungeon.refreshCount], true, Lang.Ins.Get("{0}不足，无法刷新")))
                {
                    BaseRequester<CardDungeonRequester>.Ins.DungeonRefreshBless();
                }
            }
            else
            {
                TipsUtils.OpenLangTips("剩余次数不足");
            }
        }

        // 选择
        private void OnBtnChoose()
        {
            if (curBlessId == -1)
            {
                TipsUtils.OpenLangTips("当前未选择庇佑");
                return;
            }
            // The window is not closed here; it closes when the Dungeon_Choose_Bless_Ok event
            // fires.
            BaseRequester<CardDungeonRequester>.Ins.DungeonChooseBless(curBlessId);

            // 隐藏倒计时
            HideCountDown();
        }

        // 庇佑说明弹窗
        private void OnBtnOpenBless()
        {
            Singleton<WindowManager>.Ins.Open<DungeonBlessPopWindow>(UIRootType.PopUI);
        }

        // 刷新庇佑返回
        private void OnDungeonRefreshBlessOk(object data)
        {
            // New ids replace the items, and the selection, arrow and float are reset. The count
            // is advanced here, only after the server reply, so a failed request does not use up a
            // refresh.
            List<int> blessIds = data as List<int>;
            RefreshBless(blessIds);
            ToggleGroupExtend.SetAllToggleExOff(toggleGroup);
            component.chooseBtn.SetGray(false);
            curBlessId = -1;
            cardDungeon.refreshCount += 1;
            RrfreshCost();
            ClearArrowAnime();
            ClearBlessItemFlotageSequence();
            GameObjectUtil.SetActive(component.arrowImage, false);
        }

        private void RrfreshCost()
        {
            // The cost index is clamped to the last entry once refreshes run out. For example,
            // with three costs and refreshCount 3, the text shows CostCount[2] and 0 remaining.
            // With refreshCount 1, it shows CostCount[1] and 2 remaining.
            component.costTxt.text = (cardDungeon.CostCount[cardDungeon.refreshCount >= cardDungeon.CostCount.Length ? cardDungeon.refreshCount - 1 : cardDungeon.refreshCount]).ToString();
            component.remainTxt.text = string.Format(Lang.Ins.Get("剩余{0}次"), cardDungeon.CostCount.Length - cardDungeon.refreshCount);
        }
    }
}
