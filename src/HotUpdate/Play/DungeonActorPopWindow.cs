/*
 * Lets the player place an actor into one cell of a team, choosing from two scrolling lists, each
 * holding the actors of one of the two races tied to that cell. SwitchView takes a Data payload,
 * stores the team, cell and restriction values, and derives both race numbers from the cell. It
 * then calls InitView, which fills and sorts both lists and preselects a default actor. Clicking
 * an item in either list clears the other list's selection and updates curActor and the wear
 * button. The wear button runs several checks before sending the team change, and may then put on
 * the strongest equipment matching the new actor's race.
 */
using AOT;
using System;
using System.Collections.Generic;
using System.Linq;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class DungeonActorPopWindow : DoWindow
    {
        // 古神上阵-组件
        private DungeonActorPopComponent component;

        // 古神列表-1号位种族
        private NormalLoopScrollCellList actorPack1;

        // 古神列表-2号位种族
        private NormalLoopScrollCellList actorPack2;

        // 1号位种族，可使用的古神集合
        private List<ActorInfo> actorList1;

        // 2号位种族，可使用的古神集合
        private List<ActorInfo> actorList2;

        // 2队单元
        private int cell;

        // 1号位种族
        private int race1;

        // 2号位种族
        private int race2;

        // 队伍id
        private int teamId;

        // 共鸣属性
        private int exaltWuxing;

        // 限制种族组
        private int[] limitRace;

        // 限制五行
        private int limitWuxing;

        // 当前古神信息
        private ActorInfo curActor;

        /// <summary>
        /// Payload that SwitchView expects; its fields are copied into the window's fields of the
        /// same names each time the window is switched to.
        /// </summary>
        public class Data
        {
            public int cell;

            public int teamId;
            
            public int exaltWuxing;
            
            /// <summary>
            /// A null array means no race is blocked; OnBtnWear checks for null before calling
            /// Contains.
            /// </summary>
            public int[] limitRace;
            
            /// <summary>
            /// OnBtnWear refuses any actor whose wuxing equals this value.
            /// </summary>
            public int limitWuxing;
        }

        public DungeonActorPopWindow()
        {
            LoadViewPrefab("Dungeon/DungeonActorPop.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new DungeonActorPopComponent(Transform);
            actorPack1 = component.actorPack1.GetComponent<NormalLoopScrollCellList>();
            // The factory lambda reads teamId, exaltWuxing, limitRace and limitWuxing from the
            // window when each item is created, not when OnInited runs. Items built after
            // SwitchView therefore see the values SwitchView stored.
            actorPack1.SetItemLogicDelegate(() =>
            {
                return new DungeonActorItem(this, teamId, exaltWuxing, limitRace, limitWuxing);
            });
            actorPack1.SetItemClickCallback(OnList1ItemClick);

            actorPack2 = component.actorPack2.GetComponent<NormalLoopScrollCellList>();
            actorPack2.SetItemLogicDelegate(() =>
            {
                return new DungeonActorItem(this, teamId, exaltWuxing, limitRace, limitWuxing);
            });
            actorPack2.SetItemClickCallback(OnList2ItemClick);

            InitBtnEvents();
        }
        //语言表
        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.txt.text = Lang.Ins.Get("上阵");
        }
        protected override void OnHide()
        {
            base.OnHide();
            actorPack1.Clear(true);
            actorPack2.Clear(true);
        }


        // 初始化按钮事件
        public void InitBtnEvents()
        {
            component.closeBtn.OnClickEvent = Close;
            component.wearBtn.OnClickEvent = OnBtnWear;
            component.mark.OnClickEvent = Close;
        }

       
        /// <summary>
        /// Nothing is refreshed when data is null. The previous fields and list contents then stay
        /// as they were.
        /// </summary>
        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            if (data != null)
            {
                // Callers must pass a Data instance; the as-cast yields null for any other type,
                // and the field reads below would then throw.
                Data windowDate = data as Data;
                // 打开的古神对应的队伍单元
                this.cell = windowDate.cell;
                // 打开的古神对应的队伍
                this.teamId = windowDate.teamId;

                // 共鸣属性
                this.exaltWuxing = windowDate.exaltWuxing;

                // 限制种族
                this.limitRace = windowDate.limitRace;

                // 限制五行
                this.limitWuxing = windowDate.limitWuxing;

                // 该队伍单元对应的种族
                this.race1 = this.cell * 2 + 1;
                // Each team cell owns two consecutive race numbers. For example, cell 0 gives
                // races 1 and 2, and cell 2 gives races 5 and 6.
                this.race2 = this.cell * 2 + 2;

                // Cleared so a selection from an earlier opening cannot carry over;
                // RefreshDefaultActor sets it again.
                curActor = null;
                // 刷新界面
                InitView();
            }
        }

        //初始化界面
        private void InitView()
        {
            // 各单元对应的图标
            UIConfigure.SetRaceIcon(this.race1, this, component.raceIma1);
            UIConfigure.SetRaceIcon(this.race2, this, component.raceIma2);


            // 拥有的古神
            this.actorList1 = ManagedSingleton<ActorData>.Ins.GetActorsByRace(race1);
            this.actorList2 = ManagedSingleton<ActorData>.Ins.GetActorsByRace(race2);

            // 加载对应种族的古神
            LoadActorList(this.actorPack1, this.actorList1);
            LoadActorList(this.actorPack2, this.actorList2);

            // Must run before RefreshWearBtn, because RefreshWearBtn reads curActor.proto.
            RefreshDefaultActor();
            RefreshWearBtn();
        }

        // 加载种族古神
        private void LoadActorList(NormalLoopScrollCellList actorList, List<ActorInfo> actors)
        {
            // Sorts the list in place by quality descending, then by id descending. For example, a
            // quality 5 actor comes before a quality 3 actor, and ids 12 and 10 of equal quality
            // come out as 12, then 10. The same list object is handed to the scroll list and kept
            // in actorList1 or actorList2, so index i in the field matches cell i in the view.
            actors.Sort((a, b) =>
            {
                return a.db.quality != b.db.quality ? b.db.quality - a.db.quality : b.db.id - a.db.id;
            });
            actorList.SetDataList(actors);
        }

        // 刷新默认选择的古神
        private void RefreshDefaultActor()
        {
            // 当前队伍当前单元格古神
            ActorInfo defaultActor = ManagedSingleton<ActorData>.Ins.GetActorsByTeam(teamId)[cell];

            // 没有上阵古神
            if (defaultActor == null)
            {
                // 可选择1号位里有种族
                if (ManagedSingleton<ActorData>.Ins.HasActorByRace(race1))
                {
                    SetCellListSelect(actorPack1, actorList1);
                    return;
                }

                // 可选择2号位里有种族
                if (ManagedSingleton<ActorData>.Ins.HasActorByRace(race2))
                {
                    SetCellListSelect(actorPack2, actorList2);
                    return;
                }

                // Neither race has an owned actor, so the first cell of list 1 is selected and its
                // data becomes curActor.
                this.actorPack1.SetSelectedId(0);
                this.actorPack1.MoveToCell(0, Alignment.Center);
                curActor = this.actorPack1.GetCellItemDelegate(0).Data as ActorInfo;
                return;
            }

            // 上阵了古神
            if (defaultActor.db.race == race1)
            {
                // 1号位的古神
                SetCellListSelect(actorPack1, actorList1, defaultActor.db.id);
            }
            else
            {
                // 2号位的古神
                SetCellListSelect(actorPack2, actorList2, defaultActor.db.id);
            }
        }

        /// <summary>
        /// Selects the first owned actor (proto not null) in sorted order, which is the highest
        /// quality owned one. Indices 0 to 2 are scrolled to the top and later ones are centred. If
        /// nothing is owned, no selection is made and curActor is left unchanged.
        /// </summary>
        private void SetCellListSelect(NormalLoopScrollCellList actorPack, List<ActorInfo> actors)
        {
            for (int i = 0; i < actors.Count; i++)
            {
                // 该占位拥有该古神
                if (actors[i].proto != null)
                {
                    actorPack.SetSelectedId(i);

                    // 选择的古神在列表前三位时，置顶显示；否则居中显示
                    if (i < 3)
                    {
                        actorPack.MoveToCell(i, Alignment.Top);
                    }
                    else
                    {
                        actorPack.MoveToCell(i, Alignment.Center);
                    }

                    this.curActor = actors[i];

                    break;
                }
            }
        }

        /// <summary>
        /// Same as the overload above, but it matches only the owned actor with the given id. This
        /// is used to highlight the actor already placed in the cell.
        /// </summary>
        private void SetCellListSelect(NormalLoopScrollCellList actorPack, List<ActorInfo> actors, int actorId)
        {
            for (int i = 0; i < actors.Count; i++)
            {
                if (actors[i].proto != null && actors[i].db.id == actorId)
                {
                    actorPack.SetSelectedId(i);

                    if (i < 3)
                    {
                        actorPack.MoveToCell(i, Alignment.Top);
                    }
                    else
                    {
                        actorPack.MoveToCell(i, Alignment.Center);
                    }

                    curActor = actors[i];
            
                    break;
                }
            }
        }

        // 古神列表1的cell响应
        private void OnList1ItemClick(LoopScrollCellItem item)
        {
            // 取消古神列表2的选中状态
            actorPack2.SetUnSelected();
            // Only one list holds a highlighted item at a time; curActor always follows the latest
            // click.
            curActor = item.Data as ActorInfo;
            RefreshWearBtn();
        }

        // 古神列表2的cell响应
        private void OnList2ItemClick(LoopScrollCellItem item)
        {
            // 取消古神列表1的选中状态
            actorPack1.SetUnSelected();
            curActor = item.Data as ActorInfo;
            RefreshWearBtn();
        }

        /// <summary>
        /// The button is grayed out when the actor is not owned, or when it already sits in this
        /// team at the cell its race maps to. That cell comes from GetCellIdByRace, not from the
        /// window's cell field. In every other case the button is shown in its normal state.
        /// </summary>
        private void RefreshWearBtn()
        {
            if (curActor.proto == null)
            {
                component.wearBtn.SetGray(false);
                return;
            }

            // The local cell hides the field of the same name.
            int cell = ManagedSingleton<ActorData>.Ins.GetCellIdByRace(curActor.db.race);
            if (ManagedSingleton<ActorData>.Ins.GetActorsByTeam(teamId)[cell] == curActor)
            {
                component.wearBtn.SetGray(false);
                return;
            }

            component.wearBtn.SetDefault();
        }

        // 确认按钮响应
        private void OnBtnWear()
        {
            // The checks run in this order: a selection exists, the actor is owned, its race is
            // not blocked, its wuxing is not blocked, it is not already placed, and its cell is
            // open. Each check that fails stops the action, and most show a tip.
            if (curActor == null)
            {
                return;
            }

            // 未拥有
            if (curActor.proto == null)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("古神未拥有，不可穿戴"));
                return;
            }

            // 限制种族
            if (limitRace != null && limitRace.Contains(curActor.db.race))
            {
                TipsUtils.OpenTips(Lang.Ins.Get("该层不可使用此古神"));
                return;
            }

            // 限制五行
            if (curActor.db.wuxing == limitWuxing)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("该层不可使用此古神"));
                return;
            }

            // 单元格种族
            int cell = ManagedSingleton<ActorData>.Ins.GetCellIdByRace(curActor.db.race);

            // 该单元格已有该古神
            if (ManagedSingleton<ActorData>.Ins.GetActorsByTeam(teamId)[cell] == curActor)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("该古神已上阵"));
                return;
            }

            // 如果选中的队伍成员是在备战位上，需要解锁备战位
            if (!ManagedSingleton<ActorData>.Ins.CellIsOpen(cell, false, true, false))
            {
                return;
            }

            // 发送请求改变队伍成员信息
            BaseRequester<ActorRequester>.Ins.OnTeamAddMember(teamId, cell, curActor.db.id);

            // 当前格装备
            EquipInfo equip = ManagedSingleton<EquipData>.Ins.GetEquipByTeamId(teamId)[cell];

            // Equipment is only replaced when the cell has none, or when its race differs from the
            // new actor's race. GetMaxEquipByRace supplies the candidate, and nothing is sent when
            // it returns null.
            if (equip == null || equip.db.race != curActor.db.race)
            {
                // 找到与当前古神种族一致的装备
                BigInt maxBattle;
                EquipInfo maxEquip = ManagedSingleton<EquipData>.Ins.GetMaxEquipByRace(curActor.db.race, out maxBattle);

                if (maxEquip != null)
                {
                    BaseRequester<EquipRequester>.Ins.EquipPutOn(maxEquip, teamId);
                }
            }
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Registers the main area so the base window can address it as AreaType.MainArea.
            areas.Add(AreaType.MainArea, component.mainArea.GetComponent<RectTransform>());
        }
    }
}
