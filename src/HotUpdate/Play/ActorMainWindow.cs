/*
 * Drives a full-screen team window. It shows the three main-team actors with their weapon spirits,
 * three assist slots, the worn equipment slots and a scrolling list of unworn equipment, and keeps
 * them in step with game data. OnInited binds child transforms and buttons once, OnShow redraws
 * everything through InitView, and OnRegister subscribes to data events whose handlers redraw the
 * affected parts. OnUnRegister mirrors those subscriptions and releases the actor items and the
 * button effect. State is read from shared singletons such as ActorData, BagData and EquipData,
 * and every change is sent through requester singletons rather than applied here.
 */
using System.Collections.Generic;
using AOT;
using HotUpdate;
using HotUpdate.Event;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using HotUpdate.UIExtern;
using EventId = HotUpdate.Play.EventId;

namespace HotUpdate.Play
{
    public class ActorMainWindow : DoWindow
    {
        /// <summary>
        /// Typed access to the prefab's named children; it is created in OnInited, so nothing that
        /// touches it may run before that.
        /// </summary>
        ActorMainComponent component;

        /// <summary>
        /// One view per main-team position, indexed the same way as ActorData.MainTeam and as the
        /// position passed with the add and remove member events.
        /// </summary>
        ActorMainActorItem[] actorItems = new ActorMainActorItem[3];
        Transform[] weaponSpiritItems = new Transform[3];
        /// <summary>
        /// Raw transforms of the three assist slots; InitAssistView looks up their children by name
        /// each time it redraws one.
        /// </summary>
        Transform[] assistActorItems = new Transform[3];

        /// <summary>
        /// Recycling grid that draws the unworn equipment; its cells are AwakenEquipPropItem
        /// objects made by the factory set in OnInited.
        /// </summary>
        LoopScrollCellList equips;
        /// <summary>
        /// Last state worked out by RefreshAutoBtnState; OnBtnAutoMerge reads it to decide what a
        /// click does.
        /// </summary>
        CommonButtonState autoBtnState;
        /// <summary>
        /// Effect attached to the auto button while it is highlighted; null means none is playing.
        /// </summary>
        Effect effect;

        public ActorMainWindow()
        {
            LoadViewPrefab("Actor/ActorMain.prefab");
        }

        public override bool LoadedCheck()
        {
            // The window reports false from this check while the entry registered for system 10
            // exists and is active, and true in every other case.
            var sys = Singleton<SystemOpener>.Ins.GetSystemItemBySystemId(10);
            if(sys != null && sys.transform.gameObject.activeSelf)
                return false;
            return true;
        }

        protected override void OnInited()
        {
            base.OnInited();

            IsFullScreen = true;
            
            // Must come first, because every later step in this method reads its children through
            // component.
            component = new ActorMainComponent(Transform);
            
            // One actor view is built per child of actorTeam, in child order, so child i draws
            // MainTeam[i].
            for (int i = 0; i < component.actorTeam.transform.childCount; i++)
            {
                actorItems[i] = new ActorMainActorItem(component.actorTeam.transform.GetChild(i), this);
            }

            // Only the first three children of assistTeam are taken, to match the three assist
            // entries RefreshAssist reads.
            for (int i = 0; i < 3; i++)
            {
                assistActorItems[i] = component.assistTeam.transform.GetChild(i);
            }

            equips = component.equipList.GetComponent<LoopScrollCellList>();
            // The grid calls this factory whenever it needs a new cell, so each cell gets its own
            // item logic bound to this window.
            equips.SetItemLogicDelegate(() =>
            {
                return new AwakenEquipPropItem(this);
            });
            InitBtnEvents();
        }

        protected override void OnShow()
        {
            base.OnShow();

            // Runs on every show, so data changed while the window was hidden is redrawn in full.
            InitView();
        }

        protected override void OnRegister()
        {
            base.OnRegister();

            //监听 角色上阵 下阵成功
            Singleton<EventModule>.Ins.WatchEvent(EventId.Actor_AddMember_OK, OnActorAddMemberOk);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Actor_RemoveMember_OK, OnActorRemoveMemberOk);

            //换视角
            Singleton<EventModule>.Ins.WatchEvent(EventId.MainBot_Change, OnVieChange);
            //监听角色属性改变事件
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_AttrcyChange, RefreshAttribute);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Actor_Change_Ok, RefreshAttribute);

            //监听 武魂替换成功，装备
            Singleton<EventModule>.Ins.WatchEvent(EventId.WeaponSpirit_PutOnOk, OnWeaponSpiritPutOnOk);

            Singleton<EventModule>.Ins.WatchEvent(EventId.Actor_Assist_Up_Ok, RefreshAssist);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Actor_Assist_Up_Down, RefreshAssist);

            Singleton<EventModule>.Ins.WatchEvent(EventId.View_AwakenEquipWear, OnRefreshEquip);
            Singleton<EventModule>.Ins.WatchEvent(EventId.View_AwakenEquipWearOff, OnRefreshEquip);
            Singleton<EventModule>.Ins.WatchEvent(EventId.WeaponSpirit_TakeOffOk, OnWeaponSpiritTakeOffOk);

            Singleton<EventModule>.Ins.WatchEvent(EventId.View_RolveEquipOk, RefreshEquips);

            // The system entry buttons are bound here and released in OnUnRegister, so they only
            // stay bound while the window is registered.
            RegisterSystemEnter();
        }
        /// <summary>
        /// Each RemoveEvent must name the same event id and handler as its WatchEvent in
        /// OnRegister, or that handler stays subscribed after the window goes away.
        /// </summary>
        protected override void OnUnRegister()
        {
            base.OnUnRegister();
            
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Actor_AddMember_OK, OnActorAddMemberOk);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Actor_RemoveMember_OK, OnActorRemoveMemberOk);
            
            Singleton<EventModule>.Ins.RemoveEvent(EventId.MainBot_Change, OnVieChange);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_AttrcyChange, RefreshAttribute);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Actor_Change_Ok, RefreshAttribute);
            
            Singleton<EventModule>.Ins.RemoveEvent(EventId.WeaponSpirit_PutOnOk, OnWeaponSpiritPutOnOk);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Actor_Assist_Up_Ok, RefreshAssist);
            
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Actor_Assist_Up_Down, RefreshAssist);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_AwakenEquipWear, OnRefreshEquip);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_AwakenEquipWearOff, OnRefreshEquip);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.WeaponSpirit_TakeOffOk, OnWeaponSpiritTakeOffOk);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.View_RolveEquipOk, RefreshEquips);

            UnRegisterSystemEnter();

            for (int i = 0; i < actorItems.Length; i++)
            {
                // Each actor view gets the chance to free what it holds before the window is
                // reused.
                actorItems[i].Release();
            }

            effect?.Release();
            // Clearing the field lets the ??= in RefreshAutoBtnState create a new effect the next
            // time the button is highlighted.
            effect = null;
        }
        
        protected override void OnRegisterHD()
        {
            base.OnRegisterHD();
        }
        protected override void OnUnRegisterHD()
        {
            base.OnUnRegisterHD();
        }

        protected override void OnFixedLanguage()
        {
            base.OnFixedLanguage();
            // Button captions are looked up through Lang with the source-language text as the key.
            component.Actor_BtnTxtT.text = Singleton<Lang>.Ins.Get("古神");
            component.WeaponSpirit_BtnTxtT.text = Singleton<Lang>.Ins.Get("武魂");
            component.Card_BtnTxtT.text = Singleton<Lang>.Ins.Get("卡牌");
            component.Rune_BtnTxtT.text = Singleton<Lang>.Ins.Get("符印");
            component.QuenchedBody_BtnTxtT.text = Singleton<Lang>.Ins.Get("淬体");
            component.IllustationBtnTxtT.text = Singleton<Lang>.Ins.Get("图鉴");
            component.txt.text = Singleton<Lang>.Ins.Get("法宝");
            component.disassembleBtnTxt.text = Singleton<Lang>.Ins.Get("一键分解");
            component.autoMerge_Txt.text = Singleton<Lang>.Ins.Get("自动上阵");
        }

        void InitBtnEvents()
        {
            component.attributeBtn.OnClickEvent = OnGetOpenTeamAtrrsPop;
            component.autoMerge_Btn.OnClickEvent = OnBtnAutoMerge;
            component.disassembleBtn.OnClickEvent = OnBtnDisassemble;

            int count = component.equipTeam.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                var itBtn = component.equipTeam.transform.GetChild(i);
                // The loop variable is copied because a lambda would otherwise capture the one
                // shared i and see its final value, so every button would report the same slot.
                int idx = i;
                itBtn.GetComponent<S3Button>().OnClickEvent = () =>
                {
                    EquipClick(idx);
                };
            }
        }

        void InitView()
        {
            // Team data is set on the actor views before RefreshWeaponSpirit, which draws onto the
            // same views.
            InitTeam();

            RefreshEquip();
            RefreshEquips();
            RefreshWeaponSpirit();
            RefreshAutoBtnState();
            RefreshAssist();
            RefreshAttribute();
        }

        void RegisterSystemEnter()
        {
            // Each system id is tied to the button that opens that system; the ids passed to
            // ReleaseSystemEnter in UnRegisterSystemEnter undo these bindings.
            Singleton<SystemOpener>.Ins.RegisterSystemEnter(27, component.actor_Btn.gameObject);
            Singleton<SystemOpener>.Ins.RegisterSystemEnter(28, component.weaponSpirit_Btn.gameObject);
            Singleton<SystemOpener>.Ins.RegisterSystemEnter(29, component.card_Btn.gameObject);
            Singleton<SystemOpener>.Ins.RegisterSystemEnter(56, component.rune_Btn.gameObject);
            Singleton<SystemOpener>.Ins.RegisterSystemEnter(145, component.quenchedBody_Btn.gameObject);
            Singleton<SystemOpener>.Ins.RegisterSystemEnter(114, component.magicWeapon_Btn.gameObject);
            Singleton<SystemOpener>.Ins.RegisterSystemEnter(7, component.illustationBtn.gameObject);
        }

        void UnRegisterSystemEnter()
        {
            Singleton<SystemOpener>.Ins.ReleaseSystemEnter(27);
            Singleton<SystemOpener>.Ins.ReleaseSystemEnter(28);
            Singleton<SystemOpener>.Ins.ReleaseSystemEnter(29);
            Singleton<SystemOpener>.Ins.ReleaseSystemEnter(30);
            Singleton<SystemOpener>.Ins.ReleaseSystemEnter(56);
            Singleton<SystemOpener>.Ins.ReleaseSystemEnter(145);
            Singleton<SystemOpener>.Ins.ReleaseSystemEnter(114);
            Singleton<SystemOpener>.Ins.ReleaseSystemEnter(7);
        }

        void InitTeam()
        {
            for (int i = 0; i < actorItems.Length; i++)
            {
                // Slot i gets MainTeam[i] together with its index; an empty position passes
                // whatever null entry MainTeam holds there.
                actorItems[i].SetData(ManagedSingleton<ActorData>.Ins.MainTeam[i], i);
            }
        }
        /// <summary>
        /// Redraws one worn-equipment slot from the item BagData reports for that index, finding
        /// the slot's parts by child name.
        /// </summary>
        void InitEquipView(int cell)
        {
            var item = component.equipTeam.transform.GetChild(cell);
            var quaIma = item.Find("Bg").GetComponent<Image>();
            var ima = item.Find("icon").GetComponent<Image>();
            var plusIma = item.Find("Add").GetComponent<Image>();
            var levelText = item.Find("level").GetComponent<Text>();
            var quaText = item.Find("qua").GetComponent<Text>();
            var hdImage = item.Find("HD").GetComponent<Image>();

            var equip = ManagedSingleton<BagData>.Ins.GetEquipWearItemByIdx(cell);

            // The HD marker is always hidden here; nothing else in this window turns it on for
            // equipment slots.
            GameObjectUtil.SetActive(hdImage, false);
            // The Add sign is visible only when the slot is empty, and the branches below show or
            // hide the icon, frame and texts the other way round.
            GameObjectUtil.SetActive(plusIma, equip == null);

            if (equip != null)
            {
                GameObjectUtil.SetActive(quaIma, true);
                GameObjectUtil.SetActive(ima, true);
                LoadTex2d(UIAssetDefine.AtLoadItem + equip.itemBaseDB.icon, ima);
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaImg(equip.quality), quaIma);
                // The tier number comes from the AwakenEquipDB record, so this line assumes
                // equipped items carry that record type.
                quaText.text = string.Format(Singleton<Lang>.Ins.Get("{0}阶"), (equip.itemBaseDB as AwakenEquipDB).jieLevel);
                // For example, an enhancement level of 5 is shown as "+5".
                levelText.text = string.Format("+{0}", equip.equipClientProto.QhLevel);
            }
            else
            {
                GameObjectUtil.SetActive(quaIma, false);
                GameObjectUtil.SetActive(ima, false);
                // Texts are blanked so an emptied slot does not keep the last item's numbers.
                quaText.text = "";
                levelText.text = "";
            }
        }

        /// <summary>
        /// Redraws one assist slot: it shows the actor's star count, head icon and quality frame,
        /// or an empty slot that is locked or offers an add button depending on whether system 150
        /// is open.
        /// </summary>
        void InitAssistView(int cell, ActorInfo actorInfo)
        {
            var item = assistActorItems[cell];
            var pasterImage = item.Find("Ui").gameObject;
            var actorImage = item.Find("Actor");
            var hd = item.Find("HD").GetComponent<Transform>();
            // The click handler is assigned, not added, so calling this on every refresh leaves
            // exactly one handler per slot.
            item.GetComponent<S3Button>().OnClickEvent = () =>
            {
                OnClickAssistAdd(cell);
            };
            if (actorInfo != null)
            {
                GameObjectUtil.SetActive(pasterImage, false);
                GameObjectUtil.SetActive(actorImage, true);
                var starIma = item.Find("Actor/StarGrp/StarTxt").GetComponent<Text>();
                var qualityIma = item.Find("Actor/Bg").GetComponent<Image>();
                var iconImage = item.Find("Actor/Icon").GetComponent<Image>();
                starIma.text = string.Format("{0}", actorInfo.proto.Star);
                LoadTex2d(UIAssetDefine.AtLoadHead + actorInfo.db.headIcon, iconImage);
                LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetActorCellQualityImg(actorInfo.db.quality),
                    qualityIma);
            }
            else
            {
                GameObjectUtil.SetActive(actorImage, false);
                GameObjectUtil.SetActive(pasterImage, true);
                var lock_Ima = item.Find("Ui/LockIma").GetComponent<Image>();
                var addBtn = item.Find("Ui/AddBtn").GetComponent<Text>();
                addBtn.text = Singleton<Lang>.Ins.Get("辅助古神");
                // The lock image and the add text are mutually exclusive: the lock shows while
                // system 150 is not open, the add text once it is.
                var lockState = !Singleton<SystemOpener>.Ins.IsOpened(150);
                GameObjectUtil.SetActive(lock_Ima, lockState);
                GameObjectUtil.SetActive(addBtn, !lockState);
            }
            
            // While system 150 is closed the HD marker is hidden whatever the slot holds, and the
            // candidate list is never read.
            if (!Singleton<SystemOpener>.Ins.IsOpened(150))
            {
                GameObjectUtil.SetActive(hd, false);
                return;
            }

            // Candidates are the extra actors ActorData returns for the main team; only their
            // count and first entry are used below.
            var tempActorInfos = ManagedSingleton<ActorData>.Ins.GetExtraActorList(ManagedSingleton<ActorData>.Ins.MainTeamId);
            //没有辅助
            if (actorInfo == null)
            {
                //且有其他的
                if (tempActorInfos.Count > 0)
                {
                    // An empty slot is marked whenever at least one candidate exists.
                    GameObjectUtil.SetActive(hd, true);
                }
                else
                {
                    GameObjectUtil.SetActive(hd, false);
                }

                return;
            }
            else
            {
                //且有其他战力更高的
                if (tempActorInfos.Count > 0 && ManagedSingleton<ActorData>.Ins.ActorSort(tempActorInfos[0], actorInfo) < 0)
                {
                    GameObjectUtil.SetActive(hd, true);
                }
                else
                {
                    GameObjectUtil.SetActive(hd, false);
                }
            }
        }

        /// <summary>
        /// A click while system 150 is closed only shows its lock tip; once it is open, the system
        /// opens with the main team id and the clicked slot packed in a TeamCell.
        /// </summary>
        void OnClickAssistAdd(int cell)
        {
            if (!Singleton<SystemOpener>.Ins.IsOpened(150))
            {
                TipsUtils.OpenTips(Singleton<SystemOpener>.Ins.GetUnSystemOpenTip(150));
                return;
            }

            TeamCell teamCell = new TeamCell(ManagedSingleton<ActorData>.Ins.MainTeamId, cell);
            SystemId.Open(150, teamCell);
        }
        
        /// <summary>
        /// Redraws each worn-equipment slot, one per child of equipTeam.
        /// </summary>
        void RefreshEquip()
        {
            int count = component.equipTeam.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                InitEquipView(i);
            }
        }

        /// <summary>
        /// Builds the list for the unworn-equipment grid. Each worn item is removed from a copy of
        /// the bag's equipment list, and the rest is sorted: items with a red dot first, then
        /// higher quality, higher tier, lower typeCopy and finally lower itemId. The list is padded
        /// with nulls to at least 18 entries, so with 5 unworn items 13 empty cells follow them,
        /// and a list of 18 or more is left as it is.
        /// </summary>
        public void RefreshEquips()
        {
            // Copying keeps the removals and sorting below from changing the bag's own list.
            List<ItemEntity> equipList = new List<ItemEntity>(ManagedSingleton<BagData>.Ins.EquipList);//获取所有剩余的法宝
            //剔除已穿戴的法宝
            foreach (var item in ManagedSingleton<BagData>.Ins.GetEquipList())
            {
                equipList.Remove(item);
            }

            //按照品质排序
            equipList.Sort((x, y) =>
            {
                AwakenEquipDB a = x.itemBaseDB as AwakenEquipDB;
                AwakenEquipDB b = y.itemBaseDB as AwakenEquipDB;
                // HasRedDot(y) is compared with HasRedDot(x), in that order, so true comes before
                // false.
                int result = HasRedDot(y).CompareTo(HasRedDot(x));
                if (result != 0) return result;
                result = b.quality.CompareTo(a.quality);
                if (result != 0) return result;
                result = b.jieLevel.CompareTo(a.jieLevel);
                if (result != 0) return result;
                result = a.typeCopy.CompareTo(b.typeCopy);
                if (result != 0) return result;
                result = x.itemId.CompareTo(y.itemId);
                return result;
            });
            while (equipList.Count < 18)
            {
                equipList.Add(null);
            }

            equips.SetDataList<ItemEntity>(equipList);
        }

        /// <summary>
        /// True when the item can be equipped and the slot for its type is empty, or the item sorts
        /// ahead of the worn one under EquipPosSort; the slot index is the AwakenEquipDB type.
        /// </summary>
        bool HasRedDot(ItemEntity itemData)
        {
            ItemEntity putedItem = ManagedSingleton<BagData>.Ins.GetEquipWearItemByIdx((itemData.itemBaseDB as AwakenEquipDB).type);
            return ManagedSingleton<AwakenEquipData>.Ins.IsCanEquip(itemData) &&
                   (putedItem == null || ManagedSingleton<BagData>.Ins.EquipPosSort(itemData, putedItem) < 0);
        }

        /// <summary>
        /// A position with no actor, or with an actor lacking proto data, gets a null weapon
        /// spirit; otherwise the spirit is looked up by the actor's db id.
        /// </summary>
        void RefreshWeaponSpirit()
        {
            for (int i = 0; i < 3; i++)
            {
                ActorInfo actor = ManagedSingleton<ActorData>.Ins.MainTeam[i];
                if (actor == null || actor.proto == null)
                {
                    actorItems[i].InitWeaponSpirit(null);
                    continue;
                }

                ItemEntity itemEntity = ManagedSingleton<WeaponSpiritData>.Ins.GetInfoByActorId(actor.db.id);
                actorItems[i].InitWeaponSpirit(itemEntity);
            }
        }

        void RefreshAssist()
        {
            // The assist list is read as exactly three entries, indexed by slot.
            var assist = ManagedSingleton<ActorData>.Ins.GetAssistActorsByTeam(ManagedSingleton<ActorData>.Ins.MainTeamId);
            for (int i = 0; i < 3; i++)
            {
                InitAssistView(i, assist[i]);
            }
            
            // Assist changes can change what the auto button offers, so its state is worked out
            // again here.
            RefreshAutoBtnState();
        }

        /// <summary>
        /// Works out whether the auto button is highlighted. It turns Green when the team group or
        /// the body equipment group is not at its best, as the EquipData checks report, or when
        /// CheckIsMaxAssistTeamGroup returns true; otherwise it becomes None and is un-grayed. The
        /// red dot, the looping effect and the button image all follow that state.
        /// </summary>
        void RefreshAutoBtnState()
        {
            // Resetting first makes sure no look left over from an earlier state remains.
            component.autoMerge_Btn.SetDefault();

            if (!ManagedSingleton<EquipData>.Ins.CheckIsMaxTeamGroup(ManagedSingleton<ActorData>.Ins.MainTeamId, 0)
                || !ManagedSingleton<EquipData>.Ins.CheckIsMaxBodyEquipGroup()
                || ManagedSingleton<ActorData>.Ins.CheckIsMaxAssistTeamGroup(ManagedSingleton<ActorData>.Ins.MainTeamId))
            {
                GameObjectUtil.SetActive(component.auto_btn_hd.gameObject, true);
                autoBtnState = CommonButtonState.Green;
            }
            else
            {
                component.autoMerge_Btn.SetGray(false);
                GameObjectUtil.SetActive(component.auto_btn_hd.gameObject, false);
                autoBtnState = CommonButtonState.None;
            }

            if (autoBtnState == CommonButtonState.None)
            {
                effect?.Release();
                effect = null;
            }
            else
            {
                // ??= starts the effect only if none is playing, so repeated refreshes while
                // highlighted do not stack copies.
                effect ??= EffectUtils.PlayEffecting(2100044, component.autoMerge_Btn.transform, Vector3.zero);
            }

            LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetCommonButtonStateIma(autoBtnState),
                component.autoMerge_Btn.GetComponent<Image>());
        }
        /// <summary>
        /// The payload is an int. Any value other than 10 closes the window; -1 keeps CloseAC,
        /// while every other value clears it before closing.
        /// </summary>
        void OnVieChange(object data)
        {
            int dtype = (int)data;
            if (dtype != 10)
            {
                if (dtype != -1)
                {
                    CloseAC = null;
                }

                Close();
            }
        }

        void RefreshAttribute()
        {
            LoadTex2d(UIAssetDefine.AtLoadHead + ManagedSingleton<ActorData>.Ins.MainActor.db.headIcon,
                component.icon_Ima);
            // The power value is formatted by the BigInt ToString overload, with an empty string
            // as the fallback when that returns null.
            component.power_Txt.text = ManagedSingleton<ActorData>.Ins.GetMainActorPower().ToString(2, false) ?? "";
        }

        /// <summary>
        /// The payload is an actor id; only the first main-team position holding that actor is
        /// redrawn, and the loop stops there.
        /// </summary>
        void OnWeaponSpiritPutOnOk(object data)
        {
            int actorId = (int)data;
            for (int i = 0; i < 3; i++)
            {
                ActorInfo actor = ManagedSingleton<ActorData>.Ins.MainTeam[i];
                if (actor == null || actor.db.id != actorId) continue;
                var itemEntity = ManagedSingleton<WeaponSpiritData>.Ins.GetInfoByActorId(actor.db.id);
                actorItems[i].InitWeaponSpirit(itemEntity);
                break;
            }

            RefreshAutoBtnState();
        }

        /// <summary>
        /// Same lookup as the put-on handler, but the matched position's weapon spirit is cleared
        /// instead of looked up.
        /// </summary>
        void OnWeaponSpiritTakeOffOk(object data)
        {
            int actorId = (int)data;
            for (int i = 0; i < 3; i++)
            {
                var actor = ManagedSingleton<ActorData>.Ins.MainTeam[i];
                if (actor == null || actor.db.id != actorId) continue;
                actorItems[i].InitWeaponSpirit(null);
                break;
            }

            RefreshAutoBtnState();
        }

        /// <summary>
        /// The payload is a worn-slot index or null. With an index, effect 2100008 plays on that
        /// slot's icon; either way the worn slots and the unworn list are both redrawn, since
        /// wearing or removing an item moves it between them.
        /// </summary>
        public void OnRefreshEquip(object data)
        {
            if (data != null)
            {
                var tra = component.equipTeam.transform.GetChild((int)data).Find("icon");
                EffectUtils.PlayEffect(2100008, tra, Vector3.zero);
            }

            RefreshEquip();
            RefreshEquips();
        }

        void OnActorAddMemberOk(object data)
        {
            // The payload is the team position that changed, used directly as an index into
            // actorItems.
            var pos = (int)data;
            actorItems[pos].RefreshActor();
            RefreshAutoBtnState();
            RefreshWeaponSpirit();
        }

        void OnActorRemoveMemberOk(object data)
        {
            var pos = (int)data;
            // Removal redraws the same things as adding, because the position's actor, weapon
            // spirit and the auto button state all depend on who is in the team.
            actorItems[pos].RefreshActor();
            RefreshAutoBtnState();
            RefreshWeaponSpirit();
        }

        // 自动穿戴
        void OnBtnAutoMerge()
        {
            // Orange or Blue sends an upgrade-all request, Green runs OnAutoPutOn, and any other
            // state does nothing.
            if (autoBtnState == CommonButtonState.Orange || autoBtnState == CommonButtonState.Blue)
            {
                BaseRequester<EquipRequester>.Ins.UpGradeAll();
            }
            else if (autoBtnState == CommonButtonState.Green)
            {
                OnAutoPutOn();
            }
        }

        /// <summary>
        /// Collects spare equipment to break down, over worn slots 0 to 7. For each slot with a
        /// worn item, every other item for that position whose base attribute is no higher than the
        /// worn one is collected. For example, with a worn value of 500, candidates at 300, 500 and
        /// 800 give 300 and 500. Slots with nothing worn are skipped entirely.
        /// </summary>
        void OnBtnDisassemble()
        {
            List<int> rolveIds = new List<int>();
            List<ItemEntity> rolveEntity = new List<ItemEntity>();
            for (int i = 0; i < 8; i++)
            {
                var equipWearItemByIdx = ManagedSingleton<BagData>.Ins.GetEquipWearItemByIdx(i);
                if (equipWearItemByIdx != null)
                {
                    BigInt baseAttr = ManagedSingleton<BagData>.Ins.GetAwakenEquipAttr(equipWearItemByIdx, false); //计算穿戴基础属性
                    List<ItemEntity> equips = ManagedSingleton<BagData>.Ins.GetPosEquipItemByIdx(i);
                    if (equips.Count > 0)
                    {
                        foreach (var item in equips)
                        {
                            // The worn item is compared by reference so it is never collected
                            // itself.
                            if (item != equipWearItemByIdx)
                            {
                                if (ManagedSingleton<BagData>.Ins.GetAwakenEquipAttr(item, false) <= baseAttr)
                                {
                                    rolveIds.Add(item.idx);
                                    rolveEntity.Add(item);
                                }

                            }

                        }
                    }

                }

            }

            // With nothing collected, a tip is shown and no request is sent.
            if (rolveIds.Count <= 0)
            {
                TipsUtils.OpenLangTips("当前没有可分解的装备");
                return;
            }

            BaseRequester<ItemRequester>.Ins.ResolveList(rolveIds);
            // The reward shown is worked out here by AwakenEquipData from the collected items,
            // right after the request is made.
            var rewards = ManagedSingleton<AwakenEquipData>.Ins.GetEquipResloveReward(rolveEntity);
            var reward = new List<CommonItemData>();
            foreach (var item in rewards)
            {
                reward.Add(new CommonItemData(item.itemId, item.count));
            }

            TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, reward);
        }

        /// <summary>
        /// Clicking an empty worn slot does nothing; a filled slot opens a tip window for that
        /// item.
        /// </summary>
        void EquipClick(int idx)
        {
            var equipInfo = ManagedSingleton<BagData>.Ins.GetEquipWearItemByIdx(idx);
            if (equipInfo == null) return;
            Singleton<WindowManager>.Ins.Open<NewEquipTipWindow>(UIRootType.PopUI, new NewEquipTipWindow.Data()
                {
                    itemData = equipInfo
                }
            );
        }

        // 自动穿戴
        public void OnAutoPutOn()
        {
            ActorInfo[] teams = ManagedSingleton<ActorData>.Ins.MainTeam;
            EquipInfo[] equipInfos = ManagedSingleton<EquipData>.Ins.GetEquipByTeamId(ManagedSingleton<ActorData>.Ins.MainTeamId);
            // Actor ids of the team as it will stand after the requests below, whether newly added
            // or already present; they are passed to FastPutOnAssistActor.
            List<int> actorIds = new List<int>();
            for (int i = 0; i < 3; i++)
            {
                if (ManagedSingleton<ActorData>.Ins.CellIsOpen(i))
                {
                    ManagedSingleton<EquipData>.Ins.GetMaxGroupByCell(i, out ActorInfo actor, out EquipInfo equip, out BigInt power);
                    //自动上阵
                    if ((actor != null && teams[i] == null) || (actor != null && actor != teams[i]))
                    {
                        BaseRequester<ActorRequester>.Ins.OnTeamAddMember(ManagedSingleton<ActorData>.Ins.MainTeamId, i, actor.db.id, false);
                        actorIds.Add(actor.db.id);
                    }
                    else
                    {
                        if (teams[i] != null)
                        {
                            actorIds.Add(teams[i].db.id);
                        }
                    }
                    //穿戴
                    if ((equip != null && equipInfos[i] == null) || (equip != null && equip != equipInfos[i]))
                    {
                        BaseRequester<EquipRequester>.Ins.EquipPutOn(equip, ManagedSingleton<ActorData>.Ins.MainTeamId);
                    }

                }
            }

            EquipInfo[] myEquipInfos = ManagedSingleton<EquipData>.Ins.GetBodyEquip();
            for (int i = 0; i < 4; i++)
            {
                // Body equipment is read from EquipData cells 3 to 6, while myEquipInfos is
                // indexed from 0, so cell i + 3 is compared with myEquipInfos[i].
                var maxEquip = ManagedSingleton<EquipData>.Ins.GetMaxEquipByCell(i + 3, out var maxPower);
                if ((maxEquip != null && myEquipInfos[i] == null) || (maxEquip != null && maxEquip != myEquipInfos[i]))
                {
                    BaseRequester<EquipRequester>.Ins.EquipPutOn(maxEquip, ManagedSingleton<ActorData>.Ins.MainTeamId);
                }

            }
            //自动上阵辅助
            ManagedSingleton<ActorData>.Ins.FastPutOnAssistActor(actorIds, ManagedSingleton<ActorData>.Ins.MainTeamId);
        }

        void OnGetOpenTeamAtrrsPop()
        {
            Singleton<WindowManager>.Ins.Open<ActorAttrInfoWindow>(UIRootType.PopUI);
        }
        
        /// <summary>
        /// The whole window's rect is registered as the main area.
        /// </summary>
        public override void OnInitArea(Dictionary<AreaType, RectTransform> areas)
        {
            areas.Add(AreaType.MainArea, RectTransform);
        }
    }
}
