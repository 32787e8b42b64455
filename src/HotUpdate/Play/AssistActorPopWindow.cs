/*
 * Shows a popup for placing an actor into an assist slot of a team or removing it from the team.
 * SwitchView takes a TeamCell, stores its team id and slot, loads the team's main and assist
 * actors plus a race list, and fills a scroll list whose items are built with a reference to this
 * window. Items report a selection through SetSelectSlot, which sets curActor and lets RefreshBtn
 * show either the wear button or a remove button labelled for the main or assist role. OnHide
 * clears the selection and slot so the next opening starts empty.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using HotUpdate.UIExtern;


namespace HotUpdate.Play
{
    public class AssistActorPopWindow : DoWindow
    {

        private AssistantActorPopComponent component;

        private LoopScrollCellList actorPack;
        private List<int> raceList;

        public int teamId;

        public int cell;

        /// <summary>
        /// Holds the item currently marked as selected, so that item can be told to unselect when
        /// another is picked.
        /// </summary>
        private AssistActorItem slot;

        public ActorInfo curActor;

        public List<ActorInfo> mainTeamActor;
        public List<ActorInfo> assistactors;


        public AssistActorPopWindow()
        {
            LoadViewPrefab("Actor/AssistantActorPop.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new AssistantActorPopComponent(Transform);
            actorPack = component.content.GetComponent<LoopScrollCellList>();
            actorPack.SetItemLogicDelegate(() =>
            {
                return new AssistRaceItem(this);
            });

            InitBtnEvents();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.txt.text = AOT.Singleton<Lang>.Ins.Get("辅助上阵");
        }

        protected override void OnHide()
        {
            base.OnHide();
            // actorPack is cleared here and refilled from the race list on each SwitchView.
            actorPack.Clear(true);
            teamId = 0;
            cell = 0;
            curActor = null;
            slot = null;
        }


        public void InitBtnEvents()
        {
            component.closeBtn.OnClickEvent = new Action(Close);
            component.wearBtn.OnClickEvent = new Action(OnBtnWear);
            component.removeBtn.OnClickEvent = new Action(OnBtnRemove);
            component.mark.OnClickEvent = new Action(Close);

        }



        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // The local cell shadows the int field of the same name, hence this.cell on the next
            // lines.
            var cell = data as TeamCell;
            teamId = cell.teamid;
            this.cell = cell.cell;
            InitView();
        }

        private void InitView()
        {
            // Both team lists are copied into new lists with ToList. RefreshBtn and the button
            // handlers all match actors against these copies by db.id.
            mainTeamActor = ManagedSingleton<ActorData>.Ins.GetActorsByTeam(teamId).ToList();
            assistactors = ManagedSingleton<ActorData>.Ins.GetAssistActorsByTeam(teamId).ToList();
            raceList = ManagedSingleton<ActorData>.Ins.GetRaceList();
            actorPack.SetDataList(raceList);
            RefreshBtn();
        }

        private void OnBtnWear()
        {
            if (curActor == null)
            {
                return;
            }
            // A selected actor without proto is refused with a tip, before any slot checks run.
            if (curActor.proto == null)
            {
                TipsUtils.OpenTips(AOT.Singleton<Lang>.Ins.Get("古神未拥有，不可辅助"));
                return;
            }
            //判断是不是在辅助位上
            foreach (var actor in assistactors)
            {
                if (actor != null && curActor.db.id == actor.db.id)
                {
                    TipsUtils.OpenTips(AOT.Singleton<Lang>.Ins.Get("当前角色已上阵"));
                    Close();
                    return;
                }
            }

            // Sends teamId, the slot from the TeamCell and the actor's db id; the popup closes
            // right away without waiting for a reply.
            BaseRequester<ActorRequester>.Ins.OnAddAssistActor(teamId, cell, curActor.db.id);
            Close();
        }

        private void OnBtnRemove()
        {
            if (curActor == null)
            {
                Close();
            }
            //先判断是不是在主战位
            for (int i = 0; i < 3; i++)
            {
                var mainactor = this.mainTeamActor[i];
                if (mainactor != null && mainactor.db.id == curActor.db.id)
                {
                    BaseRequester<ActorRequester>.Ins.OnTeamRemoveMember(this.teamId, i);
                    Close();
                    return;
                }
            }
            //再判断是不是辅助位
            for (int i = 0; i < 3; i++)
            {
                var actor = this.assistactors[i];
                if (actor != null && actor.db.id == curActor.db.id)
                {
                    BaseRequester<ActorRequester>.Ins.OnRemoveAssistActor(this.teamId, i);
                    Close();
                    return;
                }
            }
            Close();
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, component.mainArea.GetComponent<RectTransform>());
        }

        public void SetSelectSlot(AssistActorItem item, ActorInfo info)
        {
            // Unselects the old item before storing the new one, so at most one item shows as
            // selected through this method.
            if (slot != null)
            {
                slot.OnUnClickSelect();
            }
            slot = item;
            curActor = info;
            RefreshBtn();
        }

        /// <summary>
        /// Checks the main team first, so an actor listed in both lists gets the main-role remove
        /// label.
        /// </summary>
        public void RefreshBtn()
        {
            if (curActor == null)
            {
                GameObjectUtil.SetActive(component.wearBtn, false);
                GameObjectUtil.SetActive(component.removeBtn, false);
                return;
            }

            foreach (var actor in mainTeamActor)
            {
                if (actor != null && actor.db.id == curActor.db.id)
                {
                    GameObjectUtil.SetActive(component.wearBtn, false);
                    GameObjectUtil.SetActive(component.removeBtn, true);
                    component.RemoveBtnTxtT.text = AOT.Singleton<Lang>.Ins.Get("卸下主战");
                    return;
                }
            }
            foreach (var actor in assistactors)
            {
                if (actor != null && actor.db.id == curActor.db.id)
                {
                    GameObjectUtil.SetActive(component.wearBtn, false);
                    GameObjectUtil.SetActive(component.removeBtn, true);
                    component.RemoveBtnTxtT.text = AOT.Singleton<Lang>.Ins.Get("卸下辅助");
                    return;
                }
            }

            // Neither list contains the actor, so only wearing is offered.
            GameObjectUtil.SetActive(component.wearBtn, true);
            GameObjectUtil.SetActive(component.removeBtn, false);
        }

    }
}
