/*
 * Shows a seven-card festive sign-in panel driven by the FestiveSignData singleton. On show, Draw
 * sets the title, description and background. OnShowInfo then starts a one-second countdown and
 * renders each card with its first prize, quality labels, an optional quality effect and its
 * claimed or claimable markers. The claim button sends a check-in request. The FESTIVESIGN_OK
 * event re-evaluates the button, and when the signed day is 7 it starts a flip animation that
 * re-renders cards 1 to 7 one after another and closes the window after the seventh.
 * FESTIVESIGN_Refresh resets the timer and redraws the cards, and the countdown closes the window
 * once server time passes the activity end time.
 */
using System.Collections.Generic;
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// The view comes from the prefab path set in the constructor, and the component wrapper is
    /// built in OnInited. Per-card state lives in itemGrp and arrays, both tied to days 1 to 7.
    /// </summary>
    public class FestiveSignMainWindow : DoWindow
    {
        private FestiveSignMainComponent component;

        private List<DailySignDB> listData;
        private Image curGetState;
        private Image curHDImg;
        private double curTime;
        private List<DailySignDB> NextData;
        /// <summary>
        /// Card objects keyed by day 1 to 7, filled once in OnInited from CheckInItem1 to
        /// CheckInItem7. OnShowInfo and the flip chain index it directly, so all seven keys must
        /// exist.
        /// </summary>
        private Dictionary<int, GameObject> itemGrp = new Dictionary<int, GameObject>();
        /// <summary>
        /// Quality background effect per card, in slot idx-1 for day idx. A slot is released before
        /// it is replaced, and every slot is released on hide.
        /// </summary>
        private Effect[] arrays = new Effect[7];
        private Image EffectGame1;
        private Image EffectGame2;
        private int EffectId0 = -1;
        private int EffectId1 = -1;
        /// <summary>
        /// Day of the card whose flip was started most recently. It is reset to 1 before the chain
        /// starts and incremented by each step's callback.
        /// </summary>
        private int EffectIndex = 1;
        /// <summary>
        /// Mirrors FestiveSignData.TodaySignStatu on every refresh; also set true once the day-7
        /// claim animation starts.
        /// </summary>
        bool IsLastDay;
        /// <summary>
        /// Only the prefab path is set here; child lookups wait until OnInited, when Transform is
        /// available.
        /// </summary>
        public FestiveSignMainWindow()
        {
            LoadViewPrefab("FestiveSign/FestiveSignMain.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Registers the main area as the pop area, which reads component, so the wrapper must
            // already be built.
            areas.Add(AreaType.PopArea, component.mainArea.transform.GetComponent<RectTransform>());
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new FestiveSignMainComponent(Transform);

            // Keys run 1 to 7 inclusive so they match day numbers; a missing child makes Find
            // return null and the .gameObject access throw.
            for (int i = 1; i <= 7; i++)
            {
                GameObject go = component.mTransform.Find($"MainArea/CheckIn_Grp/CheckInItem{i}").gameObject;
                itemGrp.Add(i, go);
            }
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            // UpDateDailyCheckInState may start the day-7 flip chain in addition to refreshing the
            // claim button.
            Singleton<EventModule>.Ins.WatchEvent(EventId.FESTIVESIGN_OK, UpDateDailyCheckInState);

            // 请求成功后刷新界面
            Singleton<EventModule>.Ins.WatchEvent(EventId.FESTIVESIGN_Refresh, OnUpdatePaneData);
            InitEvent();
        }

        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.FESTIVESIGN_OK, UpDateDailyCheckInState);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.FESTIVESIGN_Refresh, OnUpdatePaneData);
            Singleton<RewardFlyEffectMgr>.Ins.onFlyEffectFinish -= OnFlyEffectFinish;
            // RemoveEvent clears the countdown loop, so StartTime stops running after
            // unregistering.
            RemoveEvent();
        }

        private void InitEvent()
        {
            // The mask closes on pointer up, the close button on pointer down, and the claim
            // button acts on click.
            component.mask.OnClickUpEvent = Close;
            component.closeBtn.OnClickDownEvent = Close;
            component.get_Btn.OnClickEvent = OnGetReward;
        }
        private void RemoveEvent()
        {
            // Drops the StartTime loop that OnShowInfo registered.
            Timer.Clear(StartTime);
        }
        protected override void Close()
        {
            base.Close();
        }
        protected override void OnShow()
        {
            base.OnShow();
            // Draw fills the static texts and background first, then OnShowInfo starts the timer
            // and fills the cards.
            curTime = 0;
            Draw();
            OnShowInfo();
        }

        protected override void OnHide()
        {
            base.OnHide();

            // Each effect is released and its slot nulled, so OnShowItemInfo will not release the
            // same effect again on the next show.
            for (int i = 0; i < 7; i++)
            {
                if (arrays[i] != null)
                {
                    arrays[i].Release();
                    arrays[i] = null;
                }
            }

            Singleton<GameStateModule>.Ins.NextEnterGameTriggerLogic();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.MainAreaTitle_TxtT.text = Lang.Ins.Get("签到簿");
            component.tabBtnTxt.text = Lang.Ins.Get("领取");
        }

        private void OnUpdatePaneData()
        {
            // Clears the loop from the earlier OnShowInfo before that method registers a new one.
            Timer.Clear(StartTime);
            OnShowInfo();
        }
        private void OnShowInfo()
        {
            // Runs once right away so the countdown text is set before the first one-second tick;
            // it also closes the window if the activity has already ended.
            StartTime();
            // The loop is registered only while EndTime is strictly ahead of server time.
            // StartTime uses >=, so at exact equality it shows zero once and no loop is added.
            if (ManagedSingleton<FestiveSignData>.Ins.EndTime > Singleton<ServerTime>.Ins.Time)
            {
                Timer.Loop(1, StartTime);
            }

            if (ManagedSingleton<FestiveSignData>.Ins.TodaySignStatu)
            {
                IsLastDay = true;
            }
            else
            {
                IsLastDay = false;
            }
            for (int i = 1; i <= 7; i++)
            {
                // GetList is indexed day-1, so it must hold at least seven entries.
                OnShowItemInfo(itemGrp[i], ManagedSingleton<FestiveSignData>.Ins.GetList()[i - 1], i);
            }

            OnShowDailyState();
        }

        public void Draw()
        {
            component.MainAreaTitle_TxtT.text = ManagedSingleton<FestiveSignData>.Ins.GetTitle();
            component.des_Txt.text = ManagedSingleton<FestiveSignData>.Ins.GetDes();

            // The background path is the festive sign asset folder plus the configured big
            // background name.
            LoadTex2d(UIAssetDefine.AtLoadFestiveSign + ManagedSingleton<FestiveSignData>.Ins.GetBigBg(), component.bg);
        }

        private void OnShowItemInfo(GameObject item, FestiveSignBaseInfo data, int idx)
        {
            // Child widgets are looked up by name on every call, so each card must contain all of
            // them.
            var highlightImg = item.transform.Find("HighlightImg").GetComponent<Image>();
            var hdImg = item.transform.Find("HD").GetComponent<Image>();
            var title = item.transform.Find("Title_Txt").GetComponent<Text>();
            var total = item.transform.Find("Total_Txt").GetComponent<Text>();
            var getState = item.transform.Find("GetState").GetComponent<Image>();
            var quaImg = item.transform.Find("Icon_Grp").GetComponent<Image>();
            var icon = item.transform.Find("Icon_Grp/prize_img").GetComponent<S3Button>();
            var quaTxt = item.transform.Find("QuaTxt").GetComponent<Text>();
            var quaTxt2 = item.transform.Find("Actor_Qua").GetComponent<Text>();
            var rank = item.transform.Find("Jie").GetComponent<Text>();

            title.text = string.Format(Lang.Ins.Get("第{0}天"), data.day);
            LoadTex2d(UIAssetDefine.AtLoadFestiveSign + ManagedSingleton<FestiveSignData>.Ins.GetItemBg(), highlightImg);

            // Only the first prize parsed from prize1 is displayed. An empty list leaves count,
            // icon and quality untouched and goes straight to the claim markers.
            List<CommonItemData> tempList = CommonUtil.GetPrizeItemData(data.prize1);
            // The rank label starts hidden and is shown again only for Equip items below.
            GameObjectUtil.SetActive(rank, false);
            if (tempList.Count != 0)
            {
                total.text = new BigInt(tempList[0].GetNum()).ToNumberStr(3);
                var itemDB = ManagedSingleton<BagData>.Ins.GetItemBaseDB(tempList[0].Id);
                // For an unknown item id, both quality labels are hidden and the method returns.
                // The claimed and claimable markers at the end are then not updated for this card.
                if (itemDB == null)
                {
                    GameObjectUtil.SetActive((quaTxt), false);
                    GameObjectUtil.SetActive((quaTxt2), false);
                    return;
                }
                LoadTex2d(UIAssetDefine.AtLoadItem + itemDB.icon, icon.image);
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(itemDB.quality), quaImg);
                // The lambda captures itemDB, so tapping the icon opens the tip for this card's
                // item id.
                icon.OnClickEvent = () => { OpenCurr(itemDB.id); };

                // Actor items and cards show quality in Actor_Qua. Equipment and pet items show
                // grade plus quality in QuaTxt, read from their linked record. Other types hide
                // QuaTxt.
                if (itemDB.itemType == ItemType.AddActorItem || itemDB.itemType == ItemType.Card)
                {
                    GameObjectUtil.SetActive((quaTxt), false);
                    GameObjectUtil.SetActive((quaTxt2), true);
                    quaTxt2.text = UIConfigure.GetSpriteByQua(itemDB.quality);
                }
                else if (itemDB.itemType == ItemType.AddEquipItem)
                {
                    var equip = DB.Get<EquipDB>((itemDB as AddEquipItemDB).equipId);
                    GameObjectUtil.SetActive((quaTxt), true);
                    GameObjectUtil.SetActive((quaTxt2), false);
                    quaTxt.text = UIConfigure.NumToSprite(equip.jieLevel, equip.quality);
                }
                else if (itemDB.itemType == ItemType.PetItem)
                {
                    var pets = DB.Get<PetDB>((itemDB as PetUpgradeItemDB).petId);
                    // A missing pet record returns early, which also skips the effect and the
                    // claim markers.
                    if (pets == null) return;
                    GameObjectUtil.SetActive(quaTxt, true);
                    GameObjectUtil.SetActive((quaTxt2), false);
                    quaTxt.text = UIConfigure.NumToSprite(pets.jieLevel, itemDB.quality);
                }
                else
                {
                    GameObjectUtil.SetActive(quaTxt, false);
                }

                // Quality 3 and above gets a background effect. Any effect already in this card's
                // slot is released first, so a refresh or a flip re-render does not stack effects.
                if (itemDB.quality >= 3)
                {
                    if (arrays[idx - 1] != null)
                    {
                        arrays[idx - 1].Release();
                        arrays[idx - 1] = null;
                    }
                    int id = UIConfigure.GetItemBgEffectByQuality(itemDB.quality);
                    // The effect is parented to the quality frame and moved to first sibling, so
                    // it draws behind the frame's other children. It is scaled to 0.8.
                    arrays[idx - 1] = EffectUtils.PlayEffecting(id, quaImg.transform, Vector3.zero, effect =>
                    {
                        effect.EffTrans.SetAsFirstSibling();
                        effect.SetScale(0.8f);
                    }, null, false, false);
                }

                // Only Equip items show their grade in the Jie label.
                if (itemDB.itemType == ItemType.Equip)
                {
                    var equip = itemDB as AwakenEquipDB;
                    GameObjectUtil.SetActive(rank, true);
                    rank.text = string.Format(Lang.Ins.Get("{0}阶"), equip.jieLevel);
                }
            }

            // A claimed day shows GetState. HD shows when signedDay has reached this day and the
            // day is not claimed. Example: with signedDay 3 and day 2 unclaimed, HD is on; for day
            // 4 it is off.
            bool hasGet = ManagedSingleton<FestiveSignData>.Ins.IsSigned(data.day);
            GameObjectUtil.SetActive(getState.gameObject, hasGet);
            bool canGet = ManagedSingleton<FestiveSignData>.Ins.signedDay >= data.day && !hasGet;

            GameObjectUtil.SetActive(hdImg, canGet);
        }

        /// <summary>
        /// Handles FESTIVESIGN_OK: refreshes the claim button and, when signedDay is 7, starts the
        /// flip chain from card 1 and sets IsLastDay.
        /// </summary>
        public void UpDateDailyCheckInState() //签到
        {
            OnShowDailyState();

            // Reads the festive sign day; on day 7 it starts the flip
            // chain from card 1.
            if (ManagedSingleton<FestiveSignData>.Ins.signedDay == 7)
            {
                EffectIndex = 1;
                OnPlayEffect(itemGrp[EffectIndex], EffectIndex);

                IsLastDay = true;
            }
            OnShowDailyState();
        }

        /// <summary>
        /// Closes the window unless DailyCheckInData's current day is 6.
        /// </summary>
        private void OnFlyEffectFinish(FlyTargetType type)
        {
            if (ManagedSingleton<DailyCheckInData>.Ins.BaseInfo.day != 6)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Flips one card a full turn in 0.3 s. At 0.15 s, with the card edge-on, it re-renders the
        /// card and, for days below 7, starts the next card's flip, so the cards cascade 0.15 s
        /// apart.
        /// </summary>
        private void OnPlayEffect(GameObject item, int day)
        {
            // The callbacks capture this copy, because EffectIndex keeps changing as the chain
            // advances.
            int endIndex = day;
            // A target of -360 with FastBeyond360 gives one full turn instead of no rotation.
            Vector3 endvheck = new Vector3(0,  - 360 ,0);
            float durtaion = 0.3f;

            Vector3 StarRotation = new Vector3(0, 0, 0);
            Sequence seq = DOTween.Sequence().
                 Append(item.transform.DOLocalRotate(endvheck, durtaion, RotateMode.FastBeyond360).SetEase(Ease.Linear)).
                  InsertCallback(0.15f, () => {
                      if (endIndex < 8)
                      {
                          OnShowItemInfo(itemGrp[endIndex], ManagedSingleton<FestiveSignData>.Ins.GetList()[endIndex - 1], endIndex);
                          if (endIndex < 7)
                          {
                              EffectIndex++;
                              OnPlayEffect(itemGrp[EffectIndex], EffectIndex);
                          }
                      }
                      // Day 7 plays effect 2100026 and earlier days play 2100025, both on the card
                      // itself.
                      int p = endIndex == 7 ? 2100026 : 2100025;
                      EffectUtils.PlayEffect(p, item.transform, StarRotation);
                  }).
                    AppendInterval(0.5f). // 为了添加延迟添加动画
                    AppendCallback(() => {
                    }).
                 Play().
                 OnComplete(() => {
                     // Only the seventh card's completion hides every claimed marker and closes
                     // the window. Each sequence lasts 0.8 s (0.3 s rotation plus a 0.5 s
                     // interval), and card 7 starts 0.9 s after card 1, so the close comes at
                     // about 1.7 s.
                     if (endIndex == 7)
                     {
                         for (int i = 1; i <= 7; i++)
                         {
                             var i_item = itemGrp[i].transform.Find("GetState").GetComponent<Image>();
                             GameObjectUtil.SetActive((i_item), false);
                         }

                         Close();
                     }
                 })
                 .SetAutoKill(true);
        }

        public void OnShowDailyState()//刷新状态，根据status动态判断，获取按钮是否显示
        {

            // Status is indexed signedDay-1, so signedDay 3 reads Status[2]. The button and its
            // text are shown only while that entry is false.
            bool state = ManagedSingleton<FestiveSignData>.Ins.Status[ManagedSingleton<FestiveSignData>.Ins.signedDay-1];
            GameObjectUtil.SetActive(component.get_Btn, !state);
            GameObjectUtil.SetActive(component.tabBtnTxt, !state);
        }

        private void OpenCurr(int prizeItemId)
        {
            TipsUtils.OpenCommonItemPop(prizeItemId);
        }

        private void StartTime()
        {
            if ( ManagedSingleton<FestiveSignData>.Ins.EndTime >= Singleton<ServerTime>.Ins.Time) //活动没结束看这里
            {
                // The remaining time is divided by 1000 before formatting, so a gap of 90000 is
                // passed as 90.
                component.time_Txt.text = TimeUtil.TransTimeSecondIntToStringHasDay((ManagedSingleton<FestiveSignData>.Ins.EndTime - Singleton<ServerTime>.Ins.Time) / 1000);
            }
            else // 活动结束后关闭
            {
                // Because StartTime also runs from the loop, the window can close itself while
                // open once the end time passes.
                Close();
            }
            
        }

        /// <summary>
        /// 领取按钮点击事件
        /// </summary>
        private void OnGetReward()
        {
            // Sends the activity ID and the current day's record Id. The panel changes only when
            // FESTIVESIGN_OK or FESTIVESIGN_Refresh arrives.
            BaseRequester<FestiveSignRequester>.Ins.ReqDailyCheckIn(ManagedSingleton<FestiveSignData>.Ins.ID, ManagedSingleton<FestiveSignData>.Ins.GetCurDay().Id);
        }
    }
}
