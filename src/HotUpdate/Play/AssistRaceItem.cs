/*
 * One race row of AssistActorPopWindow: a race icon plus a nested loop list of all actors of that
 * race. Each nested cell gets its own AssistActorItem bound to the same window. The row rebuilds
 * its list from ActorData on SetData and on each team add/remove success event while it is
 * registered.
 */
using System.Collections.Generic;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class AssistRaceItem:LoopScrollCellItemDelegate
    {
        private Image Bg;
        private Image Icon;
        private Transform actors;
        private NormalLoopScrollCellList actorPack;
        private AssistActorPopWindow baseView;
        private int race;

        public AssistRaceItem(AssistActorPopWindow baseView)
        {
            this.baseView = baseView;
        }
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item,transform);
            Bg = transform.GetComponent<Image>();
            Icon = transform.Find("RaceIma").GetComponent<Image>();
            actors = transform.Find("actors").transform;
            actorPack = actors.GetComponent<NormalLoopScrollCellList>();
            // The factory runs once for each nested cell, so every actor cell shares this row's
            // window.
            actorPack.SetItemLogicDelegate(()=>new AssistActorItem(baseView));
        }

        public override void OnRegister()
        {
            base.OnRegister();
            Event.EventModule.Ins.WatchEvent(EventId.Actor_AddMember_OK, Refresh, -1);
            Event.EventModule.Ins.WatchEvent(EventId.Actor_RemoveMember_OK,Refresh, -1);
        }
        
        public override void OnUnRegister()
        {
            base.OnUnRegister();
            Event.EventModule.Ins.RemoveEvent(EventId.Actor_AddMember_OK, Refresh);
            Event.EventModule.Ins.RemoveEvent(EventId.Actor_RemoveMember_OK, Refresh);
        }

        public override void SetData(object data)
        {
            this.race = (int)data;
            Refresh();
        }

        private void Refresh()
        {
            UIConfigure.SetRaceIcon(race, baseView, Icon);
            List<ActorInfo> actorsTemp = ManagedSingleton<ActorData>.Ins.GetActorsByRace(race);
            // Sorts ascending by quality, then by id. Qualities 3 and 1 put the 1 first; two
            // actors of equal quality with ids 7 and 4 put 4 first.
            actorsTemp.Sort((a,b)=>
            {
                if (a.db.quality != b.db.quality) return a.db.quality - b.db.quality;
                
                return a.db.id - b.db.id;
            });
            actorPack.SetDataList(actorsTemp);
        }
    }
}
