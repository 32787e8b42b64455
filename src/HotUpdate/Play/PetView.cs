/*
 * Runs the pet screen: a scrolling bag of all owned pets, a row of team slots built from the
 * children of the actor group, a pet-type filter dropdown and an auto upgrade/compose button.
 * OnInited wires the buttons and builds the slots once, OnRegister and OnUnRegister pair the event
 * subscriptions, and OnShow reloads the list, team and button state. Pet events refresh these
 * parts and open result windows fed from PetAbsData's upgrade and compose records. A picked pet is
 * held in petInfo; RefreshReplace shows it with bobbing arrows, and the next slot click sends it
 * as a team change request.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Google.Protobuf.Collections;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using SuperScrollView;
using AOT;
using UnityEngine;
using UnityEngine.UI;
using Color = UnityEngine.Color;

namespace HotUpdate.Play
{
    public class PetView : UIView
    {
        private PetComponent component;
        private NormalLoopScrollCellList midBagPack;
        /// <summary>
        /// One entry per child of petActorGroup, in child order; the array index is the team cell
        /// number sent to the server.
        /// </summary>
        private PetActorItem[] petActorItems;
        private UIDropDown sortDropDown;
        /// <summary>
        /// Pet last picked from the bag or a team slot; RefreshReplace and the replace branch of
        /// OnClickTeamCell read it, so it must be set before either runs.
        /// </summary>
        private PetInfo petInfo;
        /// <summary>
        /// Built once by ReplaceAnime with auto-kill off so it can be restarted; emptied only by
        /// ClearReplaceAnime on hide.
        /// </summary>
        private List<Sequence> replaceSequence = new List<Sequence>();
        /// <summary>
        /// Passed to GetTeamInfo and TeamAddMember and stamped on petInfo; nothing shown here
        /// assigns it, so it stays 0.
        /// </summary>
        private int selectedTeam;
        private Effect autoEffect;
        /// <summary>
        /// Resting Y of replaceArrow, taken before any tween moves it, so ShowActorArrow can put
        /// the arrow back.
        /// </summary>
        private float replacePosY;

        public PetView()
        {
            LoadViewPrefab("Pet/Pet.prefab");
        }

        protected override void OnInited()
        {
            base.OnInited();

            component = new PetComponent(this.Transform);
            component.auto_Btn.OnClickEvent = OnClickAutoBtn;
            component.guide_Btn.OnClickEvent = () =>
            {
                SystemId.Open(7, IllustrationType.Pet);
            };
            component.blackMask_Btn.OnClickEvent = HideReplaceGroup;

            midBagPack = component.midBagPack.GetComponent<NormalLoopScrollCellList>();
            midBagPack.SetItemLogicDelegate(() => { return new PetItem(); });
            midBagPack.SetItemClickCallback(OnClickPetInfo);
            midBagPack.Clear();

            sortDropDown = component.sort_Dropdown.GetComponent<UIDropDown>();
            sortDropDown.onValueChanged.AddListener(SortByWuXing);
            sortDropDown.selectedColor = ColorUtil.HexToColor("B7B6B6");

            int actorCount = component.petActorGroup.transform.childCount;
            petActorItems = new PetActorItem[actorCount];
            for (int i = 0; i < actorCount; i++)
            {
                // Copied to a local because a C# for-loop variable is shared by all iterations;
                // without the copy every slot's click lambda would see actorCount.
                int index = i;
                petActorItems[index] = new PetActorItem(component.petActorGroup.transform.GetChild(index), index);
                petActorItems[index].OnClickTeamCell = () => { OnClickTeamCell(index); };
                petActorItems[index].OnClickAdd = () => { TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("可以选择下方宠物出战")); };
            }

            // Must run before ReplaceAnime can shift the arrow, otherwise the saved value would be
            // mid-tween.
            replacePosY = component.replaceArrow.transform.localPosition.y;

            component.searchBtn.OnClickEvent = () =>
            {
                TipsUtils.OpenCommonAttributeOverviewPopWindow("宠物",ManagedSingleton<PetAbsData>.Ins.GetAllHoldPetAttr());
            };
            InitSortDropDown();
        }

        protected override void OnRegister()
        {
            base.OnRegister();
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_BagItemChange, OnBagItemChange);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Pet_OnCompose, OnPetCompose);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Pet_Level_Update, OnPetLevelUpdate);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Pet_Compose_New, OnComposeNew);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Pet_Team_Change, OnTeamInfoUpdate);
            
            // The same id and GameObject are released in OnUnRegister; the pair must match.
            Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID(18, 0), this.component.autoBtn_RedDot.gameObject);
        }

        protected override void OnUnRegister()
        {
            // The info window is closed before unsubscribing, so it does not outlive the pet
            // screen.
            if (Singleton<ViewManager>.Ins.GetShowed<PetInfoWindow>() != null)
            {
                Singleton<ViewManager>.Ins.Close<PetInfoWindow>();
            }

            base.OnUnRegister();
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_BagItemChange, OnBagItemChange);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Pet_OnCompose, OnPetCompose);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Pet_Compose_New, OnComposeNew);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Pet_Level_Update, OnPetLevelUpdate);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Pet_Team_Change, OnTeamInfoUpdate);
            
            Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID(18, 0), this.component.autoBtn_RedDot.gameObject);
        }

        protected override void OnShow()
        {
            base.OnShow();
            LoadSortDropDownSprite();
            // The list and team slots are reloaded before HideReplaceGroup, which only resets
            // visibility and arrows and needs no data.
            RefreshList();
            RefreshActorItem();
            RefreshAutoBtn();
            HideReplaceGroup();
            GameObjectUtil.SetActive(Transform, true);
        }

        protected override void OnHide()
        {
            // Kills the arrow tweens so the next replace rebuilds them from the arrows' current
            // positions.
            ClearReplaceAnime();
            GameObjectUtil.SetActive(Transform, false);
            for (int i = 0; i < petActorItems.Length; i++)
            {
                petActorItems[i].Clear();
            }

            // Dropping the picked pet keeps a later replace or slot click from acting on a choice
            // made during an earlier visit.
            petInfo = null;
            ClearAutoEffect();
            base.OnHide();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            component.guide_Btn_Txt.text = Singleton<Lang>.Ins.Get("图鉴");
            component.searchTxt.text = Singleton<Lang>.Ins.Get("属性总览");
        }

        protected override void DoAdapt(float topHeight, float botHeight)
        {
            base.DoAdapt(topHeight, botHeight);
        }

        /// <summary>
        /// Option 0 means all types; option i+1 is PetTypeDB key i. This relies on the table's keys
        /// running 0 to Count-1, which SortByWuXing depends on too.
        /// </summary>
        private void InitSortDropDown()
        {
            Dropdown.OptionDataList optionDataList = new Dropdown.OptionDataList();
            optionDataList.options.Add(new Dropdown.OptionData(Singleton<Lang>.Ins.Get("所有属性")));
            Dictionary<int, PetTypeDB> all = DB.GetAll<PetTypeDB>();
            for (int i = 0; i < all.Count; i++)
            {
                optionDataList.options.Add(new Dropdown.OptionData(Singleton<Lang>.Ins.DBGet(all[i].name)));
            }

            sortDropDown.AddOptions(optionDataList.options);
            sortDropDown.value = 0;
        }

        /// <summary>
        /// Icons load asynchronously into the options built by InitSortDropDown and must follow the
        /// same index mapping.
        /// </summary>
        private void LoadSortDropDownSprite()
        {
            LoadRes<Sprite>(UIAssetDefine.AtLoadCommon + "icon_cwxt_suoyoushux.png", sortDropDown.options[0], (obj) =>
            {
                sortDropDown.options[0].image = obj;
                // The caption only gets the all-types icon if option 0 is still selected when the
                // load finishes, so a later choice is not overwritten.
                if (sortDropDown.value == 0)
                {
                    sortDropDown.captionImage.enabled = true;
                    sortDropDown.captionImage.sprite = obj;
                }
            });

            Dictionary<int, PetTypeDB> all = DB.GetAll<PetTypeDB>();
            for (int i = 0; i < all.Count; i++)
            {
                int index = i + 1;
                LoadRes<Sprite>(UIAssetDefine.AtLoadCommon + all[i].petIcon, sortDropDown.options[index], (obj) =>
                {
                    sortDropDown.options[index].image = obj;
                });
            }

            // Every show resets the filter to all types, matching RefreshList, which loads the
            // unfiltered list.
            sortDropDown.value = 0;
        }

        private void RefreshList()
        {
            List<PetInfo> data = ManagedSingleton<PetAbsData>.Ins.GetAll();
            midBagPack.SetDataList(data);
            midBagPack.SetUnSelected();

            // During a forced guide the list keeps its default position, so no auto-scroll
            // happens.
            if (Singleton<GuideMgr>.Ins.IsForceGuideing)
            {
                return;
            }

            // Scanning from the end scrolls to the last active pet. For example, if pets 1 and 4
            // are active, cell 4 is chosen.
            for (int i = data.Count - 1; i >= 0; i--)
            {
                PetInfo info = data[i];
                if (info.IsActive)
                {
                    midBagPack.SrollToCell(i, 1000, null);
                    break;
                }
            }
        }

        /// <summary>
        /// Compose beats upgrade for the label: if one pet can upgrade and another can compose, the
        /// button reads as compose. The effect is created only once and kept while either action is
        /// available; otherwise it is released and the button grayed.
        /// </summary>
        private void RefreshAutoBtn()
        {
            List<PetInfo> all = ManagedSingleton<PetAbsData>.Ins.GetAll();
            bool isHavePetUpgrade = all.Find(i => i.CanUpgrade) != null;
            bool isHavePetCompose = all.Find(i => i.CanCompose) != null;

            string btnName = "自动升级";
            if (isHavePetUpgrade || isHavePetCompose)
            {
                btnName = isHavePetCompose ? "自动合成" : "自动升级";
                component.auto_Btn.SetDefault();
                if (autoEffect == null)
                {
                    autoEffect = EffectUtils.PlayEffecting(2100044, component.auto_Btn.transform, Vector2.zero,
                        (effect) => { effect.EffTrans.transform.localPosition = new Vector3(0, 30f, 0); });
                }
            }
            else
            {
                ClearAutoEffect();
                component.auto_Btn.SetGray(true);
            }

            component.upgrade_Btn_Txt.text = Singleton<Lang>.Ins.Get(btnName);
        }

        private void RefreshActorItem()
        {
            PetInfo[] fightPetList = ManagedSingleton<PetAbsData>.Ins.GetTeamInfo(selectedTeam);
            // The loop bound comes from the team data, so the team must not have more entries than
            // there are slot items.
            for (int i = 0; i < fightPetList.Length; i++)
            {
                petActorItems[i].SetInfo(fightPetList[i]);
            }
        }

        private void OnClickPetInfo(LoopScrollCellItem item)
        {
            PetInfo data = item.Data as PetInfo;
            petInfo = data;
            // The info window reads the team from the pet itself, so the current team is stamped
            // on before opening.
            petInfo.selectedTeam = selectedTeam;
            Singleton<ViewManager>.Ins.Open<PetInfoWindow>(RootType, component.mTransform, petInfo);
        }

        private void OnClickAutoBtn()
        {
            // The quick request goes out first; the info window is then closed, since its data may
            // change after the request.
            BaseRequester<PetRequester>.Ins.UpgradeQuick();

            if (Singleton<ViewManager>.Ins.GetShowed<PetInfoWindow>() != null)
            {
                Singleton<ViewManager>.Ins.Close<PetInfoWindow>();
            }
        }

        private void OnClickTeamCell(int cell)
        {
            //替换阵型宠物
            if (component.replaceGroup.gameObject.activeInHierarchy)
            {
                GameObjectUtil.SetActive(component.replaceGroup.gameObject, false);
                ShowActorArrow(false, petActorItems.Length);
                BaseRequester<PetRequester>.Ins.TeamAddMember(petInfo.DB.id, selectedTeam, cell);
                return;
            }

            petInfo = ManagedSingleton<PetAbsData>.Ins.GetTeamInfo(selectedTeam)[cell];
            // Matches by reference, so the slot's pet must be the same object that is in the bag
            // list. If the bag is filtered and the pet is absent, no cell is selected, but the
            // window still opens.
            int index = midBagPack.DataList.FindIndex(i => i == petInfo);

            if (index > -1)
            {
                midBagPack.SetSelectedId(index, true);
                midBagPack.SrollToCell(index, 1000, null);
            }

            petInfo.selectedTeam = selectedTeam;

            Singleton<ViewManager>.Ins.Open<PetInfoWindow>(RootType, component.mTransform, petInfo);
        }

        private void OnPetCompose()
        {
            if (ManagedSingleton<PetAbsData>.Ins.ComposeRecord.Count > 0)
            {
                TipsUtils.OpenUpgradeWindow(new ListParam
                {
                    Title = Singleton<Lang>.Ins.Get("合成成功"),
                    OnGetData = GetPetComposeInfo,
                    OnSetData = SetPetComposeItem,
                    ListCount = ManagedSingleton<PetAbsData>.Ins.ComposeRecord.Count
                });
            }
        }

        private void OnPetLevelUpdate(object data)
        {
            List<int> ids = data as List<int>;
            // A level event with no ids changes nothing, so no refresh or window happens.
            if (ids == null || ids.Count == 0) 
                return;

            RefreshActorItem();
            // The result window pulls rows lazily by index through GetPetLevelUpInfo and
            // SetPetLevelUpItem, with the record count as its length.
            if (ManagedSingleton<PetAbsData>.Ins.UpgradeRecord.Count > 0)
            {
                TipsUtils.OpenUpgradeWindow(new ListParam
                {
                    Title = Singleton<Lang>.Ins.Get("升级成功"),
                    OnGetData = GetPetLevelUpInfo,
                    OnSetData = SetPetLevelUpItem,
                    ListCount = ManagedSingleton<PetAbsData>.Ins.UpgradeRecord.Count
                });
            }

            RefreshAutoBtn();
        }

        private void OnTeamInfoUpdate()
        {
            midBagPack.RefreshScrollList();
            RefreshActorItem();
        }

        private void OnBagItemChange(object data)
        {
            List<int> ids = data as List<int>;
            // The first id whose item is a pet upgrade material causes one refresh of every
            // visible cell and of the auto button, then returns so that further matching ids do
            // not repeat the work.
            foreach (int i in ids)
            {
                if (ManagedSingleton<BagData>.Ins.GetItemBaseDB(i) is PetUpgradeItemDB)
                {
                    List<LoopScrollCellItemDelegate> userDataList = midBagPack.GetAllChildCellItemDelegate();
                    for (int j = 0; j < userDataList.Count; j++)
                    {
                        midBagPack.RefreshItem(userDataList[j]);
                    }

                    RefreshAutoBtn();
                    return;
                }
            }
        }

        private void OnComposeNew(object data)
        {
            int petId = (int)data;
            // Finds the bag cell showing the newly composed pet; if the current filter hides it,
            // no effect plays.
            int cell = midBagPack.DataList.FindIndex(d => ((PetInfo)d).DB.id == petId);
            if (cell >= 0)
            {
                (midBagPack.GetCellItemDelegate(cell) as PetItem)!.PlayComposeEffect();
            }
        }

        /// <summary>
        /// Row source for the upgrade result window; an index past the end of UpgradeRecord returns
        /// null instead of throwing.
        /// </summary>
        private object GetPetLevelUpInfo(int index)
        {
            if (index < ManagedSingleton<PetAbsData>.Ins.UpgradeRecord.Count)
            {
                return ManagedSingleton<PetAbsData>.Ins.UpgradeRecord[index];
            }

            return null;
        }

        private object GetPetComposeInfo(int index)
        {
            if (index < ManagedSingleton<PetAbsData>.Ins.ComposeRecord.Count)
            {
                return ManagedSingleton<PetAbsData>.Ins.ComposeRecord[index];
            }

            return null;
        }

        private void SetPetLevelUpItem(object d, LoopGridViewItem item, int index)
        {
            PetRecord petData = d as PetRecord;
            // The old level comes from the record, and the new level from the pet's current info,
            // which already holds the upgraded value.
            PetInfo info = ManagedSingleton<PetAbsData>.Ins.GetPetInfo(petData.Id);
            ResultItemComponent component = new ResultItemComponent(item.transform);
            component.oldLv.text = $"{petData.OldNum}";
            component.newLv.text = $"{info.Level}";
            component.num_Txt.text = String.Empty;
            GameObjectUtil.SetActive(component.qua_Txt, false);
            LoadTex2d(UIAssetDefine.AtLoadPet + info.DB.icon, component.itemIcon_ima);
            LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(info.DB.quality), component.itemBg_Ima);

            Transform effect = item.transform.Find("ItemGrp/ui_zhuangbeiliuguang");
            GameObjectUtil.SetActive(component.upGrp, true);
            GameObjectUtil.SetActive(effect, true);
            // The shine effect is shown for one second per bound row, then hidden by the timer.
            Timer.Once(1f, () => { GameObjectUtil.SetActive(effect, false); });
        }

        private void SetPetComposeItem(object d, LoopGridViewItem item, int index)
        {
            PetRecord petData = d as PetRecord;
            PetInfo info = ManagedSingleton<PetAbsData>.Ins.GetPetInfo(petData.Id);
            ResultItemComponent component = new ResultItemComponent(item.transform);
            // Compose rows show the record's new count and the quality text and hide the level-up
            // group, the reverse of SetPetLevelUpItem.
            component.num_Txt.text = $"{petData.NewNum}";
            component.qua_Txt.text =
                UIConfigure.NumToSprite(info.DB.jieLevel, info.DB.quality);
            LoadTex2d(UIAssetDefine.AtLoadPet + info.DB.icon, component.itemIcon_ima);
            LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(info.DB.quality), component.itemBg_Ima);

            Transform effect = item.transform.Find("ItemGrp/ui_zhuangbeiliuguang");
            GameObjectUtil.SetActive(component.upGrp, false);
            GameObjectUtil.SetActive(effect, true);
            Timer.Once(1f, () => { GameObjectUtil.SetActive(effect, false); });
        }

        private void SortByWuXing(int wuxing)
        {
            // Converts the dropdown index to a type key: 0 becomes -1, which keeps all pets, and 3
            // becomes 2, which keeps pets whose DB.type is 2.
            wuxing -= 1;
            List<PetInfo> list = ManagedSingleton<PetAbsData>.Ins.GetAll();
            if (wuxing >= 0)
            {
                list = list.FindAll(i => i.DB.type == wuxing);
            }

            midBagPack.SetDataList(list);
            midBagPack.SetUnSelected();
        }

        private void HideReplaceGroup()
        {
            GameObjectUtil.SetActive(component.replaceGroup.gameObject, false);
            ShowActorArrow(false, petActorItems.Length);
        }

        private void ShowActorArrow(bool isActive, int count)
        {
            for (int i = 0; i < count; i++)
            {
                petActorItems[i].ShowArrow(isActive);
            }

            // Hiding also puts replaceArrow back at its saved Y, since a killed or restarted tween
            // can leave it offset.
            if (!isActive)
            {
                component.replaceArrow.transform.localPosition = new Vector2(component.replaceArrow.transform.localPosition.x, replacePosY);
            }
        }

        /// <summary>
        /// Requires petInfo to be set. cellCount limits how many slot arrows are shown; the bobbing
        /// still covers every arrow the sequences were built for.
        /// </summary>
        public void RefreshReplace(int cellCount)
        {
            LoadTex2d(UIAssetDefine.AtLoadPet + petInfo.DB.icon, component.replaceItemIcon_ima);    
            LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(petInfo.DB.quality), component.replaceItemBg_Ima);
            component.replaceItem_Qua_Txt.text = UIConfigure.NumToSprite(petInfo.DB.jieLevel, petInfo.DB.quality);
            component.replaceItem_Lv_Txt.text = petInfo.Level.ToString();
            component.replaceItem_Lv_Txt.color = petInfo.IsMaxLevel ? UnityEngine.Color.yellow : UnityEngine.Color.white;
            GameObjectUtil.SetActive(component.replaceGroup.gameObject, true);
            ShowActorArrow(true,cellCount);
            ReplaceAnime();
        }

        private void ClearAutoEffect()
        {
            if (autoEffect != null)
            {
                autoEffect?.Release();
                autoEffect = null;
            }
        }

        /// <summary>
        /// The first call builds four sequences, one per slot arrow, and falls back to replaceArrow
        /// for any index past the last slot. Each moves its arrow up 8 units over one second and
        /// back over one second, looping forever in yoyo. Later calls complete and restart the same
        /// sequences.
        /// </summary>
        private void ReplaceAnime()
        {
            if (replaceSequence.Count > 0)
            {
                foreach (var seq in replaceSequence)
                {
                    DoTweenUtil.Complete(seq, false);
                    seq.Restart();
                }
            }
            else
            {
                for (int i = 0; i < 4; i++)
                {
                    Sequence seq = DOTween.Sequence().SetAutoKill(false);

                    Transform actionTrans;
                    if (i < petActorItems.Length)
                    {
                        actionTrans = petActorItems[i].component.arrow.gameObject.transform;
                    }
                    else
                    {
                        actionTrans = component.replaceArrow.transform;
                    }

                    seq.Append(actionTrans.DOLocalMoveY(actionTrans.localPosition.y + 8, 1f).SetEase(Ease.InOutQuad));
                    // The target Y is read when the sequence is built, so it is the arrow's
                    // resting height. This is why ClearReplaceAnime must run while arrows are at
                    // rest.
                    seq.Append(actionTrans.DOLocalMoveY(actionTrans.localPosition.y, 1f).SetEase(Ease.InOutQuad));
                    seq.SetLoops(-1, LoopType.Yoyo);
                    replaceSequence.Add(seq);
                }
            }
        }

        private void ClearReplaceAnime()
        {
            if (replaceSequence.Count > 0)
            {
                foreach (var seq in replaceSequence)
                {
                    // Sequences have auto-kill off, so they must be killed explicitly here or they
                    // would keep running.
                    seq.Kill();
                }

                replaceSequence.Clear();
            }
        }
    }
}
