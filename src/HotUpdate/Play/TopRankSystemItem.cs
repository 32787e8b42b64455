/*
 * Shows the current top-rank event on the main screen with a per-second countdown, and closes when
 * no event is shown or its end time passes. For pet, god and card call rankings, Show also
 * requests the top 100 and watches ranking and call results. ValidateTopRankTip then writes a tip
 * saying how many more calls the player needs to reach the next rank. That placement rebuilds the
 * board slot by slot from the event's reward tiers, because a rank counts only when its call count
 * reaches the tier's minimum. Close removes the handlers and stops the countdown.
 */
using AOT;
using HotUpdate.Event;
using UnityEngine;
using HotUpdate.UI;
using HotUpdate.UIExtern;

namespace HotUpdate.Play
{
    public class TopRankSystemItem : BaseSystemItem
    {
        private TopRankSystemItemComponent component;

        private RectTransform name_Txt;

        private RankingType tipRankingType;

        public override Transform transform {
            get {
                return component.mTransform;
            }
        }

        public override Transform root => component.mTransform;

        public TopRankSystemItem(SystemDB db, GameObject icon)
        {
            this.db = db;
            priority = 1;
            iconRegion = db.iconRegion;
            iconRow = db.iconRow;
            component = new TopRankSystemItemComponent(icon.transform);
            name_Txt = component.name_Txt.transform as RectTransform;
            component.tran.GetComponent<S3Button>().OnClickEvent = () => { SystemId.Open(db.systemId); };
            // Tapping the tip hides it. It starts hidden, and only ValidateTopRankTip shows it.
            component.tip.GetComponent<S3Button>().OnClickEvent = () => { component.tip.SetActive(false); };
            component.tip.SetActive(false);
            InitSystemCom();
        }

        private void InitSystemCom()
        {
            GameObjectUtil.SetActive(component.hD_Ima.gameObject, false);
            GameObjectUtil.SetActive(component.lock_Ima.gameObject, false);
            component.icon_Ima.sprite = Singleton<UIAtlas>.Ins.GetMainIconSprite(db.icon);
            component.icon_Ima.SetNativeSize();
            component.mTransform.name = db.objName;
            component.name_Txt.text = Singleton<Lang>.Ins.DBGet(db.name);
            component.time.text = "";
        }

        private void InitActivityCom(LimitActivityItem item)
        {
            component.icon_Ima.sprite = Singleton<UIAtlas>.Ins.GetMainIconSprite(item.db.mainIcon);
            component.name_Txt.text = item.db.name;
            name_Txt.anchoredPosition = new Vector2(0, -31);
        }

        public override void Show()
        {
            base.Show();
            GameObjectUtil.SetActive(component.mTransform, true);
            var info = ManagedSingleton<TopRankData>.Ins.GetShowMain();

            if (info == null)
            {
                Close();
                return;
            }

            // Only the event's first entry decides the title and whether the tip applies.
            var mainInfo = info.GetInfos()[0];
            
            component.name_Txt.text = info.GetTitle(mainInfo.rankType);

            var type = (RankingType)mainInfo.rankType;
            if (type == RankingType.TopRankPetCall || type == RankingType.TopRankGodCall ||
                type == RankingType.TopRankCardCall)
            {
                tipRankingType = type;
                BaseRequester<RankingRequester>.Ins.GetTypeRank(type, 1, 100, false, info.rangeScope + 1);
                
                // These handlers are added only for call rankings; other rankings get just the
                // title and countdown.
                Singleton<EventModule>.Ins.WatchEvent(EventId.OnRankGetOk, OnRankGetOk);
                Singleton<EventModule>.Ins.WatchEvent(EventId.Call_Ok, OnCallOk);
            }

            Timer.Loop(1, Check);
        }
        public override void Close()
        {
            base.Close();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.OnRankGetOk, OnRankGetOk);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Call_Ok, OnCallOk);
            GameObjectUtil.SetActive(component.mTransform, false);
            Timer.Clear(Check);
        }

        private void Check()
        {
            var info = ManagedSingleton<TopRankData>.Ins.GetShowMain();
            if(info == null)
            {
                Timer.Clear(Check);
                Close();
                return;
            }
            var endTime = info.EndTime;

            if (endTime < Singleton<ServerTime>.Ins.Time)
            {
                component.time.text = string.Empty;
                Timer.Clear(Check);
                Close();
                return;
            }
            else
            {
                // The remaining time is divided by 1000 to turn the millisecond difference into
                // seconds before formatting.
                component.time.text = TimeUtil.TransTimeSecondIntToString((endTime - Singleton<ServerTime>.Ins.Time) / 1000);
            }
        }

        private void OnRankGetOk(object data)
        {
            var type = (RankingType)data;
            if (type != tipRankingType)
                return;

            // Only the first reply for this item's ranking type is used; later tip refreshes come
            // from OnCallOk.
            Singleton<EventModule>.Ins.RemoveEvent(EventId.OnRankGetOk, OnRankGetOk);
            ValidateTopRankTip();
        }

        private void OnCallOk(object data)
        {
            var type = (int)data;
            AOT.LogUtil.LogError($"OnCallOk type:{type}");
            // 召唤类型兔兔、绷带娃娃、自己召唤 召唤成功后刷新
            if (type == 2 || type == 3 | type == 0)
            {
                // Call types 2, 3 and 0 match the ids ValidateTopRankTip uses for pet, card and
                // god call rankings.
                ValidateTopRankTip();
            }
        }

        private void ValidateTopRankTip()
        {
            var topRankInfo = ManagedSingleton<TopRankData>.Ins.GetShowMain();
            if (topRankInfo == null)
            {
                GameObjectUtil.SetActive(component.tip, false);
                return;
            }

            var mainInfo = topRankInfo.GetInfos()[0];
            if (mainInfo.rankType != (int)tipRankingType)
            {
                GameObjectUtil.SetActive(component.tip, false);
                return;
            }

            var infos = mainInfo.ls;
            if (infos == null || infos.Count == 0)
            {
                GameObjectUtil.SetActive(component.tip, false);
                return;
            }

            var rankInfo = ManagedSingleton<RankingData>.Ins.CurrentRankDict;

            if (!rankInfo.TryGetValue(tipRankingType, out var myRankInfo))
            {
                GameObjectUtil.SetActive(component.tip, false);
                return;
            }
            
            // Maps the ranking type to the call type CallData uses: pet is 2, card is 3 and
            // anything else is 0.
            var data = ManagedSingleton<CallData>.Ins.GetCallClientDataByType(tipRankingType switch
            {
                RankingType.TopRankPetCall => 2,
                RankingType.TopRankCardCall => 3,
                _ => 0 // RankingType.TopRankGodCall
            });
            if (data == null)
            {
                GameObjectUtil.SetActive(component.tip, false);
                return;
            }
            
            // The player's count comes from their ranking entry when present, otherwise from the
            // call progress.
            var myCount = myRankInfo.selfRank != null 
                ? (myRankInfo.selfRank as RankingTopRankInfo).Count 
                : data.progress;
            var nextRank = -1;
            long nextRankVal = -1;
            // With no own entry and an empty board, the target is the last tier's lowest rank and
            // its minimum count.
            if (myRankInfo.selfRank == null && myRankInfo.rankList.Count == 0)
            {
                // 未发起召唤
                nextRank = infos[^1].rankMax;
                nextRankVal = infos[^1].minVal;
            }
            else
            {
                // 发起过召唤
                var rankIdx = 0;
                TopRankInfoItem cInfo;
                LimitTopRankInfo newData;
                var limitMyRankLs = new System.Collections.Generic.List<LimitTopRankInfo>();
                var targetIdx = int.MinValue;
                // Each rank from rankMin to rankMax of each tier becomes a slot carrying that
                // tier's minVal. The board entry at rankIdx fills a slot only if its Count reaches
                // minVal; otherwise it waits for a later slot. When the player's own entry fills a
                // slot, targetIdx is set to the slot before it.
                for (int i = 0, imax = infos.Count; i < imax; i++)
                {
                    cInfo = infos[i];
                    for (var j = cInfo.rankMin; j <= cInfo.rankMax; j++)
                    {
                        newData = new LimitTopRankInfo { idx = j, minVal = cInfo.minVal };
                        limitMyRankLs.Add(newData);
                        if (rankIdx < myRankInfo.rankList.Count)
                        {
                            if ((myRankInfo.rankList[rankIdx] as RankingTopRankInfo).Count >= cInfo.minVal)
                            {
                                newData.info = myRankInfo.rankList[rankIdx];
                                if (myRankInfo.rankList[rankIdx].HeroId.IsSame(GlobalModule.SelfData.HeroId))
                                {
                                    // Example: tiers are rank 1 (minimum 100) and ranks 2–3
                                    // (minimum 50), with counts A 120 and player 80. A fills rank
                                    // 1 and the player fills rank 2. targetIdx 0 then points at
                                    // rank 1 held by A, so the gap is 120 − 80 = 40 calls.
                                    targetIdx = limitMyRankLs.Count - 2;
                                    break;
                                }

                                rankIdx++;
                            }
                        }
                    }

                    if (targetIdx != int.MinValue) break;
                }
            
                // If the player was never placed, the target is the last slot, which is the lowest
                // rank.
                if (targetIdx == int.MinValue) targetIdx = limitMyRankLs.Count - 1;
                // A player in the first slot gets targetIdx -1, which leaves nextRank at -1.
                if (targetIdx >= 0)
                {
                    nextRank = limitMyRankLs[targetIdx].idx;
                    // An empty slot is reached with the tier minimum, and a filled one with its
                    // holder's count.
                    nextRankVal = limitMyRankLs[targetIdx].info != null 
                        ? (limitMyRankLs[targetIdx].info as RankingTopRankInfo).Count 
                        : limitMyRankLs[targetIdx].minVal;
                }
            }

            // nextRank -1 means no rank lies above the player, which gives the first-place
            // message.
            if (nextRank <= 0)
            {
                component.tip_Txt.text = string.Format(Singleton<Lang>.Ins.Get("累计召唤{0}次，暂居第一名"), myCount);
            }
            else
            {
                component.tip_Txt.text = string.Format(Singleton<Lang>.Ins.Get("还差{0}次召唤能达到第{1}名"),
                    nextRankVal - myCount, nextRank);
            }

            GameObjectUtil.SetActive(component.tip, true);
        }
    }
}
