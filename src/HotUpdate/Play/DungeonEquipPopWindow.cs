/*
 * Lets the player pick equipment for one team slot and put it on. SwitchView takes the slot
 * (cell), team id and limits, and derives two race ids from the cell. InitView then fills two
 * looping lists, one per race, pre-selects an item and sets the wear button state. Clicking an
 * item in one list clears the selection in the other, so curEquip comes from the last list
 * clicked. OnBtnWear repeats the checks RefreshWearBtn uses for graying, puts a fitting actor into
 * the slot if needed, then sends the equip request.
 */
using System.Collections.Generic;
using System.Linq;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    public class DungeonEquipPopWindow : DoWindow
    {
        /// <summary>
        /// Input for SwitchView: the slot index, the team id, the races locked for this dungeon and
        /// a wuxing value used to filter actors.
        /// </summary>
        public class Data
        {
            public int cell;
            public int fightTeamId;
            public int[] limitRace;
            public int limitWuxing;
        }

        /// <summary>
        /// Read-only access to the team id taken from the last Data passed in.
        /// </summary>
        public int FightTeamId => fightTeamId;

        private DungeonEquipPopComponent component;//自动生成的View组件集合

        private NormalLoopScrollCellList equipPack1 = null;
        private NormalLoopScrollCellList equipPack2 = null;

        /// <summary>
        /// Data lists behind the two scroll lists; they are emptied only in OnHide, so
        /// LoadEquipList appends to whatever they already hold.
        /// </summary>
        private List<EquipInfo> equipList1 = new List<EquipInfo>();
        private List<EquipInfo> equipList2 = new List<EquipInfo>();

        private int cell;//位置
        private int[] limitRace;
        private int limitWuxing;
        /// <summary>
        /// Derived from cell in SwitchView, so each slot maps to its own pair of race ids.
        /// </summary>
        private int race1;//职业1
        private int race2;//职业2
        private int fightTeamId;//上阵阵容Id
        /// <summary>
        /// Equipment the wear button acts on; null when nothing is selected.
        /// </summary>
        private EquipInfo curEquip;

        public DungeonEquipPopWindow()
        {
            LoadViewPrefab("Dungeon/DungeonEquipPop.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();
            component = new DungeonEquipPopComponent(Transform);//自动生成的代码
            equipPack1 = component.equipPack1.GetComponent<NormalLoopScrollCellList>();
            // Each list cell gets its own DungeonEquipItem instance as its logic object.
            equipPack1.SetItemLogicDelegate(() =>
            {
                return new DungeonEquipItem();
            });
            equipPack1.SetItemClickCallback(OnPack1ItemClick);

            equipPack2 = component.equipPack2.GetComponent<NormalLoopScrollCellList>();
            equipPack2.SetItemLogicDelegate(() =>
            {
                return new DungeonEquipItem();
            });
            equipPack2.SetItemClickCallback(OnPack2ItemClick);
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.txt.text = Lang.Ins.Get("穿戴");
        }
        protected override void OnRegister()                 
        {
            base.OnRegister();
            this.InitBtnEvents();
        }

        protected override void OnUnRegister()                 
        {
            base.OnUnRegister();
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Both the list views and their backing lists are cleared so that the next show starts
            // empty.
            equipPack1.Clear(true);
            equipPack2.Clear(true);
            equipList1.Clear();
            equipList2.Clear();
        }

        public void InitBtnEvents()
        {
            this.component.closeBtn.OnClickEvent = Close;
            this.component.wearBtn.OnClickEvent = OnBtnWear;
            this.component.mark.OnClickEvent = Close;
        }

        public override void SwitchView(int systemId, object data = null)
        {
            base.SwitchView(systemId, data);
            // A null payload leaves the previous slot, team and selection in place and skips the
            // refresh.
            if (data != null)
            {
                Data d = data as Data;
                fightTeamId = d.fightTeamId;
                cell = d.cell;
                limitRace = d.limitRace;
                limitWuxing = d.limitWuxing;
                // Slot 0 gives races 1 and 2; slot 2 gives races 5 and 6.
                race1 = cell * 2 + 1;
                race2 = cell * 2 + 2;
                // Cleared before InitView so that RefreshWearBtn grays the button unless
                // RefreshDefaultEquip finds something.
                curEquip = null;
                InitView();
            }
        }

        private void InitView()
        {
            //装备数据
            LoadEquipList(equipPack1, equipList1, race1);
            LoadEquipList(equipPack2, equipList2, race2);

            //刷新默认装备
            RefreshDefaultEquip();

            // Runs after the default selection because it reads curEquip.
            RefreshWearBtn();
        }

        // 装备数据
        private void LoadEquipList(NormalLoopScrollCellList equipPack, List<EquipInfo> equips, int race)
        {
            // 对应位置的装备是否锁上
            if (limitRace != null && limitRace.Contains(race)) return;

            // A locked race returns before this point and leaves its list empty. Otherwise only
            // activated equipment (lv > 0) is listed.
            List<EquipInfo> allEquips = ManagedSingleton<EquipData>.Ins.GetEquipByRace(race);
            foreach (var info in allEquips)
            {
                if (info.lv > 0)
                {
                    // 过滤掉被限制的神 如本该出战的神
                    List<ActorInfo> actors = ManagedSingleton<ActorData>.Ins.GetActorsByRace(race);
                    foreach (var act in actors)
                    {
                        // Listed only if some actor of this race has a proto and a wuxing
                        // different from limitWuxing; one such actor is enough.
                        if (act.proto != null && act.db.wuxing != limitWuxing)
                        {
                            equips.Add(info);
                            break;
                        }
                    }
                }
            }
            // Sorts by quality, highest first, then by id, highest first. For (quality 3, id 10),
            // (3, 12) and (5, 1) the order is (5, 1), (3, 12), (3, 10).
            equips.Sort((a, b) => {
                if (a.db.quality != b.db.quality)
                    return b.db.quality - a.db.quality;
                else
                    return b.db.id - a.db.id;
            });
            equipPack.SetDataList(equips);
        }

        // 刷新默认装备
        private void RefreshDefaultEquip()
        {
            // Looks up what the team currently wears in this slot by using cell as the index.
            EquipInfo epInfo = ManagedSingleton<EquipData>.Ins.GetEquipByTeamId(fightTeamId)[cell];
            if (epInfo == null)
            {
                // With nothing worn, the list of a race that has any equipment is preferred, and
                // its first activated item is selected.
                if (ManagedSingleton<EquipData>.Ins.HasEquipByRace(race1))
                {
                    SetCellListSelect(equipPack1, equipList1);
                }
                else if (ManagedSingleton<EquipData>.Ins.HasEquipByRace(race2))
                {
                    SetCellListSelect(equipPack2, equipList2);
                }
                else if (equipList1.Count > 0)
                {
                    // Fallback: selects the first entry of whichever list is non-empty, centring
                    // it.
                    equipPack1.SetSelectedId(0);
                    equipPack1.MoveToCell(0, Alignment.Center);
                    curEquip = equipPack1.GetCellItemDelegate(0).Data as EquipInfo;
                }
                else if (equipList2.Count > 0)
                {
                    equipPack2.SetSelectedId(0);
                    equipPack2.MoveToCell(0, Alignment.Center);
                    curEquip = equipPack2.GetCellItemDelegate(0).Data as EquipInfo;
                }
                else
                {
                    // Neither list has entries, so both selections are cleared and the wear button
                    // stays gray.
                    curEquip = null;
                    equipPack1.SetUnSelected();
                    equipPack2.SetUnSelected();
                }
            }
            else
            {
                // The worn item is looked for in the list whose race matches it; any other race is
                // searched in the second list.
                if (epInfo.db.race == race1)
                {
                    SetCellListSelect(equipPack1, equipList1, epInfo.db.id);
                }
                else
                {
                    SetCellListSelect(equipPack2, equipList2, epInfo.db.id);
                }
            }
        }

        // 设置选中装备
        private void SetCellListSelect(NormalLoopScrollCellList equipPack, List<EquipInfo> equips)
        {
            // Selects the first activated entry; since the lists are sorted by quality, this is
            // the highest-quality one. If none is activated, nothing is selected.
            for (int i = 0; i < equips.Count; i++)
            {
                if (equips[i].lv > 0)
                {
                    equipPack.SetSelectedId(i);
                    // Scrolls the entry to the top of the list, whereas the id-based overload
                    // below centres it.
                    equipPack.MoveToCell(i, Alignment.Top);
                    curEquip = equips[i];
                    break;
                }
            }
        }

        // 设置选中装备
        private void SetCellListSelect(NormalLoopScrollCellList equipPack, List<EquipInfo> equips, int equipId)
        {
            for (int i = 0; i < equips.Count; i++)
            {
                // Matches by equipment id among activated entries; if none matches, the selection
                // and curEquip stay unchanged.
                if (equips[i].lv > 0 && equips[i].db.id == equipId)
                {
                    equipPack.SetSelectedId(i);
                    equipPack.MoveToCell(i, Alignment.Center);
                    curEquip = equips[i];
                    break;
                }
            }
        }

        // 点击装备1
        private void OnPack1ItemClick(HotUpdate.UIExtern.LoopScrollCellItem item)
        {
            // Selecting in one list clears the other so only one item looks selected.
            equipPack2.SetUnSelected();
            curEquip = item.Data as EquipInfo;
            RefreshWearBtn();
        }

        // 点击装备2
        private void OnPack2ItemClick(HotUpdate.UIExtern.LoopScrollCellItem item)
        {
            equipPack1.SetUnSelected();
            curEquip = item.Data as EquipInfo;
            RefreshWearBtn();
        }

        // 刷新穿戴按钮
        private void RefreshWearBtn()
        {
            // The button is grayed when nothing is selected, the item is not activated, it is
            // already worn by this team, or no actor of its race is owned.
            if (curEquip == null || curEquip.lv == 0)
            {
                component.wearBtn.SetGray();
                return;
            }
            if (curEquip.IsPutOn(fightTeamId))
            {
                component.wearBtn.SetGray();
                return;
            }
            if (!ManagedSingleton<ActorData>.Ins.CheckHaveActorByRace(curEquip.db.race))
            {
                component.wearBtn.SetGray();
                return;
            }
            component.wearBtn.SetDefault();
        }


        // 穿戴按钮
        private void OnBtnWear()
        {
            // Repeats the RefreshWearBtn checks so that a press on a gray button shows the reason
            // as a tip.
            if (curEquip == null) return;
            if (curEquip.lv == 0)
            {
                TipsUtils.OpenTips(Lang.Ins.Get("未激活装备"));
                return;
            }
            if (curEquip.IsPutOn(fightTeamId))
            {
                TipsUtils.OpenTips(Lang.Ins.Get("该装备已穿戴"));
                return;
            }
            if (!ManagedSingleton<ActorData>.Ins.CheckHaveActorByRace(curEquip.db.race))
            {
                TipsUtils.OpenTips(Lang.Ins.Get("您未拥有对应职业的古神，无法穿戴"));
                return;
            }
            // Stops silently if the slot is not open; any feedback comes from CellIsOpen and its
            // flags.
            bool isOpen = ManagedSingleton<ActorData>.Ins.CellIsOpen(cell, false, false, true);
            if (!isOpen)
            {
                return;
            }
            // 先更新当前位置信息，再穿装备
            ActorInfo actor = ManagedSingleton<ActorData>.Ins.GetActorByTeamCell(fightTeamId, cell);
            // If the slot is empty or holds an actor of another race, the strongest actor of the
            // equipment's race, within the race and wuxing limits, is placed there first.
            if (actor == null || actor.db.race != curEquip.db.race)
            {
                ActorInfo maxAttrActor = ManagedSingleton<ActorData>.Ins.GetMaxAttrActorByRace(curEquip.db.race, out BigInt maxAttr, 0, limitRace, limitWuxing);
                BaseRequester<ActorRequester>.Ins.OnTeamAddMember(fightTeamId, cell, maxAttrActor.proto.Id, false);
            }
            // Sends the equip request for the chosen team after any slot change above.
            BaseRequester<EquipRequester>.Ins.EquipPutOn(curEquip, fightTeamId);
        }

        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            // Registers mainArea as the window's main layout area.
            areas.Add(AreaType.MainArea, component.mainArea.GetComponent<RectTransform>());
        }
    }
}
