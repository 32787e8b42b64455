/*
 * Fills one row of a guild practice damage record list from a GuildTrainRoomRecordInfo, and opens
 * a player profile popup when the head icon is clicked. Initialize builds the component wrapper
 * and wires the click once per cell. SetData then stores the record and switches the row between
 * an empty layout and a populated one, loading textures through the popup passed to the
 * constructor. OnClickItem reads the record stored by the most recent SetData call.
 */
using System;
using System.Collections.Generic;
using AOT;
using DG.Tweening;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace  HotUpdate.Play
{
    public class GuildPracticeHurtRecordItem : LoopScrollCellItemDelegate
    {
        private GuildPracticeHurtRecordItemComponent component;
        private GuildTrainRoomRecordInfo recordInfo;
        /// <summary>
        /// Owning popup, used here only to load the head, frame and title textures.
        /// </summary>
        private GuildPracticeHurtRecordPop view;
        public GuildPracticeHurtRecordItem(GuildPracticeHurtRecordPop view)
        {
            this.view = view;
        }
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new GuildPracticeHurtRecordItemComponent(transform);
            // The handler is attached once here and not in SetData because the cell is reused for
            // different records; on each click it reads whichever record is current.
            component.head_icon_img.GetComponent<S3Button>().OnClickEvent = OnClickItem;
        }
        public override void OnClear()
        {
            base.OnClear();
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            recordInfo = data as GuildTrainRoomRecordInfo;
            component.state_txt.text = recordInfo.Level.ToString();
            string str = "";
            // Day runs from 1 to 7, with 7 meaning Sunday to match the conversion of today below;
            // any other value leaves str empty, so the lookup key is only the prefix.
            switch (recordInfo.Day)
            {
                case 1:
                    str = "一";
                    break;
                case 2:
                    str = "二";
                    break;
                case 3:
                    str = "三";
                    break;
                case 4:
                    str = "四";
                    break;
                case 5:
                    str = "五";
                    break;
                case 6:
                    str = "六";
                    break;
                case 7:
                    str = "日";
                    break;
            }
            // A missing translation becomes an empty string instead of null.
            component.day_txt.text = Singleton<Lang>.Ins.Get("星期" + str) ?? "";
            // DayOfWeek puts Sunday at 0, and mapping it to 7 makes today comparable with Day; for
            // example, on Sunday today becomes 7 and the Day 7 row gets the select icon.
            int today = ((int)DateTime.Now.DayOfWeek);
            today = today == 0 ? 7 : today;
            GameObjectUtil.SetActive(component.select_icon_img.gameObject, today == recordInfo.Day);
            // A null or zero Hurt counts as no record for that day.
            if (recordInfo.Hurt == null || recordInfo.Hurt == 0)
            {
                GameObjectUtil.SetActive(component.empty_text.gameObject, true);
                // Days up to and including today get the first text, and later days get the other;
                // for example, on Wednesday (3) a Day 5 row takes the second text.
                component.empty_text.text = today >= recordInfo.Day ? Singleton<Lang>.Ins.Get("无记录") : Singleton<Lang>.Ins.Get("空");
                GameObjectUtil.SetActive(component.head_icon_img.gameObject, false);
                GameObjectUtil.SetActive(component.name_txt.gameObject, false);
                GameObjectUtil.SetActive(component.hurt_bg_img.gameObject, false);
                GameObjectUtil.SetActive(component.titleIcon, false);
                // The state image marks past and current days only, even when there is no damage.
                GameObjectUtil.SetActive(component.state_img.gameObject, today >= recordInfo.Day);
            }
            else
            {
                GameObjectUtil.SetActive(component.empty_text.gameObject, false);
                GameObjectUtil.SetActive(component.head_icon_img.gameObject, true);
                GameObjectUtil.SetActive(component.name_txt.gameObject, true);
                GameObjectUtil.SetActive(component.hurt_bg_img.gameObject, true);
                GameObjectUtil.SetActive(component.state_img.gameObject, true);
                GameObjectUtil.SetActive(component.titleIcon, true);
                // The head icon and frame come from the record's ids, not from the local player.
                view.LoadTex2d(UIConfigure.GetHeadIcon(recordInfo.headPhotoID), component.head_icon_img.image);
                UIConfigure.SetHeadFrameIcon(recordInfo.frameID, view, component.head_kuang_img);
                // The name is the awaken title label for TitleId placed in front of the player
                // name.
                component.name_txt.text = UIConfigure.GetAwakenTitleName(recordInfo.TitleId) + recordInfo.name;
                component.hurt_txt.text = recordInfo.Hurt.ToString(2);
                // A nonzero wearTitle means a worn title, and its TitleDB row supplies the icon
                // path, the localized colored name and the outline color.
                if (recordInfo.wearTitle != 0)
                {
                    GameObjectUtil.SetActive(component.titleIcon, true);
                    TitleDB titleDB = DB.Get<TitleDB>(recordInfo.wearTitle);
                    view.LoadTex2d(UIAssetDefine.AtLoadTitle + titleDB.icon, component.titleIcon);
                    component.title_Txt.text = Singleton<Lang>.Ins.DBGet(titleDB.colorname);
                    component.title_Txt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(titleDB.OutLineColor));
                }
                else
                {
                    GameObjectUtil.SetActive(component.titleIcon, false);
                }
            }
        }
        void OnClickItem()
        {
            // Clicking your own record does nothing; only other players open the profile popup.
            if (!recordInfo.heroId.IsSame(GlobalModule.SelfData.HeroId))
            {
                // guildName is taken from the local guild data rather than from the record, and
                // operates is a fixed list.
                PopRoleInfoWindow.Data popData = new PopRoleInfoWindow.Data()
                {
                    heroId = recordInfo.heroId, frameId = recordInfo.frameID, headId = recordInfo.headPhotoID, level = recordInfo.Level,
                    name = recordInfo.name, guildName = ManagedSingleton<GuildInfoData>.Ins.Name, vip = recordInfo.vipLevel, mainDungeonLayer = recordInfo.mainDungeonLayer, 
                    mainDungeonWave = recordInfo.mainDungeonWave,awaken = recordInfo.TitleId,
                    wearTitle = recordInfo.wearTitle, operates = new List<int>() { 0, 1, 6 }
                }; 
                // FriendOperate runs on the data before the window opens, so whatever it sets is
                // in place when PopRoleInfoWindow receives the data.
                popData.FriendOperate();
                Singleton<WindowManager>.Ins.Open<PopRoleInfoWindow>(UIRootType.AfficheUI, popData);
            }
        }
    }
}
