/*
 * Drives one equipment slot: it finds its child widgets by fixed path, draws the bound EquipInfo
 * in Refresh, and redraws itself when equipment events name its id. InitCom does the binding for
 * both uses, as a list cell through Initialize or as a row child through the Transform
 * constructor. Selecting the slot's toggle shows the selected mark and passes the equipment id to
 * EquipWindow. Pressing and releasing squash and restore the slot with a tween that OnClear stops.
 * OnRegister and OnUnRegister must use the same bound info so the same HD id is released.
 */
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UIExtern;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class EquipItem : LoopScrollCellItemDelegate
    {
        private Transform transform;
        private ToggleEX toggle;
        private Image ItemIcon_ima, ItemUse_Ima, CanUp_Ima, CanMerge_Ima;
        private ProcessBar ProcessBar;
        private GameObject starGrp, Selected_Ima;
        private Text Pro_Txt, Star_Txt, Lv_Txt, Qua_Txt;
        private GameObject InfoGrp;
        private Image ItemBg_Ima;
        private EquipWindow win;
        private GameObject HD;
        private EquipInfo equipInfo;
        /// <summary>
        /// SetAutoKill(false) keeps the finished tween alive, so it is held here until the next
        /// press or release or OnClear kills it.
        /// </summary>
        private Tweener tweener;

        /// <summary>
        /// Used with Initialize, which does the widget binding instead.
        /// </summary>
        public EquipItem()
        {
        }

        public EquipItem(Transform transform)
        {
            InitCom(transform);
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            InitCom(transform);
        }

        private void InitCom(Transform transform)
        {
            this.transform = transform;
            ItemBg_Ima = transform.Find("ItemBg_Ima").GetComponent<Image>();
            InfoGrp = transform.Find("Info_Grp").gameObject;
            ItemIcon_ima = transform.Find("ItemIcon_ima").GetComponent<Image>();
            Selected_Ima = transform.Find("Selected_Ima").gameObject;
            ItemUse_Ima = transform.Find("Info_Grp/ItemUse_Ima").GetComponent<Image>();
            CanUp_Ima = transform.Find("Info_Grp/CanUp_Ima").GetComponent<Image>();
            CanMerge_Ima = transform.Find("Info_Grp/CanMerge_Ima").GetComponent<Image>();
            ProcessBar = transform.Find("Info_Grp/MatPro_Grp").GetComponent<ProcessBar>();
            Lv_Txt = transform.Find("Info_Grp/LvGrp/Lv_Txt").GetComponent<Text>();
            starGrp = transform.Find("Info_Grp/StarGrp").gameObject;
            Star_Txt = transform.Find("Info_Grp/StarGrp/Star_Txt").GetComponent<Text>();
            Qua_Txt = transform.Find("Qua_Txt").GetComponent<Text>();
            Pro_Txt = transform.Find("Info_Grp/MatPro_Grp/Pro_Txt").GetComponent<Text>();
            HD = transform.Find("HD").gameObject;
            win = Singleton<WindowManager>.Ins.GetShowed<EquipWindow>();
            toggle = this.transform.GetComponent<ToggleEX>();
            toggle.OnValueChangeEvent = OnValueChanged;
            // Joins the window's toggle group, so selecting one slot turns the others off.
            toggle.group = win.toggleGroup;
            toggle.OnClickDownEvent = OnPointerDown;
            toggle.OnClickUpEvent = OnPointerUp;
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            equipInfo  = data as EquipInfo;
            Refresh();
        }

        public override void OnClear()
        {
            base.OnClear();
            if (tweener != null)
            {
                tweener.Kill();
                tweener = null;
            }
        }

        public override void OnRegister()
        {
            // An empty slot of a row (null) watches nothing, and OnUnRegister releases nothing.
            if (equipInfo == null) return;
            Singleton<EventModule>.Ins.WatchEvent(EventId.Equip_Compose_OK, OnEquipComposeOk);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Equip_LvUp_OK, OnRefresh);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Equip_Strength_OK, OnRefresh);
            // Bound to the parameterless Refresh, so every registered slot redraws on any put-on
            // event; the other events go through filters that check the payload id.
            Singleton<EventModule>.Ins.WatchEvent(EventId.Equip_PutOn_OK, Refresh);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Equip_TakeOff_OK, OnRefresh);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Equip_Active, OnRefresh);
            // The id is built from 30, the slot cell and the equipment id; OnUnRegister must
            // rebuild exactly this value to release it.
            Singleton<HDManager>.Ins.RegisterHD(HDManager.GetHDID(30,equipInfo.cell,equipInfo.db.id),HD);
        }

        public override void OnUnRegister()
        {
            if (equipInfo == null) return;
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Equip_Compose_OK, OnEquipComposeOk);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Equip_LvUp_OK, OnRefresh);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Equip_Strength_OK, OnRefresh);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Equip_PutOn_OK, Refresh);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Equip_TakeOff_OK, OnRefresh);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Equip_Active, OnRefresh);
            Singleton<HDManager>.Ins.ReleaseHD(HDManager.GetHDID(30,equipInfo.cell, equipInfo.db.id));
        }

        private void Refresh()
        {
            
            // A missing info or a missing db row hides the whole slot.
            if (equipInfo?.db == null)
            {
                GameObjectUtil.SetActive(transform.gameObject, false);
                return;
            }
            else
            {
                GameObjectUtil.SetActive(transform.gameObject, true);
            }

            // The hide branch above returns early, so db is non-null from here on.
            win?.LoadTex2d(UIAssetDefine.AtLoadItem + equipInfo.db.icon, ItemIcon_ima);
            win?.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetQuaSquareImg(equipInfo.db.quality), ItemBg_Ima);

            Qua_Txt.text = UIConfigure.NumToSprite(equipInfo.db.jieLevel,equipInfo.db.quality);
            // Level 0 draws the slot grayed, with the quality text and info group hidden, and
            // stops before any material counts are read.
            GameObjectUtil.SetActive(Qua_Txt, equipInfo.lv != 0);
            if (equipInfo.lv == 0)
            {
                GameObjectUtil.SetActive(InfoGrp, false);
                ItemIcon_ima.Gray(true);
                ItemBg_Ima.Gray(true);
                return;
            }

            GameObjectUtil.SetActive(InfoGrp, true);
            ItemIcon_ima.Gray(false);
            ItemBg_Ima.Gray(false);
            var needMatNum = ManagedSingleton<EquipData>.Ins.GetNeedMatNum(equipInfo);
            var haveCanUp = false;
            // CanUp shows only below maxLevel with enough upgrade materials. Otherwise haveCanUp
            // is set and CanMerge is decided below. Since that check needs the same material
            // count, CanMerge can light only at maxLevel with a nonzero targetId: for example,
            // level 5 of 10 with 3 of 4 materials shows neither icon.
            if (equipInfo.lv < equipInfo.db.maxLevel)
            {
                if (ManagedSingleton<BagData>.Ins.GetBagItemCount(equipInfo.upgradeCostId) >= needMatNum)
                {
                    GameObjectUtil.SetActive(CanUp_Ima.gameObject, true);
                    // CanUp and CanMerge are never shown together.
                    GameObjectUtil.SetActive(CanMerge_Ima.gameObject, false);
                }
                else
                {
                    GameObjectUtil.SetActive(CanUp_Ima.gameObject, false);
                    haveCanUp = true;
                }
            }
            else
            {
                GameObjectUtil.SetActive(CanUp_Ima.gameObject, false);
                haveCanUp = true;
            }

            if (haveCanUp)
            {
                if (equipInfo.db.targetId != 0 && ManagedSingleton<BagData>.Ins.GetBagItemCount(equipInfo.upgradeCostId) >= needMatNum)
                {
                    GameObjectUtil.SetActive(CanMerge_Ima.gameObject, true);
                }
                else
                {
                    GameObjectUtil.SetActive(CanMerge_Ima.gameObject, false);
                }
            }
            
            var cur = ManagedSingleton<ActorData>.Ins.MainTeamId;
            // Put-on state is checked against the main team only.
            if (equipInfo.IsPutOn(cur))
            {
                GameObjectUtil.SetActive(ItemUse_Ima.gameObject, true);
            }
            else
            {
                GameObjectUtil.SetActive(ItemUse_Ima.gameObject, false);
            }

            if (equipInfo.strength == 0)
            {
                GameObjectUtil.SetActive(starGrp, false);
            }
            else
            {
                GameObjectUtil.SetActive(starGrp, true);
                Star_Txt.text = "+" + equipInfo.strength;
            }

            Lv_Txt.text = equipInfo.lv.ToString();
            var needNum = ManagedSingleton<EquipData>.Ins.GetNeedMatNum(equipInfo);
            // Cast to float before dividing: 3 held of 4 needed gives 0.75 and the text "3/4"; a
            // needNum of 0 yields infinity or NaN rather than an exception.
            var process = (float)ManagedSingleton<BagData>.Ins.GetBagItemCount(equipInfo.upgradeCostId) / needNum;
            ProcessBar.SetProcess(process);
            Pro_Txt.text = ManagedSingleton<BagData>.Ins.GetBagItemCount(equipInfo.upgradeCostId) + "/" + needNum;
            
        }

        private void OnValueChanged(bool succ)
        {
            if (!succ)
            {
                GameObjectUtil.SetActive(Selected_Ima, false);
                return;
            }

            GameObjectUtil.SetActive(Selected_Ima, true);
            // Only a toggle turning on notifies the window; turning off just hides the mark.
            win.OnEquipItemChange(equipInfo.db.id);
        }

        public void SetSelect ()
        {
            // Forcing the toggle off first makes the following set to true a real change even when
            // it was already on, so the on handler runs again.
            if (toggle.isOn)
            {
                toggle.isOn = false;
            }

            toggle.isOn = true;
        }

        public int GetEquipId()
        {
            return equipInfo.db.id;
        }

        private void OnPointerDown()
        {
            // Stops a press or release tween still in progress so two scale tweens never run on
            // the transform at once.
            if (tweener != null && tweener.active)
            {
                tweener.Kill();
                tweener = null;
            }

            // Squashes to 0.9 by 1.1 over 0.25 s; OnPointerUp returns to 1 over 0.15 s.
            tweener = transform.DOScale(new Vector3(0.9f, 1.1f, 1), 0.25f).SetAutoKill(false);
        }

        private void OnPointerUp()
        {
            if (tweener != null && tweener.active)
            {
                tweener.Kill();
                tweener = null;
            }

            tweener = transform.DOScale(new Vector3(1f, 1f, 1f), 0.15f).SetAutoKill(false);
        }
        
        private void OnEquipComposeOk(object data)
        {
            var id = (int)data;
            // Both checks run, so a slot whose targetId is the composed id redraws, and the
            // composed slot itself redraws and plays the effect.
            if (equipInfo.db.targetId == id)
            {
                Refresh();
            }

            if (equipInfo.db.id == id)
            {
                Refresh();
                EffectUtils.PlayEffect(2100002, transform);
            }
        }

        private void OnRefresh(object data)
        {
            // The payload must be an int equipment id; the cast throws on any other boxed type.
            var itemId = (int)data;
            if (equipInfo.db.id == itemId)
            {
                Refresh();
            }
        }
    }
}
