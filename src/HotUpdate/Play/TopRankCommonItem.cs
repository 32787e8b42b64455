/*
 * Fills one row of a looping scroll list of top-rank entries and handles clicks on it. SetData
 * takes a LimitTopRankInfo that holds the row's position, ranking type, entry threshold and an
 * inner RankingBaseInfo. It then draws one of three states: cleared for null data, an empty slot
 * with a placeholder and the threshold message when the inner record is null, or a player row. A
 * player row shows name, titles, head, frame, VIP level and a score whose label and value depend
 * on the ranking type. Textures load through the TopRankMainWindow given to the constructor.
 * Clicking a filled row subscribes to RoleBaseInfo, then requests the player's brief info by
 * HeroId, and the reply opens the player pop.
 */
using System;
using pbc = global::Google.Protobuf.Collections;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class TopRankCommonItem : LoopScrollCellItemDelegate
    {
        /// <summary>
        /// Child references found from the cell transform; built once in Initialize and reused each
        /// time the cell is given new data.
        /// </summary>
        private TopRankCommonItemComponent component;
        private TopRankMainWindow win;
        /// <summary>
        /// Inner ranking record of the current row; null for an empty slot or after SetData got
        /// null, and OnClickItem uses that null to ignore clicks.
        /// </summary>
        private RankingBaseInfo info;

        public TopRankCommonItem(TopRankMainWindow win)
        {
            this.win = win;
        }

        public override void Initialize(LoopScrollCellItem item, Transform trans)
        {
            base.Initialize(item, trans);
            component = new TopRankCommonItemComponent(trans);
            // A click on the whole row opens the player's info, while a click on the icon shows
            // the item tip instead.
            trans.GetComponent<S3Button>().OnClickEvent = OnClickItem;
            component.icon.GetComponent<S3Button>().OnClickEvent = OnTipProp;
        }

        public override void SetData(object data)
        {
            if (data != null)
            {
                // The local info is the wrapper with position idx, ranking type and entry
                // threshold minVal; this.info is its inner record and is null when nobody holds
                // this position.
                LimitTopRankInfo info = data as LimitTopRankInfo;
                this.info = info.info;
                GameObjectUtil.SetActive(component.mTransform, true);
                GameObjectUtil.SetActive(component.headBg,true);
                // Positions 1 to 3 get a colored background; for example idx 4 hides it and skips
                // the texture load.
                GameObjectUtil.SetActive(component.colorBg, info.idx <= 3);
                if (info.idx <= 3)
                {
                    win.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingColorBg(info.idx), component.colorBg);
                }

                win.LoadTex2d(UIAssetDefine.AtLoadRank + UIConfigure.GetRankingIcon(info.idx), component.rankIcon);
                // The rank number is wrapped in a rich-text color tag chosen by position.
                component.rankNum.text = $"<color={UIConfigure.GetRankingColor(info.idx)}>{info.idx}</color>";
                // Empty slot: hide the player parts, show the placeholder and, when a threshold
                // exists, the localized requirement for entering this ranking type.
                if (this.info == null)
                {
                    GameObjectUtil.SetActive(component.headBg, false);
                    GameObjectUtil.SetActive(component.name_Txt, false);
                    GameObjectUtil.SetActive(component.propCount, false);
                    GameObjectUtil.SetActive(component.vIP_Icon, false);
                    GameObjectUtil.SetActive(component.otherCount, false);
                    GameObjectUtil.SetActive(component.nullOne, true);
                    component.nullName.text =Lang.Ins.Get("虚位以待");
                    // A minVal of 0 means no threshold, so the requirement line is blanked;
                    // otherwise the message is picked by type, e.g. a prop ranking with minVal 500
                    // puts 500 into the item-count message.
                    if (info.minVal != 0)
                    {
                        switch ((RankingType)info.type)
                        {
                            case RankingType.TopRankProp:
                                component.condition.text =string.Format(Lang.Ins.Get("道具数量达到{0}可上榜"),info.minVal);
                                break;
                            case RankingType.Dungeon:
                                component.condition.text =string.Format(Lang.Ins.Get("主线关卡达到第{0}关可上榜"),info.minVal);
                                break;
                            // History call rankings share one message across all six call types,
                            // and current call rankings share another.
                            case RankingType.TopRankGodCallHistory:
                            case RankingType.TopRankEquipCallHistory:
                            case RankingType.TopRankPetCallHistory:
                            case RankingType.TopRankCardCallHistory:
                            case RankingType.TopRankNeckCallHistory:
                            case RankingType.TopRankRingCallHistory:
                                component.condition.text =string.Format(Lang.Ins.Get("历史召唤次数达到{0}可上榜"),info.minVal);
                                break;
                            case RankingType.TopRankGodCall:
                            case RankingType.TopRankEquipCall:
                            case RankingType.TopRankPetCall:
                            case RankingType.TopRankCardCall:
                            case RankingType.TopRankNeckCall:
                            case RankingType.TopRankRingCall:
                                component.condition.text=string.Format(Lang.Ins.Get("召唤次数达到{0}可上榜"),info.minVal);
                                break;
                            case RankingType.TopRankAwakenLevel:
                                component.condition.text =string.Format(Lang.Ins.Get("觉醒达到第{0}阶段可上榜"),info.minVal);
                                break;
                            case RankingType.TopRankPowerHistory:
                                component.condition.text =string.Format(Lang.Ins.Get("历史战力达到{0}可上榜"),info.minVal);
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        component.condition.text = "";
                    }

                    // Returns early so none of the filled-row setup below runs for an empty slot.
                    return;
                }
                // Filled row: shows again the parts that the empty-slot branch hides, in case this
                // cell showed an empty slot before.
                GameObjectUtil.SetActive(component.headBg, true);
                GameObjectUtil.SetActive(component.name_Txt, true);
                GameObjectUtil.SetActive(component.nullOne, false);
                // The name is prefixed with the awaken title name from TitleId; the worn title
                // icon below comes from WearTitle instead.
                string titleName = UIConfigure.GetAwakenTitleName(this.info.TitleId);
                component.name_Txt.text = titleName + this.info.Name;
                // WearTitle 0 means no title is worn, so its icon is hidden; otherwise the icon,
                // localized colored name and outline color come from the TitleDB row.
                if (this.info.WearTitle == 0)
                {
                    GameObjectUtil.SetActive(component.titleIcon, false);
                }
                else
                {
                    GameObjectUtil.SetActive(component.titleIcon, true);
                    TitleDB titleDB = DB.Get<TitleDB>(this.info.WearTitle);
                    win.LoadTex2d(UIAssetDefine.AtLoadTitle + titleDB.icon,component.titleIcon);
                    component.title_Txt.text = Lang.Ins.DBGet(titleDB.colorname);
                    component.title_Txt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(titleDB.OutLineColor));
                }

                component.rankNum.transform.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(UIConfigure.GetRankingOutLineColor(info.idx)));
                GameObjectUtil.SetActive(component.headPhoto, true);
                win.LoadTex2d(UIConfigure.GetHeadIcon(this.info.HeadId),component.headPhoto);
                UIConfigure.SetHeadFrameIcon(this.info.FrameId,win,component.kuang);
                // The VIP icon is visible for any VipLv of 0 or more, and the level number is
                // written to star_Tm.
                GameObjectUtil.SetActive(component.vIP_Icon, this.info.VipLv >= 0);
                win.LoadTex2d(ManagedSingleton<VipData>.Ins.GetVipIcon(this.info.VipLv,true), component.vIP_Icon);
                component.star_Tm.text = this.info.VipLv.ToString();
                // Both score panels are hidden first so that each case below turns on only the one
                // it fills.
                GameObjectUtil.SetActive(component.propCount, false);
                GameObjectUtil.SetActive(component.otherCount, false);
                switch (this.info.Type)
                {
                    case RankingType.TopRankProp:
                    {
                        GameObjectUtil.SetActive(component.propCount, true);
                        // Item-count rankings show the count beside the icon of the item id that
                        // the window's topRank reports; OnTipProp uses the same id.
                        RankingTopRankInfo propInfo = this.info as RankingTopRankInfo;
                        component.propCount_Txt.text = propInfo.Count.ToString();
                        win.LoadTex2d(UIAssetDefine.AtLoadItem + DB.Get<ComitemDB>(win.topRank.GetItemId()).icon,
                            component.icon.GetComponent<Image>());
                        break;
                    }

                    case RankingType.Dungeon:
                    {
                        RankingDungeonInfo dungeonInfo =this.info as RankingDungeonInfo;
                        GameObjectUtil.SetActive(component.otherCount, true);
                        component.otherTitle_Txt.text = Lang.Ins.Get("主线关卡");
                        // Progress shows as layer-wave, e.g. layer 5 wave 3 gives 5-3.
                        component.otherCount_Txt.text = $"{dungeonInfo.Layer}-{dungeonInfo.Wave}";
                        break;
                    }
                    case RankingType.TopRankAwakenLevel:
                    {
                        RankingTopRankInfo awakenInfo = this.info as RankingTopRankInfo;
                        GameObjectUtil.SetActive(component.otherCount, true);
                        component.otherTitle_Txt.text =Lang.Ins.Get("觉醒阶段");
                        component.otherCount_Txt.text= string.Format(Lang.Ins.Get("{0}阶{1}星"),awakenInfo.stage,awakenInfo.star);
                        break;
                    }

                    case RankingType.TopRankPowerHistory:
                    {
                        RankingTopRankInfo powerInfo = this.info as RankingTopRankInfo;
                        GameObjectUtil.SetActive(component.otherCount, true);
                        component.otherTitle_Txt.text = Lang.Ins.Get("战力");
                        component.otherCount_Txt.text = powerInfo.power.ToString(2,false);
                        break;
                    }

                    // Every other type is read as a count ranking, labelled by whether it is a
                    // history call ranking or a current call ranking.
                    default:
                    {
                        GameObjectUtil.SetActive(component.otherCount, true);
                        RankingTopRankInfo countInfo = this.info as RankingTopRankInfo;
                        switch (this.info.Type)
                        {
                            case RankingType.TopRankGodCallHistory:
                            case RankingType.TopRankEquipCallHistory:
                            case RankingType.TopRankPetCallHistory:
                            case RankingType.TopRankCardCallHistory:
                            case RankingType.TopRankNeckCallHistory:
                            case RankingType.TopRankRingCallHistory:
                                component.otherTitle_Txt.text = Lang.Ins.Get("历史召唤次数");
                                break;
                            case RankingType.TopRankGodCall:
                            case RankingType.TopRankEquipCall:
                            case RankingType.TopRankPetCall:
                            case RankingType.TopRankCardCall:
                            case RankingType.TopRankNeckCall:
                            case RankingType.TopRankRingCall:
                                component.otherTitle_Txt.text = Lang.Ins.Get("召唤次数");
                                break;
                        }


                        component.otherCount_Txt.text = countInfo.Count.ToString();
                        break;
                    }
                }

                return;
            }
            // Null data: drop the record so clicks are ignored, hide the player parts and show the
            // placeholder name.
            this.info = null;
            GameObjectUtil.SetActive(component.propCount, false);
            GameObjectUtil.SetActive(component.otherCount, false);
            GameObjectUtil.SetActive(component.headPhoto, false);
            GameObjectUtil.SetActive(component.titleIcon, false);
            GameObjectUtil.SetActive(component.vIP_Icon, false);
            component.name_Txt.text = "虚位以待";
        }

        /// <summary>
        /// Callback for the RoleBaseInfo event; it uses the record carried by the event when that
        /// is a RankingBaseInfo, and otherwise falls back to this row's record.
        /// </summary>
        private void OpenPopRoleInfoWindow(object data)
        {
            RankingBaseInfo info =  data as RankingBaseInfo;
            if (info != null)
            {
                TipsUtils.OpenPalyerPop(info);
                return;
            }
            TipsUtils.OpenPalyerPop(this.info);
        }
        
        private void OnClickItem()
        {
            if (info == null)
                return;
            // Subscribes before sending the request so the reply's event reaches
            // OpenPopRoleInfoWindow.
            EventModule.Ins.WatchEvent(EventId.RoleBaseInfo,OpenPopRoleInfoWindow,1);
            MiscRequester.Ins.GetOtherBriefInfo(info.HeroId);
        }

        private void OnTipProp()
        {
            // Shows the tip for the same item id whose icon SetData loads for prop rankings.
            TipsUtils.OpenCommonItemPop(win.topRank.GetItemId());
        }
    }
}
