/*
 * Builds two guild lottery list rows. GuildLotteryItem drives one prize tier. SetData stores the
 * tier, subscribes to the lottery-result and prize-collected events and calls Refresh, which
 * colors the texts and attaches a looping effect when the shared GuildLotteryData result equals
 * this tier's type. LotteryOk then compares that result with LotteryResultCopy and moves the
 * highlight between tiers through DOTween delays, timers and effects, and Clear undoes that setup.
 * GuildLotteryMemberItem is a recycled scroll cell that fills in one member's head, title, drawn
 * tier and winnings, and opens a role info popup for other players.
 */
using System.Collections.Generic;
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play
{
    /// <summary>
    /// 公会抽签档位物品
    /// </summary>
    public class GuildLotteryItem
    {
        private Transform transform;
        private Image selectIma;
        private Text conditionTxt;
        private Text oddsTxt;
        private Text countTxt;

        /// <summary>
        /// Looping effect held while this tier is highlighted; SetData, Clear and CloseEff stop it
        /// and set it to null, and LotteryOk and PlayLightEffect test it against null to choose
        /// between lighting a row and playing the break.
        /// </summary>
        private Effect effect;
        private Sequence BreakSeq;
        /// <summary>
        /// Delay sequence from PlayLightEffect; it is built with auto-kill off, so DOTween keeps it
        /// after completion and it has to be killed explicitly in Clear and LotteryOk.
        /// </summary>
        private Sequence Seq;
        private GuildLotteryWindow win;
        /// <summary>
        /// Tier record whose type is matched against GuildLotteryData.LotteryResult and whose db
        /// row supplies the condition text key and prizePer.
        /// </summary>
        private GuildLotteryInfo guildLotteryInfo;

        public GuildLotteryItem(GuildLotteryWindow win, Transform transform)
        {
            this.win = win;
            this.transform = transform;
            this.selectIma = transform.Find("SelectIma").GetComponent<Image>();
            this.conditionTxt = transform.Find("ConditionTxt").GetComponent<Text>();
            this.oddsTxt = transform.Find("OddsTxt").GetComponent<Text>();
            this.countTxt = transform.Find("CountTxt").GetComponent<Text>();
        }

        /// <summary>
        /// Teardown paired with SetData: it unsubscribes both handlers, stops the held effect,
        /// kills the sequences and cancels pending CloseEff and PlayBreakAni timers so no callback
        /// touches the row after it is reused or closed.
        /// </summary>
        public void Clear()
        {
            EventModule.Ins.RemoveEvent(EventId.Guild_Lottery_Ok, LotteryOk);
            EventModule.Ins.RemoveEvent(EventId.Guild_Lottery_Prize_Get_Ok, LotteryPrizeGetOk);

            if (this.effect != null)
            {
                this.effect.Stop();
                this.effect = null;
            }
            if (Seq != null)
            {
                Seq.Kill();
            }
            if (BreakSeq != null)
            {
                BreakSeq.Kill();
            }
            Timer.Clear(CloseEff);
            Timer.Clear(PlayBreakAni);
        }

        /// <summary>
        /// Any held effect is stopped first so that Refresh, which may create a new one, does not
        /// leave an older effect playing untracked.
        /// </summary>
        public void SetData(GuildLotteryInfo guildLotteryInfo, bool isLottery = false)
        {
            this.guildLotteryInfo = guildLotteryInfo;
            if (this.effect != null)
            {
                this.effect.Stop();
                this.effect = null;
            }
            EventModule.Ins.WatchEvent(EventId.Guild_Lottery_Ok, LotteryOk, -1);
            EventModule.Ins.WatchEvent(EventId.Guild_Lottery_Prize_Get_Ok, LotteryPrizeGetOk, -1);
            GameObjectUtil.SetActive(this.transform.gameObject, true);
            // The select image is hidden here and shown again by Refresh only when this tier is
            // the current result.
            GameObjectUtil.SetActive(this.selectIma.gameObject, false);
            this.Refresh(isLottery);
        }

        private void Refresh(bool isLottery = false)
        {
            bool isSelect = ManagedSingleton<GuildLotteryData>.Ins.LotteryResult == this.guildLotteryInfo.type;
            string color = isSelect ? "C2421B" : "333236";
            this.conditionTxt.text = ColorUtil.GetColorStr(Lang.Ins.DBGet(this.guildLotteryInfo.db.condition), color);
            // prizePer is read in units where 10000 is the whole pool: with LastPoolMoney 50000
            // and prizePer 2500 the float product 50000*2500*0.0001 is 12500, the cast truncates
            // toward zero, and the label reads 12500（25%）.
            int prize = (int)((float)ManagedSingleton<GuildLotteryData>.Ins.LastPoolMoney * this.guildLotteryInfo.db.prizePer * 0.0001f);
            this.countTxt.text = ColorUtil.GetColorStr(this.guildLotteryInfo.count, color);
            this.oddsTxt.text = ColorUtil.GetColorStr($"{prize}（{(this.guildLotteryInfo.db.prizePer * 0.01f)}%）", isSelect ? "C2421B" : "4C991A");
            GameObjectUtil.SetActive(this.selectIma.gameObject, isSelect);

            if (isSelect)
            {
                // The handle is stored so that LotteryOk and PlayLightEffect can recognise a
                // highlighted tier by effect being non-null.
                this.effect = EffectUtils.PlayEffect(2100030, 0f, this.transform, Vector3.zero, null, null, false);
            }
        }

        /// <summary>
        /// Builds an empty 1.4 second interval whose completion recolors every text to the selected
        /// color and shows the select image. If no effect is held at that point, it also plays a
        /// one-off effect and keeps the looping one in effect. Callers store the result in Seq.
        /// </summary>
        private Sequence PlayLightEffect()
        {
            Sequence seq = DOTween.Sequence().SetAutoKill(false).SetEase(Ease.Linear);
            seq.AppendInterval(1.4f);
            seq.onComplete = () =>
            {
                string color = "C2421B";
                this.conditionTxt.text = ColorUtil.GetColorStr(Lang.Ins.DBGet(this.guildLotteryInfo.db.condition), color);
                this.countTxt.text = ColorUtil.GetColorStr(this.guildLotteryInfo.count, color);
                int prize = (int)((float)ManagedSingleton<GuildLotteryData>.Ins.LastPoolMoney * this.guildLotteryInfo.db.prizePer * 0.0001f);
                this.oddsTxt.text = ColorUtil.GetColorStr($"{prize}（{(this.guildLotteryInfo.db.prizePer * 0.01f)}%）", "C2421B");
                GameObjectUtil.SetActive(this.selectIma.gameObject, true);
                if (effect == null) {
                    EffectUtils.PlayEffect(2100029, transform, Vector3.zero, null, null, false);
                }
                if (effect == null)
                {
                    this.effect = EffectUtils.PlayEffect(2100030, 0f, this.transform, Vector3.zero, null, null, false);
                }
            };
            return seq;
            
        }

        private void PlayBreakAni()
        {
            EffectUtils.PlayEffect(2100118, this.transform, Vector3.zero, null);
            
        }

        /// <summary>
        /// Cancels any pending PlayBreakAni before scheduling it 1.3 seconds out; when LotteryOk
        /// also schedules CloseEff at 1.2 seconds, the held effect is released just before the
        /// break effect plays.
        /// </summary>
        private void PlayLightEffectBREAK()
        {
            Timer.Clear(PlayBreakAni);
            Timer.Once(1.3f, PlayBreakAni);

        }

        public void SetActive(bool isActive)
        {
            GameObjectUtil.SetActive(this.transform.gameObject, isActive);
        }

        /// <summary>
        /// Stops and releases the held effect, then SetDefult repaints the row in unselected colors
        /// and hides the select image; it is scheduled by the 1.2 second timer in LotteryOk.
        /// </summary>
        private void CloseEff()
        {
            if (effect != null)
            {
                this.effect.Stop();
                effect.Release();
                this.effect = null;
            }
            SetDefult();
        }

        /// <summary>
        /// Handles a draw result. Pending timers are cancelled, and the previous sequence goes
        /// through DoTweenUtil.Complete before being killed, so its recoloring is applied before
        /// new work is chosen. The decisions below compare LotteryResult with LotteryResultCopy,
        /// both read from GuildLotteryData.
        /// </summary>
        private void LotteryOk()
        {
            Timer.Clear(CloseEff);
            Timer.Clear(PlayBreakAni);
            if (Seq != null)
            {
                DoTweenUtil.Complete(Seq);
                Seq.Kill();
            }
            if (effect != null)
            {
                // A tier still holding its effect loses it when the result is below the copy: with
                // copy 3 and result 1, that row gets CloseEff at 1.2 s and the break effect at 1.3
                // s.
                if (ManagedSingleton<GuildLotteryData>.Ins.LotteryResult < ManagedSingleton<GuildLotteryData>.Ins.LotteryResultCopy)
                {
                    Timer.Once(1.2f, CloseEff);
                    PlayLightEffectBREAK();
                }
            }

			if (ManagedSingleton<GuildLotteryData>.Ins.LotteryResult == this.guildLotteryInfo.type)
			{
                // On the tier equal to the result, the light sequence runs when the copy is -1 or
                // not below the result. Otherwise, for example with copy 1 and result 3, this row
                // only gets the delayed break effect.
                if (ManagedSingleton<GuildLotteryData>.Ins.LotteryResult <= ManagedSingleton<GuildLotteryData>.Ins.LotteryResultCopy && ManagedSingleton<GuildLotteryData>.Ins.LotteryResultCopy != -1
					|| ManagedSingleton<GuildLotteryData>.Ins.LotteryResultCopy == -1)
				{
                    Seq = PlayLightEffect();
				}
				else
				{
                    PlayLightEffectBREAK();
                }
			}

            
			// When the result is above the copy, the row whose type equals the copy is lit again
			// if it holds no effect; with copy 1 and result 3, tier 1 gets the light sequence
			// while tier 3 plays the break.
			if (ManagedSingleton<GuildLotteryData>.Ins.LotteryResultCopy < ManagedSingleton<GuildLotteryData>.Ins.LotteryResult
				&& ManagedSingleton<GuildLotteryData>.Ins.LotteryResultCopy == this.guildLotteryInfo.type && effect == null)
			{
                Seq = PlayLightEffect();
            }
             
        }

        /// <summary>
        /// Rewrites the count of the result tier as plain text, without the color markup that
        /// Refresh applies.
        /// </summary>
        private void LotteryPrizeGetOk()
        {
            if (ManagedSingleton<GuildLotteryData>.Ins.LotteryResult == this.guildLotteryInfo.type)
            {
                this.countTxt.text = $"{this.guildLotteryInfo.count}";
            }
        }

        /// <summary>
        /// Unselected look used after CloseEff: same prize formula as Refresh, but fixed default
        /// colors and the select image hidden regardless of the computed isSelect.
        /// </summary>
        private void SetDefult()
        {
            var isSelect = ManagedSingleton<GuildLotteryData>.Ins.LotteryResult == this.guildLotteryInfo.type;
            string color = "333236";
            this.conditionTxt.text = ColorUtil.GetColorStr(Lang.Ins.DBGet(this.guildLotteryInfo.db.condition), color);
            this.countTxt.text = ColorUtil.GetColorStr(this.guildLotteryInfo.count, color);
            int prize = (int)((float)ManagedSingleton<GuildLotteryData>.Ins.LastPoolMoney * this.guildLotteryInfo.db.prizePer * 0.0001f);
            this.oddsTxt.text = ColorUtil.GetColorStr($"{prize}（{(this.guildLotteryInfo.db.prizePer * 0.01f)}%）", "4C991A");
            GameObjectUtil.SetActive(this.selectIma.gameObject, false);
        }
    }

    /// <summary>
    /// 公会抽签参与成员物品
    /// </summary>
    public class GuildLotteryMemberItem : LoopScrollCellItemDelegate
    {
        private Image kuang;
        private Image presidentIma;
        private Image headPhoto;
        private Image currencyIcon;
        private Image titleIma;
        private Text titleTxt;

        private Text level;
        private Text name;
        private Text resultTxt;
        private Text currencyNum;
        private S3Button headBgBtn;

        private GuildMemberInfo guildMemberInfo;
        private GuildLotteryPopWindow win;
        public GuildLotteryMemberItem(GuildLotteryPopWindow win)
        {
            this.win = win;
        }

        /// <summary>
        /// Caches child components by fixed paths under the cell transform and wires both buttons;
        /// each path must exist in the cell, otherwise Find returns null and the GetComponent call
        /// throws.
        /// </summary>
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            kuang = transform.Find("HeadBg/HeadPhoto/Kuang").GetComponent<Image>();
            presidentIma = transform.Find("HeadBg/HeadPhoto/PresidentIma").GetComponent<Image>();
            headPhoto = transform.Find("HeadBg/HeadPhoto").GetComponent<Image>();
            currencyIcon = transform.Find("Currency/CurrencyIcon").GetComponent<Image>();
            titleIma = transform.Find("HeadBg/TitleIcon").GetComponent<Image>();
            name = transform.Find("Name").GetComponent<Text>();
            level = transform.Find("Level").GetComponent<Text>();
            resultTxt = transform.Find("Result/ResultTxt").GetComponent<Text>();
            currencyNum = transform.Find("Currency/CurrencyNum").GetComponent<Text>();
            titleTxt = transform.Find("HeadBg/TitleIcon/Title_Txt").GetComponent<Text>();
            transform.Find("Currency").GetComponent<S3Button>().OnClickEvent = OnBtnOpenInfoPop;
            this.headBgBtn = transform.Find("HeadBg").GetComponent<S3Button>();
            this.headBgBtn.OnClickEvent = OnItemClick;
        }

        public override void OnClear()
        {
            base.OnClear();
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            // data is cast with as, so a value that is not a GuildMemberInfo leaves the field null
            // and the following lines throw.
            this.guildMemberInfo = data as GuildMemberInfo;
            this.win.LoadTex2d(UIConfigure.GetHeadIcon(this.guildMemberInfo.headPhotoID), this.headPhoto);
            UIConfigure.SetHeadFrameIcon(this.guildMemberInfo.frameID, win, this.kuang);
            GameObjectUtil.SetActive(presidentIma.gameObject, this.guildMemberInfo.pos == 1);
            this.name.text = UIConfigure.GetAwakenTitleName(this.guildMemberInfo.TitleID) + this.guildMemberInfo.name;
            // The level label joins the localized prefix, the member's main dungeon layer and a
            // fixed -1 suffix.
            this.level.text = $"{Lang.Ins.Get("关卡")}{this.guildMemberInfo.mainDungeonLayer}-1";
            var guildLotteryDB = DB.Get<GuildLotteryDB>(this.guildMemberInfo.randomPoolType);
            this.resultTxt.text = Lang.Ins.DBGet(guildLotteryDB.condition);
            // Same per-tier share as GuildLotteryItem, but the float is passed to BigInt.ToString
            // instead of being truncated to int; the tier row is looked up from the member's
            // randomPoolType.
            this.currencyNum.text = $"{BigInt.ToString(ManagedSingleton<GuildLotteryData>.Ins.LastPoolMoney * guildLotteryDB.prizePer * 0.0001f)}";
            // Item id 1 supplies the currency icon here and is also the item whose tips
            // OnBtnOpenInfoPop opens.
            this.win.LoadTex2d(UIAssetDefine.AtLoadItem + ManagedSingleton<BagData>.Ins.GetItemBaseDB(1).icon, this.currencyIcon);
            // A wearTitle of 0 hides the title badge; any other value loads its TitleDB row for
            // icon, colored name and outline color.
            if (this.guildMemberInfo.wearTitle!=0)
            {
                GameObjectUtil.SetActive(titleIma, true); 
                var data1 = DB.Get<TitleDB>(this.guildMemberInfo.wearTitle);
                win.LoadTex2d(UIAssetDefine.AtLoadTitle + data1.icon, titleIma);
                titleTxt.text = Lang.Ins.DBGet(data1.colorname);
                titleTxt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(data1.OutLineColor));
            }
            else
            {
                GameObjectUtil.SetActive(titleIma, false);
            }
        }

        private void OnBtnOpenInfoPop()
        {
            TipsUtils.OpenCommonItemPop(1);
        }

        private void OnItemClick()
        {
            // Opens the role info popup only when a member is bound and its heroId differs from
            // the local hero, copying the member's profile fields into the popup data.
            if (this.guildMemberInfo != null && !this.guildMemberInfo.heroId.IsSame(GlobalModule.SelfData.HeroId))
            {
                var data = new PopRoleInfoWindow.Data()
                {
                    heroId = this.guildMemberInfo.heroId,
                    frameId = this.guildMemberInfo.frameID,
                    headId = this.guildMemberInfo.headPhotoID,
                    level = this.guildMemberInfo.level,
                    name = this.guildMemberInfo.name,
                    guildName = this.guildMemberInfo.guildName,
                    vip = this.guildMemberInfo.vipLevel,
                    mainDungeonLayer = this.guildMemberInfo.mainDungeonLayer,
                    mainDungeonWave = this.guildMemberInfo.mainDungeonWave,
                    awaken = this.guildMemberInfo.TitleID,
                    wearTitle = this.guildMemberInfo.wearTitle
                };
                data.operates = new List<int>() { 0,1,6 };
                data.FriendOperate();
                WindowManager.Ins.Open<PopRoleInfoWindow>(UIRootType.AfficheUI, data);
            }
        }
    }
}
