/*
 * Drives one cell of a looped scroll list that shows a hero on the player's side of the 3v3 high
 * arena: head icon, frame, name, a health bar with percentage text, and a mask object. SetData
 * fills the cell from an Arena3V3PlayerData and stores its HeroId. Each event handler registered
 * in OnRegister packs that HeroId with HeroId.ToLong and compares it with the event payload, so
 * only the matching cell reacts. The mask is shown on setup, on death and on leaving view. It is
 * hidden on revive, or once the hero's packed id is found in Arena3V3Data.guids.
 */
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using HotUpdate.UI;
using AOT;
using Proto;
using System;

namespace HotUpdate.Play
{
    public class HighAreaMyActorItem : LoopScrollCellItemDelegate
    {
        private BaseView win;
        private ItemEntity itemData;
        private HighArenaActorItemComponent component;
        private HeroId heroid;
        private ArenaFightActorProto proto;
        private Arena3V3PlayerData actorInfo;
        private int id;
        private int type;
        private int idx;
        private bool isSelec;
        /// <summary>
        /// Bar sprite names that are appended to UIAssetDefine.AtLoadArena; lv is loaded on setup
        /// and on revive, and RefreshHP loads huang or hong as health drops.
        /// </summary>
        private string lv = "frame_jjc_xuel.png";
        private string huang = "frame_jjc_xuel3.png";
        private string hong = "frame_jjc_xuel2.png";
       
        public HighAreaMyActorItem(BaseView win)
        {
            this.win = win;
        }

        public override void Initialize(LoopScrollCellItem item, Transform trans)
        {
            base.Initialize(item, trans);
            this.component = new HighArenaActorItemComponent(trans);
        }
        public override void OnRegister()
        {
            base.OnRegister();
            // OnUnRegister removes these same delegates, so the two lists must stay in step when
            // an event is added.
            Singleton<EventModule>.Ins.WatchEvent(Events.Scene_UpdateHp, this.RefreshHP);
            Singleton<EventModule>.Ins.WatchEvent(Events.Hero_Revive, this.Revive);
            Singleton<EventModule>.Ins.WatchEvent(Events.Scene_Player_Leave_View, this.leave);
            Singleton<EventModule>.Ins.WatchEvent(EventId.HighArena_AllEnter, this.SetMesh);
        }
        public override void OnUnRegister()
        {
            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(Events.Scene_UpdateHp, this.RefreshHP);
            Singleton<EventModule>.Ins.RemoveEvent(Events.Hero_Revive, this.Revive);
            Singleton<EventModule>.Ins.RemoveEvent(Events.Scene_Player_Leave_View, this.leave);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.HighArena_AllEnter, this.SetMesh);
        }

        /// <summary>
        /// When the payload carries a proto, the id, head and frame come from it; otherwise the
        /// heroID, headid and frameID fields are used. The bar is then reset to full with 100%
        /// text, the mask on and the lv sprite, whatever the reused cell showed for its previous
        /// hero.
        /// </summary>
        public override void SetData(object data)
        {
            if (data != null)
            {
                actorInfo = (data as Arena3V3PlayerData);
                heroid = new HeroId();
               
                if (actorInfo.proto != null)
                {
                    heroid.DecodeForHeroIDProto(actorInfo.proto.Id);
                }
                else
                {
                    heroid = actorInfo.heroID;
                }
                if (actorInfo.proto != null)
                {
                    win.LoadTex2d(UIConfigure.GetHeadIcon(actorInfo.proto.HeadID), component.lTopHeadIcon);
                    UIConfigure.SetHeadFrameIcon(actorInfo.proto.FrameID, win, component.lTKuang);
                }
                else
                {
                    win.LoadTex2d(UIConfigure.GetHeadIcon(actorInfo.headid), component.lTopHeadIcon);
                    UIConfigure.SetHeadFrameIcon(actorInfo.frameID, win, component.lTKuang);
                }
               
                component.lLightBar.GetComponent<Image>().fillAmount = 1;
                component.lBarTxt.text = "100%";
                component.name.text = actorInfo.name;
                component.mash.SetActive(true);
                win.LoadTex2d(UIAssetDefine.AtLoadArena + lv, component.lLightBar);
            }
        }
        void SetMesh()
        {
            // Runs on HighArena_AllEnter, which the revive popup triggers when its start countdown
            // begins; the cell is uncovered only if this hero is listed in Arena3V3Data.guids.
            var id = HeroId.ToLong(heroid.Id, heroid.PlatformId, heroid.ServerId);
            if(ManagedSingleton<Arena3V3Data>.Ins.guids.Contains(id))
            {
                component.mash.SetActive(false);
            }
        }
        void leave(object data)
        {
            // The payload is unboxed to long, so it must be a boxed long packed the same way as
            // HeroId.ToLong.
            if(HeroId.ToLong(heroid.Id, heroid.PlatformId, heroid.ServerId) == (long)data)
            {
                component.mash.SetActive(true);
            }
        }
        private void Revive(object unit)
        {
            var actor = unit as HeroData;
            if (HeroId.ToLong(heroid.Id, heroid.PlatformId, heroid.ServerId) == actor.Guid)
            {
                component.mash.SetActive(false);
                // The lv sprite is reloaded here because RefreshHP switches only to huang or hong
                // below 0.7 and never back.
                win.LoadTex2d(UIAssetDefine.AtLoadArena + lv, component.lLightBar);
                RefreshHP(unit);
            }
        }


        void RefreshHP(object data)
        {
            if (data != null)
            {
                HeroData heroData = (data as HeroData);
                if (HeroId.ToLong(heroid.Id, heroid.PlatformId, heroid.ServerId) == heroData.Guid)
                {
                    
                    // Ratio of current to max HP as a double. Example: Hp 25 of MaxHp 100 gives
                    // 0.25, below 0.3, so hong is loaded, the fill is 0.25 and the text reads 25%.
                    // Hp 200 of 300 gives about 0.6667, so huang is loaded and the text reads
                    // 66.7% after rounding to one decimal. At 0.7 or above the sprite is left
                    // unchanged.
                    var color = BigInt.DividerToDouble(heroData.Hp, heroData.MaxHp);
                    if(color < 0.3)
                    {
                        win.LoadTex2d(UIAssetDefine.AtLoadArena + hong, component.lLightBar);
                    }
                    else if (color < 0.7)
                    {
                        win.LoadTex2d(UIAssetDefine.AtLoadArena + huang, component.lLightBar);
                    }
                    component.lLightBar.GetComponent<Image>().fillAmount = (float)color;
                    component.lBarTxt.text = string.Format("{0}%", Math.Round(color * 100, 1));
                    // Zero or negative HP masks the cell until a Hero_Revive event for the same
                    // hero hides the mask again.
                    if (heroData.Hp <= 0)
                    {
                        component.mash.SetActive(true);
                    }
                }
               
            }
        }
    }
}
