/*
 * A full-screen guild lottery window showing three element boxes, the lottery tier rows, the prize
 * pool and the draws left, all read from the GuildLotteryData singleton. Buttons send requests
 * through GuildRequester, and the watched guild events call RefreshCom and RefreshList to redraw.
 * A draw sets IsLottery, so the next RefareshBox runs FlotageAnim on each box. Its DOTween
 * sequence drops the box group in, then calls BreakAni when IsBetterLast is true. OnHide completes
 * all sequences and may roll the stored result back to its copy.
 */
using LitJson;
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace HotUpdate.Play
{
    public class GuildLotteryWindow : DoWindow
    {
        private GuildLotteryComponent component;

        private GameObject lotteryItemObj;

        /// <summary>
        /// Set by OnBtnLottery before the draw request. The next RefareshBox starts the box
        /// animations from it and resets it. While it is true, the box groups are not snapped to
        /// endPos.
        /// </summary>
        private bool IsLottery = false;

        /// <summary>
        /// True from OnShow until the first RefareshBox that has results. On that pass the icons
        /// load at once and BoxIcon8 is filled too. Later passes load BoxIcon after 0.35 seconds.
        /// </summary>
        bool first = false;
        Sequence ssss;
        /// <summary>
        /// defaultPos is the raised start of a box group and endPos is its resting spot. The drop
        /// tween moves Y between the same two values, 510 and 30.
        /// </summary>
        private Vector3 defaultPos = new Vector3(0f, 510f, 0f);
        private Vector3 endPos = new Vector3(0f, 30f, 0f);

        /// <summary>
        /// One drop sequence per box, indexed like the boxGroup children. A non-null slot makes
        /// RefareshBox keep that box's mask hidden.
        /// </summary>
        Sequence[] BoxSeqs = new Sequence[3];
        Sequence[] BoxSeqsBreak = new Sequence[3];//当前箱子结束动画
        /// <summary>
        /// Set for every box when a draw animates. The drop then shows BoxIcon, and SetIcon loads
        /// the server value once and clears the flag.
        /// </summary>
        bool[] iscomplete = new bool[3];//统一判定最佳是否刷新结束
        /// <summary>
        /// Set when LotteryCount is 0 at draw time. FlotageAnim then starts that box at endPos
        /// instead of defaultPos and clears the flag.
        /// </summary>
        bool[] isfirstcomplete = new bool[3];//统一判定是否是第一次刷新

        /// <summary>
        /// Pooled tier rows, created on demand by RefreshList and reused on later refreshes.
        /// </summary>
        List<GuildLotteryItem> lotteryItems = new List<GuildLotteryItem>();

        private readonly string baguaIcon = "icon_mpxt_bagua.png";
        
        public GuildLotteryWindow()
        {
            LoadViewPrefab("Guild/GuildLottery/GuildLottery.prefab");
        }

        /// <summary>
        /// Each live drop sequence is killed before the base teardown. Its slot is nulled first,
        /// and Kill(false) ends the tween without completing it.
        /// </summary>
        public override bool Destroy()
        {
            for (int i = 0; i < BoxSeqs.Length; i++)
            {
                if (BoxSeqs[i] != null)
                {
                    var temp = BoxSeqs[i];
                    BoxSeqs[i] = null;
                    temp.Kill(false);
                }
            }

            return base.Destroy();
        }

        protected override void OnInited()
        {
            base.OnInited();
            IsFullScreen = true;
            component = new GuildLotteryComponent(Transform);
            // The tier row template is the LotteryItem child of the viewport, and RefreshList
            // clones it into content.
            lotteryItemObj = component.viewport.transform.Find("LotteryItem").gameObject;
            InitButtonEvents();
            InitBoxSeqs();
        }

        /// <summary>
        /// Guild_Get_Ok redraws with tier effects, and the draw and prize-claim replies refresh the
        /// header and boxes. Leaving the guild closes the window. OnUnRegister removes the same
        /// four pairs.
        /// </summary>
        protected override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.Guild_Get_Ok, LotteryThis);
            EventModule.Ins.WatchEvent(EventId.Guild_Lottery_Ok, LotteryOk);
            EventModule.Ins.WatchEvent(EventId.Guild_Lottery_Prize_Get_Ok, RefreshCom);
            EventModule.Ins.WatchEvent(EventId.Guild_Leave_Ok, Close);
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Guild_Get_Ok, LotteryThis);
            EventModule.Ins.RemoveEvent(EventId.Guild_Lottery_Ok, LotteryOk);
            EventModule.Ins.RemoveEvent(EventId.Guild_Lottery_Prize_Get_Ok, RefreshCom);
            EventModule.Ins.RemoveEvent(EventId.Guild_Leave_Ok, Close);
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
        }

        protected override void OnShow()
        {
            base.OnShow();
            first = true;
            RefreshCom();
            RefreshList();
        }

        protected override void OnHide()
        {
            base.OnHide();
            foreach (var item in lotteryItems)
            {
                item.Clear();
            }

            // Each slot is completed through DoTweenUtil and then cleared, so the next show treats
            // no box as animating.
            for (int i = 0; i < BoxSeqs.Length; i++)
            {
                DoTweenUtil.Complete(BoxSeqs[i], false);
                BoxSeqs[i] = null;
            }

            for (int i = 0; i < BoxSeqsBreak.Length; i++)
            {
                DoTweenUtil.Complete(BoxSeqsBreak[i], false);
                BoxSeqsBreak[i] = null;
            }


            // A copy of -1 means none was recorded. When a copy exists and is smaller than
            // LotteryResult, the result is set to the copy and the box list is rebuilt from the
            // cloned boxes. Example: copy 2 and result 5 gives result 2, while copy 7 leaves both
            // unchanged. The copy and clone list are then reset either way.
            if (ManagedSingleton<GuildLotteryData>.Ins.LotteryResultCopy != -1 &&
                ManagedSingleton<GuildLotteryData>.Ins.LotteryResultCopy < ManagedSingleton<GuildLotteryData>.Ins.LotteryResult)
            {
                ManagedSingleton<GuildLotteryData>.Ins.LotteryResult = ManagedSingleton<GuildLotteryData>.Ins.LotteryResultCopy;
                ManagedSingleton<GuildLotteryData>.Ins.GuildLotteryBoxsResult = new List<int>(ManagedSingleton<GuildLotteryData>.Ins.GuildLotteryBoxsCloneResult);
            }
                  

            ManagedSingleton<GuildLotteryData>.Ins.LotteryResultCopy = -1;
            ManagedSingleton<GuildLotteryData>.Ins.GuildLotteryBoxsCloneResult.Clear();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.group_Txt.text = Lang.Ins.Get("灵签卜运");
            component.bannerTxt.text = Lang.Ins.Get("昨日累计钻石");
            component.column1Txt.text = Lang.Ins.Get("中签条件");
            component.column2Txt.text = Lang.Ins.Get("中签奖励");
            component.column3Txt.text = Lang.Ins.Get("中签人数");
            component.lotteryCount.text = Lang.Ins.Get("今日剩余次数：");
            component.getPrizeTxt.text = Lang.Ins.Get("领取奖励");
            component.lotteryBtnTxt.text = Lang.Ins.Get("抽签");
        }

        private void InitButtonEvents()
        {
            component.infoBtn.OnClickEvent = OnOpenMemberPop;
            component.quiBtn.OnClickEvent = Close;
            component.lotteryBtn.OnClickEvent = OnBtnLottery;
            component.getPrizeBtn.OnClickEvent = OnBtnGetPrize;
            component.help_Btn.OnClickEvent = () => { TipsUtils.OpenCommonRulePop((int) RuleDescribeId.GUILD_LOTTERY); };
        }

        /// <summary>
        /// Draws the currency icon and pool amount, plus the remaining count, with the draw button
        /// greyed at zero. It then redraws the boxes and sets the claim controls.
        /// </summary>
        private void RefreshCom()
        {
            LoadTex2d(
                $"{UIAssetDefine.AtLoadItem}{ManagedSingleton<BagData>.Ins.GetItemBaseDB((int) eItemTypeS.Money).icon}",
                component.currencyIcon);
            component.currencyNum.text = $"{ManagedSingleton<GuildLotteryData>.Ins.LastPoolMoney}";
            component.countTxt.text = $"{ManagedSingleton<GuildLotteryData>.Ins.HoldLotteryCount}";
            if (ManagedSingleton<GuildLotteryData>.Ins.HoldLotteryCount > 0)
            {
                component.lotteryBtn.SetDefault();
            }
            else
            {
                component.lotteryBtn.SetGray();
            }

            RefareshBox();
            // Once PrizeStatus is true, the claim button, draw button and count label are hidden,
            // and the claim styling below is skipped.
            GameObjectUtil.SetActive(component.getPrizeBtn.gameObject, !ManagedSingleton<GuildLotteryData>.Ins.PrizeStatus);
            GameObjectUtil.SetActive(component.lotteryBtn.gameObject, !ManagedSingleton<GuildLotteryData>.Ins.PrizeStatus);
            GameObjectUtil.SetActive(component.lotteryCount.gameObject, !ManagedSingleton<GuildLotteryData>.Ins.PrizeStatus);
            if (!ManagedSingleton<GuildLotteryData>.Ins.PrizeStatus)
            {
                // The claim button looks active only after at least one draw; OnBtnGetPrize
                // repeats this check with a tip.
                if (ManagedSingleton<GuildLotteryData>.Ins.LotteryCount > 0)
                {
                    component.getPrizeBtn.SetDefault();
                }
                else
                {
                    component.getPrizeBtn.SetGray();
                }
            }
        }

        /// <summary>
        /// 刷新门盘
        /// </summary>
        private void RefareshBox()
        {
            // Result entry i drives boxGroup child i. A value of -1 shows the full-scale mask Ima
            // and hides BoxIcon, and any other value loads that element's icon. With no results,
            // exactly three children are reset the same way.
            if (ManagedSingleton<GuildLotteryData>.Ins.GuildLotteryBoxsResult != null &&
                ManagedSingleton<GuildLotteryData>.Ins.GuildLotteryBoxsResult.Count > 0)
            {
                for (int i = 0; i < ManagedSingleton<GuildLotteryData>.Ins.GuildLotteryBoxsResult.Count; i++)
                {
                    int index = ManagedSingleton<GuildLotteryData>.Ins.GuildLotteryBoxsResult[i];

                    if (index == -1)
                    {
                        GameObjectUtil.SetActive(component.boxGroup.transform.GetChild(i).Find("Ima").gameObject, true);
                        component.boxGroup.transform.GetChild(i).Find("Ima").transform.localScale = Vector3.one;
                        GameObjectUtil.SetActive(component.boxGroup.transform.GetChild(i).Find("ShowArea/Group/BoxIcon").gameObject, false);
                    }
                    else
                    {
                        //判断动画状态，如果有正在播放的动画则不显示该盘面遮罩
                        if ((BoxSeqs[i] != null))
                        {
                            GameObjectUtil.SetActive(component.boxGroup.transform.GetChild(i).Find("Ima").gameObject, false);
                        }
                        else
                        {
                            GameObjectUtil.SetActive(component.boxGroup.transform.GetChild(i).Find("Ima").gameObject, true);
                        }

                        component.boxGroup.transform.GetChild(i).Find("Ima").transform.localScale = Vector3.one;

                        var boxIcon = component.boxGroup.transform.GetChild(i).Find("ShowArea/Group/BoxIcon").GetComponent<Image>();
                        // Timer.Once captures the index declared inside this loop pass, so each
                        // box loads its own element after the delay.
                        var delay = 0.35f;
                        if (first)
                        {
                            delay = 0;
                            var boxIcon8 = component.boxGroup.transform.GetChild(i).Find("ShowArea/Group/BoxIcon8").GetComponent<Image>();
                            LoadTex2d($"{UIAssetDefine.AtLoadCommon}{(index == (int) Element.Bagua ? baguaIcon : UIConfigure.GetWuXingIcon(index))}", boxIcon8);
                        }
                        Timer.Once(delay, ()=>
                        {
                            LoadTex2d($"{UIAssetDefine.AtLoadCommon}{(index == (int) Element.Bagua ? baguaIcon : UIConfigure.GetWuXingIcon(index))}", boxIcon);
                        });
                    }

                    if (!IsLottery)
                    {
                        component.boxGroup.transform.GetChild(i).Find("ShowArea/Group").transform.localPosition = endPos;
                    }
                }
                // first is cleared only on this branch, so a first refresh with no results leaves
                // it set for the next one.
                first = false;
            }
            else
            {
                for (int i = 0; i < 3; i++)
                {
                    if (!IsLottery)
                    {
                        component.boxGroup.transform.GetChild(i).Find("ShowArea/Group").transform.localPosition = endPos;
                    }

                    GameObjectUtil.SetActive(component.boxGroup.transform.GetChild(i).Find("Ima").gameObject, true);
                    component.boxGroup.transform.GetChild(i).Find("Ima").transform.localScale = Vector3.one;
                    GameObjectUtil.SetActive(component.boxGroup.transform.GetChild(i).Find("ShowArea/Group/BoxIcon").gameObject, false);
                }
            }

            // A pending draw marks every box complete and hands its current sequence to
            // FlotageAnim. IsLottery is then cleared, so later refreshes do not restart the
            // animation.
            if (IsLottery)
            {
                for (int i = 0; i < 3; i++)
                {
                    Transform transform = component.boxGroup.transform.GetChild(i);
                    iscomplete[i] = true;
                    FlotageAnim(transform, i, BoxSeqs[i]);
                }

                IsLottery = false;
            }
        }


        /// <summary>
        /// All pooled rows are hidden first. The loop then walks GuildLotteryInfoDict in
        /// enumeration order, cloning the template whenever the pool holds fewer than i + 1 rows,
        /// and binds row i. Example: a pool of 2 with 3 tiers creates one row. Rows past the tier
        /// count stay hidden.
        /// </summary>
        private void RefreshList(bool IsPlayEffect = false)
        {
            foreach (var item in lotteryItems)
            {
                item.SetActive(false);
            }

            int i = 0;
            using var enumerator = ManagedSingleton<GuildLotteryData>.Ins.GuildLotteryInfoDict.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if (lotteryItems.Count < i + 1)
                {
                    var obj = UnityEngine.Object.Instantiate(lotteryItemObj, component.content.transform);
                    lotteryItems.Add(new GuildLotteryItem(this, obj.transform));
                }

                lotteryItems[i].SetData(enumerator.Current.Value, IsPlayEffect);
                i++;
            }
        }

        /// <summary>
        /// Opens the member popup on the guild info reply. It then unwatches itself, so a later
        /// Guild_Get_Ok does not open the popup again.
        /// </summary>
        public void GuildInfoGetOk()
        {
            WindowManager.Ins.Open<GuildLotteryPopWindow>(UIRootType.PopUI);
            EventModule.Ins.RemoveEvent(EventId.Guild_Get_Ok, GuildInfoGetOk);
        }


        private void LotteryOk()
        {
            RefreshCom();
        }

        private void LotteryThis()
        {
            RefreshCom();
            RefreshList(true);
        }

        /// <summary>
        /// With no draws left it shows a tip and stops. Otherwise it flags IsLottery, marks all
        /// three boxes for an endPos start when no draw has been made yet, and sends the draw
        /// request.
        /// </summary>
        private void OnBtnLottery()
        {
            if (ManagedSingleton<GuildLotteryData>.Ins.HoldLotteryCount == 0)
            {
                TipsUtils.OpenLangTips("今日已达抽签上限");
                return;
            }

            IsLottery = true;

            if ((ManagedSingleton<GuildLotteryData>.Ins.LotteryCount == 0))
            {
                for (int i = 0; i < 3; i++)
                {
                    isfirstcomplete[i] = true;
                }
            }

            BaseRequester<GuildRequester>.Ins.OnGuildRandom();
        }

        private void OnBtnGetPrize()
        {
            if (ManagedSingleton<GuildLotteryData>.Ins.LotteryCount == 0)
            {
                TipsUtils.OpenLangTips("今日未抽签");
                return;
            }

            BaseRequester<GuildRequester>.Ins.OnGuildRandomPrizeGet();
        }

        /// <summary>
        /// The watch is added before the request so the reply reaches GuildInfoGetOk; LotteryThis
        /// also runs on that event.
        /// </summary>
        private void OnOpenMemberPop()
        {
            EventModule.Ins.WatchEvent(EventId.Guild_Get_Ok, GuildInfoGetOk);
            BaseRequester<GuildRequester>.Ins.OnGuildGet();
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        /// <summary>
        /// Builds the drop for box count. The mask Ima shrinks to half size over 0.3 s and is
        /// hidden, and BoxIcon is shown if the box is marked complete. The group then jumps to Y
        /// 510, eases back to Y 30, and a 0.2 s pause follows. The sequence is stored in
        /// BoxSeqs[count].
        /// </summary>
        public void FlotageAnim(Transform transforms, int count, Sequence sequence)
        {
            Transform tran = transforms.Find("ShowArea/Group").transform;
            Transform EffPos = transforms.Find("ShowArea/EffectPos").transform;
            Transform boxIcon = transforms.Find("ShowArea/Group/BoxIcon").transform;
            Transform tranIma = transforms.Find("Ima").transform;

            if (isfirstcomplete[count])
            {
                tran.localPosition = endPos;
            }
            else
            {
                tran.localPosition = defaultPos;
            }

            isfirstcomplete[count] = false;

            GameObjectUtil.SetActive(EffPos, false);
            // A previous sequence for this box has its completion callback replaced by one that
            // snaps the group to endPos and calls SetIcon. A new sequence is still built below.
            if (sequence != null)
            {
                sequence.OnComplete(() =>
                {
                    tran.localPosition = endPos;
                    SetIcon(transforms, count);
                });
                sequence = null;
            }

            if (sequence == null)
            {
                // Auto-kill is off so a finished sequence stays in BoxSeqs and can still be
                // completed or killed later.
                Sequence s = DOTween.Sequence().SetAutoKill(false);
                s = DOTween.Sequence().SetAutoKill(false);
                s.Append(tranIma.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.3f).SetEase(Ease.Linear));
                s.InsertCallback(0.3f, () =>
                {
                    GameObjectUtil.SetActive(tranIma, false);
                    if (iscomplete[count])
                        GameObjectUtil.SetActive(boxIcon.gameObject, true);
                });
                s.Append(tran.DOLocalMoveY(510f, 0f));
                // The duration is 1 - count * 0.1, which gives 1 s, 0.9 s and 0.8 s for boxes 0 to
                // 2.
                s.Append(tran.DOLocalMoveY(30f, 1f - (count * 0.1f)).SetEase(Ease.OutBack));
                s.AppendInterval(0.2f);
                // On completion the group settles at endPos and the server result goes into
                // BoxIcon8. When IsBetterLast is true, BreakAni shows the cloned result.
                s.OnComplete(() =>
                {
                    tran.localPosition = endPos;
                    SetIcon(transforms, count);
                    if (ManagedSingleton<GuildLotteryData>.Ins.IsBetterLast())
                    {
                        //变动
                        GameObjectUtil.SetActive(EffPos, false);
                        BreakAni(transforms, count, BoxSeqsBreak[count]);
                    }
                });
                BoxSeqs[count] = s;
            }
        }

        /// <summary>
        /// Loads the current server result into BoxIcon8 only when results exist and box i is still
        /// marked complete. The flag is then cleared, so repeat calls load nothing until the next
        /// draw marks it again.
        /// </summary>
        public void SetIcon(Transform transforms, int i)
        {
            //到位后设置为当前服务器的真实值 （动画到位再替换）
            if (ManagedSingleton<GuildLotteryData>.Ins.GuildLotteryBoxsResult != null &&
                ManagedSingleton<GuildLotteryData>.Ins.GuildLotteryBoxsResult.Count > 0 && iscomplete[i])
            {
                int index = ManagedSingleton<GuildLotteryData>.Ins.GuildLotteryBoxsResult[i];

                var boxIcon = transforms.Find("ShowArea/Group/BoxIcon8").GetComponent<Image>(); 
                LoadTex2d($"{UIAssetDefine.AtLoadCommon}{(index == (int)Element.Bagua ? baguaIcon : UIConfigure.GetWuXingIcon(index))}", boxIcon);
            }

            iscomplete[i] = false;
        }

        /// <summary>
        /// Works like SetIcon but reads GuildLotteryBoxsCloneResult and ignores the completion
        /// flag. A null or empty clone list loads nothing.
        /// </summary>
        public void SetCopyIcon(Transform transforms, int i)
        {
            if (ManagedSingleton<GuildLotteryData>.Ins.GuildLotteryBoxsCloneResult != null &&
                ManagedSingleton<GuildLotteryData>.Ins.GuildLotteryBoxsCloneResult.Count > 0)
            {
                int index = ManagedSingleton<GuildLotteryData>.Ins.GuildLotteryBoxsCloneResult[i];

                var boxIcon = transforms.Find("ShowArea/Group/BoxIcon8").GetComponent<Image>(); 
                LoadTex2d($"{UIAssetDefine.AtLoadCommon}{(index == (int)Element.Bagua ? baguaIcon : UIConfigure.GetWuXingIcon(index))}", boxIcon);
            }
        }

        /// <summary>
        /// Reads the cloned index as soon as it runs, then waits 0.6 s, or restarts the given
        /// sequence. After that it shows EffectPos, plays the effect there, loads the cloned
        /// element into BoxIcon and BoxIcon8, and settles the group at endPos.
        /// </summary>
        public void BreakAni(Transform transforms, int count, Sequence sequence)
        {
            Transform tran = transforms.Find("ShowArea/Group").transform;
            Transform boxIcon = transforms.Find("ShowArea/Group/BoxIcon").transform;
            Transform EffPos = transforms.Find("ShowArea/EffectPos").transform;
            Transform tranIma = transforms.Find("Ima").transform;

            GameObjectUtil.SetActive(EffPos, false);

            int index = ManagedSingleton<GuildLotteryData>.Ins.GuildLotteryBoxsCloneResult[count];


            if (sequence == null)
            {
                sequence = DOTween.Sequence().SetAutoKill(false);
                sequence.AppendInterval(0.6f);
                sequence.OnComplete(() =>
                {
                    GameObjectUtil.SetActive(EffPos, true);
                    EffectUtils.PlayEffect(2100119, EffPos);
                    LoadTex2d($"{UIAssetDefine.AtLoadCommon}{(index == (int)Element.Bagua ? baguaIcon : UIConfigure.GetWuXingIcon(index))}", boxIcon.GetComponent<Image>());
                    tran.localPosition = endPos;
                    SetCopyIcon(transforms, count);
                });
            }
            else
            {
                // The old callback is cleared before completing the reused sequence, so it cannot
                // run. The new callback is then attached and the sequence replays from the start.
                GameObjectUtil.SetActive(EffPos, false);
                sequence.onComplete = null;
                DoTweenUtil.Complete(sequence, true);
                sequence.OnComplete(() =>
                {
                    GameObjectUtil.SetActive(EffPos, true);
                    EffectUtils.PlayEffect(2100119, EffPos);
                    LoadTex2d($"{UIAssetDefine.AtLoadCommon}{(index == (int)Element.Bagua ? baguaIcon : UIConfigure.GetWuXingIcon(index))}", boxIcon.GetComponent<Image>());
                    tran.localPosition = endPos;
                    SetCopyIcon(transforms, count);
                });
                sequence.Restart();
            }
        }

 

        /// <summary>
        /// Sets every drop and change slot to null, so the first refresh treats no box as
        /// animating.
        /// </summary>
        public void InitBoxSeqs()
        {
            for (int i = 0; i < BoxSeqs.Length; i++)
            {
                Sequence sequence = null;
                BoxSeqs[i] = sequence;
            }

            for (int i = 0; i < BoxSeqsBreak.Length; i++)
            {
                Sequence sequence = null;
                BoxSeqsBreak[i] = sequence;
            }
        }
    }
}
