/*
 * Drives one card cell of the lucky-draw grid inside a recycled loop scroll list. SetData binds
 * the cell to a LuckCardInfo and picks one of three states: hidden, covered, or opened super
 * prize. The look button checks three things before it sends Lottery_Do: a big prize has been
 * chosen, this cell is still closed, and the bag holds enough of the cost item. ShowPrize and
 * UpAni handle the LuckDraw_Lottery_Ok and LuckDraw_Go_Next events, which are watched only between
 * OnRegister and OnUnRegister. Both flips are DOTween sequences built on first use and reused, and
 * each swaps the card's content at its edge-on midpoint.
 */
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class LuckCardItem : LoopScrollCellItemDelegate
    {
        private Transform transform;
        private Transform All;
        private Image bgImage;
        private Image iconImage;
        /// <summary>
        /// Quality effect started by DrawEffect; it is kept so SetData can stop it when the cell is
        /// reused.
        /// </summary>
        private Effect effect;
        private Text numTxt;
        /// <summary>
        /// Built on first use with SetAutoKill(false), so later calls Restart the same sequence
        /// instead of building a new one; SetData completes and clears both so a recycled cell
        /// starts fresh.
        /// </summary>
        private Sequence openSequence;
        private Sequence UpSequence;
        private Image Enter;
        private Text GoNext;
        private S3Button lookBtn;
        private Image full;
        private LuckCardInfo itemData;
        private LuckDrawWindow win;
        private int PrizeId;
        public LuckCardItem(LuckDrawWindow win)
        {
            this.win = win;
        }
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            this.transform = transform;
            All = transform.Find("ALL").transform;
            bgImage = transform.Find("ALL/Bg").GetComponent<Image>();
            iconImage = transform.Find("ALL/IconBg").GetComponent<Image>();
            numTxt = transform.Find("ALL/NumTxt").GetComponent<Text>();
            Enter = transform.Find("ALL/Enter").GetComponent<Image>();
            GoNext=transform.Find("ALL/Enter/GoTxt").GetComponent<Text>();
            full = transform.Find("ALL/Full").GetComponent<Image>();
            lookBtn = transform.Find("ALL/lookBtn").GetComponent<S3Button>();
            // The look button asks for a lottery on this cell; the Enter button is shown only on
            // an opened super prize and asks to move to the next floor.
            lookBtn.OnClickEvent =OnLookCurrency;
            Enter.GetComponent<S3Button>().OnClickEvent = OnEnterNext;
        }
        public void SetColor()
        {
            bgImage.Gray(true);
            iconImage.Gray(true);
        }
        public void Setdefault()
        {
            bgImage.Gray(false);
            iconImage.Gray(false);
        }
        private void OnLookCurrency()
        {
            var costItem = CommonUtil.GetPrizeItemData(ManagedSingleton<LuckDrawData>.Ins.GetLuckDrawInfo().costProto);
            // A BigPrize of -1 means no big prize has been chosen for the floor yet, so no cell
            // can be drawn.
            if (ManagedSingleton<LuckDrawData>.Ins.BigPrize!=-1)
            {
                if (itemData.open)
                {
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("格子已开启，无法重复打开"));
                    return;
                }
                // Only the first cost entry is checked; the request goes out only when the bag
                // count reaches that entry's required number.
                if (ManagedSingleton<BagData>.Ins.GetBagItemCount(costItem[0].Id) >= costItem[0].GetNum())
                {
                    // Nothing changes on screen here; the card turns over later, when
                    // LuckDraw_Lottery_Ok delivers this cell index to ShowPrize.
                    BaseRequester<LuckDrawRequester>.Ins.Lottery_Do(ManagedSingleton<LuckDrawData>.Ins.id, itemData.Cellidx);
                }
                else
                {
                    TipsUtils.OpenTips(string.Format(Singleton<Lang>.Ins.Get("{0}不足"), Singleton<Lang>.Ins.DBGet(costItem[0].ItemBaseDB.name)));
                }
            }
            else
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("请先选择大奖"));
            }
        }
        public override void SetData(object data)
        {
            itemData = data as LuckCardInfo;
            // The loop list reuses cells, so any leftover flip is finished and dropped and any
            // quality effect is stopped before the new data is shown.
            if (UpSequence != null)
            {
                DoTweenUtil.Complete(UpSequence);
                UpSequence = null;
            }
            if (openSequence != null)
            {
                DoTweenUtil.Complete(openSequence);
                openSequence = null;
            }
            if (effect != null)
            {
                effect.Stop();
                effect = null;
            }
            iconImage.sprite = null;
            bgImage.sprite = null;
            // The cover texture comes from LuckDrawData.GetItemBg and is reloaded on every bind.
            win.LoadTex2d(UIAssetDefine.AtLoadLuckDraw + ManagedSingleton<LuckDrawData>.Ins.GetItemBg(),full, null);
            // Cells not marked show hide all their content; closed cells show the cover with Enter
            // hidden.
            if (!itemData.show)
            {
                All.SetActive(false);
                return;
            }
            if (!itemData.open)
            {
                All.SetActive(true);
                full.SetActive(true);
                Enter.SetActive(false);
                return;
            }
            int cellPrize = ManagedSingleton<LuckDrawData>.Ins.GetCellPrize(itemData.Cellidx);
            // Among opened cells only the super prize cell stays visible, uncovered and showing
            // the Enter button; every other opened cell hides its content.
            if (itemData.Cellidx==ManagedSingleton<LuckDrawData>.Ins.superPrizeIdx)
            {
                All.SetActive(true);
                full.SetActive(false);
                Enter.SetActive(true);
                // The top-floor label is chosen when this is the last group: with 5 infos and
                // groupIdx 4, 4 + 1 equals 5; otherwise the next-floor label is used.
                GoNext.text = ManagedSingleton<LuckDrawData>.Ins.groupIdx +1 == ManagedSingleton<LuckDrawData>.Ins.GetInfosCount() ? Singleton<Lang>.Ins.Get("最高层") : Singleton<Lang>.Ins.Get("下一层");
                return;
            }
            All.SetActive(false);
        }
        public override void OnRegister()
        {
            base.OnRegister();
            // Every registered card receives these events; ShowPrize filters by cell index, while
            // UpAni flips every card.
            Singleton<EventModule>.Ins.WatchEvent(EventId.LuckDraw_Lottery_Ok, ShowPrize);
            Singleton<EventModule>.Ins.WatchEvent(EventId.LuckDraw_Go_Next, UpAni);
        }
        public override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.LuckDraw_Lottery_Ok, ShowPrize);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.LuckDraw_Go_Next, UpAni);
        }
        public void ShowPrize(object data)
        {
            if (!itemData.show)
            {
                return;
            }
            // data is cast to int and compared with Cellidx, so only the drawn cell reacts.
            if (itemData.Cellidx==(int)data)
            {
                int cellPrize = ManagedSingleton<LuckDrawData>.Ins.GetCellPrize(itemData.Cellidx);
                LuckPrizeInfo prizeInfo = ManagedSingleton<LuckDrawData>.Ins.GetLuckPrizeInfo(cellPrize);
                // An IsSuper of 1 shows the Enter button and flips the card without loading an
                // icon or playing an effect.
                if (prizeInfo.IsSuper==1)
                {
                    Enter.SetActive(true);
                    GoNext.text = ManagedSingleton<LuckDrawData>.Ins.groupIdx + 1 == ManagedSingleton<LuckDrawData>.Ins.GetInfosCount() ? Singleton<Lang>.Ins.Get("最高层") : Singleton<Lang>.Ins.Get("下一层");
                    OpenAnim();
                    return;
                }
                // The icon, quality frame and count all come from the first prize entry.
                win.LoadTex2d(UIAssetDefine.AtLoadItem + prizeInfo.Prize[0].ItemBaseDB.icon, iconImage, null);
                win.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(prizeInfo.Prize[0].ItemBaseDB.quality), bgImage, null);
                numTxt.text = prizeInfo.Prize[0].GetNumStr();
                OpenAnim();
                DrawEffect(prizeInfo);
            }

        }

        public void OpenAnim()
        {
            // The first call builds the sequence; later calls replay it from the start.
            if (openSequence == null)
            {
                openSequence=DOTween.Sequence().SetAutoKill(false).SetUpdate(true);
                // Each half takes 0.1 s. The cover is hidden while the card is edge-on at 90
                // degrees on Y, so the swap happens when the face can't be seen.
                openSequence.Append(this.transform.DOLocalRotate(new Vector3(0, 90, 0), 0.1f, RotateMode.FastBeyond360).SetEase(Ease.Linear));
                openSequence.AppendCallback(()=>
                {
                    full.SetActive(false);
                });
                openSequence.Append(this.transform.DOLocalRotate(Vector3.zero, 0.1f, RotateMode.FastBeyond360).SetEase(Ease.Linear));
                // When the flip ends, QueueWindowModule.Resume is called, once for each finished
                // play.
                openSequence.onComplete = () =>
                {
                    this.transform.rotation.SetEulerAngles(Vector3.zero);
                    Singleton<QueueWindowModule>.Ins.Resume();
                };
            }
            else
            {
                openSequence.Restart(); 
            }
        }
        public void OpenAnimComplete()
        {
            DoTweenUtil.Complete(openSequence);
        }
        public void OnEnterNext()
        {
            // This only sends the request; the cards turn back over in UpAni when LuckDraw_Go_Next
            // arrives.
            BaseRequester<LuckDrawRequester>.Ins.GoNext(ManagedSingleton<LuckDrawData>.Ins.id);
        }
        public void UpAni()
        {
            if (UpSequence==null)
            {
                UpSequence = DOTween.Sequence().SetAutoKill(false).SetUpdate(true);
                // The look button is disabled for the length of the flip, so no lottery request
                // can be sent mid-animation; it is enabled again on completion.
                UpSequence.OnStart(() => {
                    lookBtn.enabled = false;
                });
                UpSequence.Append(this.transform.DOLocalRotate(new Vector3(0, 90, 0), 0.1f, RotateMode.FastBeyond360).SetEase(Ease.Linear));
                // At the edge-on midpoint the content and the cover are both shown again, so every
                // card returns face-down.
                UpSequence.AppendCallback(() => {
                    All.SetActive(true);
                    full.SetActive(true);
                });
                UpSequence.Append(this.transform.DOLocalRotate(Vector3.zero, 0.1f, RotateMode.FastBeyond360).SetEase(Ease.Linear));
                UpSequence.onComplete = () =>
                {
                   lookBtn.enabled = true;
                   this.transform.rotation.SetEulerAngles(Vector3.zero);
                };
            }
            else
            {
                UpSequence.Restart();
            }
        }
        public void DrawEffect(LuckPrizeInfo info)
        {
            // Only quality 3 and above gets an effect. Its transform becomes the first child of
            // the background, so it is drawn before the background's other children.
            if (info.Prize[0].ItemBaseDB.quality >= 3)
            {
                int effectID = UIConfigure.GetItemBgEffectByQuality(info.Prize[0].ItemBaseDB.quality);
                this.effect = EffectUtils.PlayEffecting(effectID, bgImage.transform, Vector3.zero,
                    (effect) =>
                    {
                        effect.EffTrans.SetAsFirstSibling();
                        effect.SetScale(1f);
                    });
            }
        }
    }
}
