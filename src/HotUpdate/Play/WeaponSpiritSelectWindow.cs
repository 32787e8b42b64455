/*
 * Lets the player choose a weapon spirit for one actor and put it on, or take it off, that actor.
 * SwitchView receives the actor id, looks up the actor's race and calls Refresh. Refresh loads
 * that race's spirits, drops those bound to other actors, sorts them and fills the scroll list.
 * Clicking a cell stores it in curInfo, and UpdateWearBtnStatus sets the button label; OnWearBtn
 * then reads that label to choose between the put-on and take-off requests. OnHide clears the list
 * and resets curActorId to -1 and curInfo to null, so each opening starts with nothing chosen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AOT;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class WeaponSpiritSelectWindow : DoWindow
    {
        private WeaponSpiritSelectComponent component;
        private NormalLoopScrollCellList weapon_spirit_scroll;
        /// <summary>
        /// Race of the current actor, set in SwitchView. Refresh uses it for both the race header
        /// and the spirit lookup.
        /// </summary>
        private int curRace;
        public int curActorId;
        public ItemEntity curInfo;
        private List<ItemEntity> weapon_spirit_list;

        public WeaponSpiritSelectWindow()
        {
            LoadViewPrefab("WeaponSpirit/WeaponSpiritSelect.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, this.RectTransform);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            // Without an actor id nothing is loaded, and the window keeps whatever state OnHide
            // left.
            if(data == null)
                return;
            
            // data must box an int. The same id is the key for the ActorDB check and the put-on
            // request in OnWearBtn.
            curActorId = (int)data;
            ActorInfo actorInfo = ManagedSingleton<ActorData>.Ins.GetActorByActorId(curActorId);
            curRace = actorInfo.db.race;
            
            Refresh();
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new WeaponSpiritSelectComponent(this.Transform);
            weapon_spirit_scroll = component.weapon_spirit_scroll.GetComponent<NormalLoopScrollCellList>();
            weapon_spirit_scroll.SetItemLogicDelegate(() =>
            {
                return new WeaponSpiritItem(this);
            });
            weapon_spirit_scroll.SetItemClickCallback(OnItemClick);
            weapon_spirit_list = new List<ItemEntity>();
            
            component.mark.OnClickEvent = Close;
            // close_btn and close_txt both go to OnOpenWeaponSpirit rather than simply closing;
            // only the mark closes the window in place.
            component.close_btn.OnClickEvent = OnOpenWeaponSpirit;
            component.close_txt.OnClickEvent = OnOpenWeaponSpirit;
            component.wear_btn.OnClickEvent = OnWearBtn;
        }

        protected override void OnShow()
        {
            base.OnShow();
            
            GameObjectUtil.SetActive(component.mark, true);
        }

        protected override void OnHide()
        {
            base.OnHide();
            // A comparison tip window left open would outlive this one, so it is closed together
            // with it.
            if (ViewManager.Ins.IsShowed<ContrastTipsWindows>())
            {
                ViewManager.Ins.Close<ContrastTipsWindows>();
            }
            
            GameObjectUtil.SetActive(component.mark, false);
            weapon_spirit_scroll.Clear(true);
            weapon_spirit_list.Clear();
            curActorId = -1;
            curInfo = null;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.close_txt.GetComponent<Text>().text = Lang.Ins.Get("前往武魂");
            component.wear_btn_txt.text = Lang.Ins.Get("穿戴");
            component.empty_txt.text = Lang.Ins.Get("未有可穿戴的武魂");
        }

        private void Refresh()
        {
            RaceDB raceDB = DB.Get<RaceDB>(curRace);
            LoadTex2d(UIAssetDefine.AtLoadCommon + raceDB.icon, component.race_img);
            component.title_txt.text = Lang.Ins.Get("{0}武魂", Lang.Ins.DBGet(raceDB.name));
            
            // All three parts are hidden first, and only those matching the result below are shown
            // again, so the empty text and the list never appear together.
            GameObjectUtil.SetActive(component.weapon_spirit_scroll, false);
            GameObjectUtil.SetActive(component.empty_txt, false);
            GameObjectUtil.SetActive(component.wear_btn,false);
            
            weapon_spirit_list = ManagedSingleton<WeaponSpiritData>.Ins.GetInfoByRace(curRace, false);
            //排除 当前古神不可穿戴的武魂 && 绑定了其他古神的武魂
            List<int> idList = ManagedSingleton<WeaponSpiritData>.Ins.CheckHasExclusiveSoulByActorId(curActorId);
            if (idList.Count <= 0)
            {
                // Spirits with an actorLimit of zero or less are kept. One with a positive
                // actorLimit survives only when its itemId is in idList, so with an empty idList
                // none of them survive.
                weapon_spirit_list = weapon_spirit_list.Where(x=>(x.itemBaseDB as WeaponSpiritDB).actorLimit <= 0).ToList();
            }
            else
            {
                weapon_spirit_list = weapon_spirit_list.Where(x=>(x.itemBaseDB as WeaponSpiritDB).actorLimit<=0||idList.Contains(x.itemId)).ToList();
            }
            
            if (weapon_spirit_list == null || weapon_spirit_list.Count == 0)
            {
                GameObjectUtil.SetActive(component.empty_txt, true);
            }
            else
            {
                GameObjectUtil.SetActive(component.wear_btn,true);
                GameObjectUtil.SetActive(component.weapon_spirit_scroll, true);
                // Same order as the resolve list: quality, then star, then level, each highest
                // first.
                weapon_spirit_list = weapon_spirit_list.OrderByDescending(x=>(x.itemBaseDB as WeaponSpiritDB).actorQuality).ThenByDescending(x=>x.weaponSpiritProto.Star).ThenByDescending(x=>x.weaponSpiritProto.Level).ToList();
                weapon_spirit_scroll.SetDataList<ItemEntity>(weapon_spirit_list);
            }
            // Runs on both branches, so when the list is empty or nothing is chosen the button is
            // greyed.
            UpdateWearBtnStatus();
        }

        private void UpdateWearBtnStatus()
        {
            // The label switches to take-off only when the chosen spirit is worn by this actor. A
            // spirit worn by another actor keeps the wear label, and OnWearBtn then refuses it
            // because its ActorId is above zero.
            if (curInfo != null && curInfo.weaponSpiritProto.ActorId == curActorId) component.wear_btn_txt.text = Lang.Ins.Get("卸下");
            else component.wear_btn_txt.text = Lang.Ins.Get("穿戴");

            if (curInfo == null) component.wear_btn.SetGray(true);
            else component.wear_btn.SetDefault();
        }

        private void OnItemClick(LoopScrollCellItem item)
        {
            var info = item.Data as ItemEntity;
            if (info != null)
            {
                //选中状态
                weapon_spirit_scroll.SetUnSelected();
                // The previous highlight is cleared before the clicked cell is marked, so only one
                // cell appears selected.
                weapon_spirit_scroll.SetSelectedId(item.CellIdx);

                curInfo = info;
                UpdateWearBtnStatus();
                
                TipsUtils.OpenCommonItemPop(curInfo.itemId);
            }
        }

        private void OnOpenWeaponSpirit()
        {
            // Any actor selection window still showing is closed before the other system opens and
            // this window closes.
            if(WindowManager.Ins.IsShowActiveSelf<ActorSelectWindow>())
                WindowManager.Ins.Close<ActorSelectWindow>(true);
            SystemId.Open(28);
            this.Close();
        }

        private void OnWearBtn()
        {
            if (curInfo == null)
                return;
            
            // The branch is chosen by comparing the button text with the localized labels, so the
            // label set by UpdateWearBtnStatus is the only record of which action applies.
            if (component.wear_btn_txt.text == Lang.Ins.Get("穿戴"))
            {
                // An ActorId above zero means some actor already wears this spirit, whichever
                // actor that is.
                if (curInfo.weaponSpiritProto.ActorId > 0)
                {
                    TipsUtils.OpenTips( Lang.Ins.Get("当前武魂已被穿戴，无法重复穿戴"));
                    return;
                }
                //越界判断
                ActorDB actorDB = DB.Get<ActorDB>(curActorId);
                // raceLimit holds race ids separated by '=', e.g. "1=3" gives [1, 3]. The spirit
                // fits when the actor's race is listed or when its actorLimit equals the actor's
                // id. An actor of race 2 is therefore refused unless it is the bound actor.
                List<int> raceLimitList = StringExtensions.ToIntArr((curInfo.itemBaseDB as WeaponSpiritDB).raceLimit, '=').ToList();
                if (!raceLimitList.Contains(actorDB.race) && (curInfo.itemBaseDB as WeaponSpiritDB).actorLimit != actorDB.id)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("当前古神不可穿戴该武魂"));
                    return;
                }

                ActorInfo actorInfo = ManagedSingleton<ActorData>.Ins.GetActorByActorId(curActorId);
                // An ActorDB row exists even for an actor the player does not own, so a missing
                // info or proto is reported instead of sending the request.
                if (actorInfo == null || actorInfo.proto == null)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("尚未拥有该古神，无法穿戴"));
                    return;
                }
                BaseRequester<WeaponSpiritRequester>.Ins.OnWeaponSpiritPutOn(curInfo.idx, curActorId);
            }
            else if (component.wear_btn_txt.text == Lang.Ins.Get("卸下"))
            {
                // A spirit that no actor wears cannot be taken off, so the request is not sent.
                if (curInfo.weaponSpiritProto.ActorId <= 0)
                {
                    TipsUtils.OpenTips( Lang.Ins.Get("该武魂未穿戴"));
                    return;
                }
                
                BaseRequester<WeaponSpiritRequester>.Ins.OnWeaponSpiritTakeOff(curInfo.idx);
            }
        }
    }
}
