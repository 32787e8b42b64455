/*
 * Popup window that lists the owned ancient gods allowed to wear one weapon spirit and sends a
 * put-on request for the chosen one. SwitchView receives the ItemEntity, and RefreshActor builds
 * and sorts the candidate list from the spirit's race limit and single-actor limit. A cell click
 * sets curActor, which enables the wear button. OnHide resets the selection and empties the list
 * so the next SwitchView starts from nothing.
 */
using System.Collections.Generic;
using System.Linq;
using AOT;
using UnityEngine.UI;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 武魂可穿戴古神列表
    /// </summary>
    public class WeaponSpiritActorSelectWindow : DoWindow
    {
        private WeaponSpiritActorSelectComponent component;

        private NormalLoopScrollCellList actor_scroll;
        private List<ActorInfo> actorList;
        /// <summary>
        /// -1 means no cell is selected; it is compared with the clicked cell's index to ignore
        /// repeat clicks.
        /// </summary>
        private int curSelectCellIdx = -1;
        private ItemEntity curInfo;
        /// <summary>
        /// Race whose icon is shown in race_img; it is 0 when more than one race is allowed and no
        /// single actor overrides it.
        /// </summary>
        private int race;
        private ActorInfo curActor;

        public WeaponSpiritActorSelectWindow()
        {
            LoadViewPrefab("WeaponSpirit/WeaponSpiritActorSelect.prefab");
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }

        public override void SwitchView(int systemId, object data = null)
        {
            // Null data returns early and leaves whatever list is already shown.
            if (data == null)
            {
                return;
            }
            
            curInfo = data as ItemEntity;
            RefreshActor();
        }

        /// <summary>
        /// Init 后被调用
        /// </summary>
        protected override void OnInited()
        {
            base.OnInited();
            component = new WeaponSpiritActorSelectComponent(Transform);
            
            actor_scroll = component.actorPack.GetComponent<NormalLoopScrollCellList>();
            // Factory the scroll list calls to create the logic for each cell; each one is bound
            // to this window so its textures load through it.
            actor_scroll.SetItemLogicDelegate(() =>
            {
                return new WeaponSpiritActorItem(this);
            });
            actor_scroll.SetItemClickCallback(OnItemClick);
            actorList = new List<ActorInfo>();
            
            component.close_btn.OnClickEvent = Close;
            component.close_txt.OnClickEvent = Close;
            component.mark.OnClickEvent = Close;
            component.wear_btn.OnClickEvent = OnWearBtn;
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.title_txt.text = Singleton<Lang>.Ins.Get("选择穿戴古神");
            component.close_txt.GetComponent<Text>().text = Singleton<Lang>.Ins.Get("前往武魂");
            component.wear_btn_txt.text = Singleton<Lang>.Ins.Get("穿戴");
        }

        protected override void OnShow()
        {
            base.OnShow();
            GameObjectUtil.SetActive(component.mark, true);
        }

        protected override void OnHide()
        {
            base.OnHide();
            GameObjectUtil.SetActive(component.mark, false);
            curSelectCellIdx = -1;
            // Clearing here matters because RefreshActor appends to actorList before filtering
            // instead of starting from an empty list.
            actorList.Clear();
            actor_scroll.Clear();
            curActor = null;
        }

        /// <summary>
        /// 刷新古神
        /// </summary>
        private void RefreshActor()
        {
            var db = curInfo.itemBaseDB as WeaponSpiritDB;
            var races = db.raceLimit.ToIntArr('=');
            // Each allowed race adds its actors, so race ends up as the last race that had any.
            for (int i = 0; i < races.Length; i++)
            {
                List<ActorInfo> list = ManagedSingleton<ActorData>.Ins.GetActorsByRace(races[i]);
                if (list != null && list.Count > 0)
                {
                    actorList.AddRange(list);
                    race = races[i];
                }
            }

            // Example: a raceLimit with races 1 and 2 gives race 0, even if only race 2 had
            // actors.
            if (races.Length > 1)
            {
                race = 0;
            }

            // The spirit's single allowed actor, if found, is added, and its race overrides the
            // race icon choice.
            var singe = ManagedSingleton<ActorData>.Ins.GetActorByActorId(db.actorLimit);
            if (singe != null)
            {
                actorList.Add(singe);
                race = singe.db.race;
            }
            // Only owned actors, those with a non-null proto, remain.
            actorList = actorList.Where(x => x.proto != null).ToList();
            // Higher quality comes first, then lower id: qualities 5 and 3 compare as 3 - 5 = -2,
            // so the quality-5 actor goes first; equal qualities fall back to id in ascending
            // order.
            actorList.Sort((a, b) =>
            {
                if (a.db.quality != b.db.quality)
                {
                    return b.db.quality - a.db.quality;
                }
                else
                {
                    return a.db.id - b.db.id;
                }
            });
            actor_scroll.SetDataList<ActorInfo>(actorList);
            
            // When the lookup gives null, a common frame image is shown instead of a race icon.
            var raceDb = DB.Get<RaceDB>(race);
            if (raceDb != null)
            {
                LoadTex2d(UIAssetDefine.AtLoadCommon + raceDb.icon, component.race_img);
            }
            else
            {
                LoadTex2d(UIAssetDefine.AtLoadCommon + "framebg_wuqidi.png", component.race_img);
            }
            // The button state follows curActor, which only OnHide resets to null.
            UpdateBtnStatus();
        }

        /// <summary>
        /// 设置按钮状态
        /// </summary>
        private void UpdateBtnStatus()
        {
            if (curActor == null)
            {
                component.wear_btn.SetGray(true);
                return;
            }
            component.wear_btn.SetDefault(); 
        }

        /// <summary>
        /// 设置当前选择Item
        /// </summary>
        /// <param name="index"></param>
        private void SetCurSelectedId(int index = -1)
        {
            // All cells are deselected before the new index is selected, so only one highlight
            // remains.
            actor_scroll.SetUnSelected();
            actor_scroll.SetSelectedId(index, false);
            curSelectCellIdx = index;
            UpdateBtnStatus();
        }

        /// <summary>
        /// item点击
        /// </summary>
        /// <param name="item"></param>
        private void OnItemClick(LoopScrollCellItem item)
        {
            if (curSelectCellIdx == item.CellIdx)
            {
                return;
            }
            
            var data = item.Data as ActorInfo;
            if (data != null)
            {
                curActor = data;
                SetCurSelectedId(item.CellIdx);
            }
        }
        
        /// <summary>
        /// 穿戴
        /// </summary>
        private void OnWearBtn()
        {
            if (curActor == null)
            {
                return;
            }

            // The checks run in order: the spirit is already worn, the actor is outside both the
            // race list and actorLimit, the actor is not owned; the first check that fails shows
            // its tip and stops.
            if (curInfo.weaponSpiritProto.ActorId > 0)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("当前武魂已被穿戴，无法重复穿戴"));
                return;
            }
            var db = curInfo.itemBaseDB as WeaponSpiritDB;
            var races = new List<int>(db.raceLimit.ToIntArr('='));
            if (curActor.db.id != db.actorLimit && !races.Contains(curActor.db.race))
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("当前古神不可穿戴该武魂"));
                return;
            }

            if (curActor.proto == null)
            {
                TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("尚未拥有该古神，无法穿戴"));
                return;
            }
            //穿戴
            BaseRequester<WeaponSpiritRequester>.Ins.OnWeaponSpiritPutOn(curInfo.idx, curActor.db.id);
        }
    }
}
