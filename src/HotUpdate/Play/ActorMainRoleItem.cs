/*
 * Drives one cell in the scrolling actor list of ActorSelectWindow. SetData draws the portrait,
 * quality frame, star count and element or race icon, greys out actors the player does not own,
 * and registers component.hD with HDManager under an id built from race and actor id. Selecting an
 * owned actor shows a button that adds it to or removes it from the main team. That button is
 * locked during a shared add/remove cooldown, counted down by a frame timer, and slides in with a
 * short tween. OnBtn sends the team request and, when adding, also puts on the race's strongest
 * equipment, while OnClear stops the timer and releases the id SetData registered.
 */
using System;
using System.Linq;
using AOT;
using DG.Tweening;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class ActorMainRoleItem:LoopScrollCellItemDelegate
    {

        /// <summary>
        /// Wrapper over the cell's child widgets, built once in Initialize and reused each time
        /// SetData rebinds the cell to another actor.
        /// </summary>
        private ActorRoleItemComponent component;
        /// <summary>
        /// Window that loads every texture for this cell; SetData skips the portrait, frame and
        /// icon work when it is null.
        /// </summary>
        private ActorSelectWindow win;
        private string[] imgs;
        public ActorMainRoleItem(ActorSelectWindow window)
        {
            win = window;
        }
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new ActorRoleItemComponent(transform);
            // Clicks anywhere on the cell go to OnBtn, which then checks that the add/remove
            // button is actually showing.
            component.mTransform.GetComponent<S3Button>().OnClickEvent = OnBtn;
            imgs = new string[2] { "common_btn_shangzhen", "common_btn_xiexia" };
        }

        public override void OnClear()
        {
            base.OnClear();
            // Stops a running cooldown countdown so it does not keep writing labels into a cell
            // that is being recycled.
            Timer.Clear(OnCdTimer);
            ActorInfo proto = cellItem.Data as ActorInfo;
            // The id must be built from the same system, module, race and actor id as in SetData,
            // or the node released here is not the one that was registered.
            long _HD = HDManager.GetHDID((int)SystemId.ACTOR, (int)ActorSelectMoudleHD.actorRole, proto.db.race, proto.db.id);
            HDManager.Ins.ReleaseHD(_HD);
        }

        /// <summary>
        /// True when the actor was in the main team at the last SetData; OnBtn uses it to choose
        /// removal over adding, and it is only reassigned for owned actors.
        /// </summary>
        private bool isUp = false;
        /// <summary>
        /// Selection state after the previous OnSelectedChanged, so the slide-in plays only on a
        /// change from unselected to selected.
        /// </summary>
        private bool lastSelected = false;
        /// <summary>
        /// Seconds left of the add/remove cooldown; any positive value makes OnBtn refuse.
        /// </summary>
        private float curCdTime = 0;
        /// <summary>
        /// Cooldown length in seconds, scaled by 1000 to match the timestamps in RefreshBtnState.
        /// </summary>
        private int cd = 1;
        
        private ActorInfo actor;
        public override void SetData(object data)
        {
            base.SetData(data);
            actor = data as ActorInfo;
            // Registers this cell's hD object under an id from race and actor id; OnClear releases
            // the same id.
            long _HD = HDManager.GetHDID((int)SystemId.ACTOR, (int)ActorSelectMoudleHD.actorRole, actor.db.race, actor.db.id);
            HDManager.Ins.RegisterHD(_HD, component.hD.gameObject);
            // The object name carries the actor id, e.g. actor id 12 gives "ActorRoleItem12".
            component.mTransform.name = "ActorRoleItem" + actor.db.id;
            // A null proto marks an actor the player does not own: stars, the add/remove button
            // and the in-team marker are hidden, and the portrait and frame are greyed.
            if (actor.proto == null)
            {
                GameObjectUtil.SetActive(component.star_Grp,false);
                component.role_Ima.Gray(true);
                component.mTransform.GetComponent<Image>().Gray(true);
                GameObjectUtil.SetActive(component.roleDown_Btn.gameObject,false);
                GameObjectUtil.SetActive(component.up_Ima.gameObject,false);
            }
            else
            {
                GameObjectUtil.SetActive(component.star_Grp,true);
                component.star_Tm.text = actor.proto.Star.ToString();

                
                component.role_Ima.Gray(false);
                component.mTransform.GetComponent<Image>().Gray(false);
                
                // Main-team membership picks the button texture and the in-team marker, and sets
                // isUp for OnBtn.
                if (ManagedSingleton<ActorData>.Ins.MainTeam.Contains(actor))
                {
                    win.LoadTex2d(UIAssetDefine.AtLoadCommon + "common_btn_xiexia.png",component.roleDown_Btn,null);
                    GameObjectUtil.SetActive(component.up_Ima.gameObject,true);
                    isUp = true;
                }
                else
                {
                    GameObjectUtil.SetActive(component.up_Ima.gameObject,false);
                    win.LoadTex2d(UIAssetDefine.AtLoadCommon + "common_btn_shangzhen.png",component.roleDown_Btn,null);
                    isUp = false;
                }
            }
            if (win != null)
            {
                win.LoadTex2d(UIAssetDefine.AtLoadHead+actor.db.head,component.role_Ima);
                component.quaTxt.text = UIConfigure.GetSpriteByQua(actor.db.quality);
                win.LoadTex2d(UIAssetDefine.AtLoadCommon+UIConfigure.GetQuaSquareImg(actor.db.quality),component.mTransform.GetComponent<Image>());
                // An element value of 0 hides the icon; otherwise the window's ShowType picks the
                // element icon (ShowType 0) or the race icon (any other value).
                if (actor.db.wuxing == 0)
                {
                    GameObjectUtil.SetActive(component.ele_Ima.gameObject,false);
                }
                else
                {
                    GameObjectUtil.SetActive(component.ele_Ima.gameObject,true);
                    if (win.ShowType == 0)
                    {
                        UIConfigure.SetWuXingIcon(actor.db.wuxing,win,component.ele_Ima);
                    }
                    else
                    {
                        UIConfigure.SetRaceIcon(actor.db.race,win,component.ele_Ima);
                    }
                }
            }
        }

        private bool isPlaying;
        public override void OnSelectedChanged()
        {
            base.OnSelectedChanged();
            if (this.IsSelected)
            {
                GameObjectUtil.SetActive(component.roleSelected_Ima,true);
                ActorInfo actor = cellItem.Data as ActorInfo;
                // Only owned actors get the button. Selecting one refreshes the cooldown state and
                // sets to false the two HD nodes keyed by race and by element; the ?. skips nodes
                // that are not registered.
                if (actor.proto != null)
                {
                    RefreshBtnState();
                    long _HD = HDManager.GetHDID((int)SystemId.ACTOR, (int)ActorSelectMoudleHD.actorRole, actor.db.race,actor.db.id,(long)ActorSelectMoudleHDItemHD.go);
                    HDManager.Ins.GetHDNode(_HD)?.SetState(false);
                    long _HD2 = HDManager.GetHDID((int)SystemId.ACTOR, (int)ActorSelectMoudleHD.wuXing,actor.db.wuxing,actor.db.id,(long)ActorSelectMoudleHDItemHD.go);
                    HDManager.Ins.GetHDNode(_HD2)?.SetState(false);

                    
                    // Skips the slide-in on repeated notifications while the cell is already
                    // selected.
                    if (lastSelected != IsSelected)
                    {
                        ShowBtnAni();
                    }
                }
            }
            else
            {
                // Deselecting hides the highlight and the button, and OnBtn refuses while the
                // button is hidden.
                GameObjectUtil.SetActive(component.roleSelected_Ima,false);
                GameObjectUtil.SetActive(component.roleDown_Btn.gameObject,false);
            }

            // Recorded last so the comparison above sees the previous state.
            lastSelected = IsSelected;


        }

        /// <summary>
        /// Slides the button from y -80 to -40 over 0.3 s. The getter always returns the fixed
        /// start, so every run begins at -80. isPlaying blocks a second run and blocks OnBtn until
        /// onComplete clears it.
        /// </summary>
        private void ShowBtnAni()
        {
            if (isPlaying) return;
            isPlaying = true;
            float duration = 0.3f;
            Vector2 start = new Vector2(0, -80);
            Vector2 end = new Vector2(0, -40);
            DOTween.To(() => start, v =>
            {
                component.roleDown_Btn.GetComponent<RectTransform>().anchoredPosition = v;
            }, end, duration).onComplete = () =>
            {
                isPlaying = false;
            };
        }

        private void RefreshBtnState()
        {
            GameObjectUtil.SetActive(component.roleDown_Btn.gameObject,true);
            // Remaining cooldown in seconds is (start + cd*1000 - now) * 0.001. With start 10000,
            // cd 1 and now 10400 this is 0.6, so the button is greyed and a countdown starts. From
            // now 11000 on the result is zero or less and the label is set at once.
            curCdTime = (ManagedSingleton<ActorData>.Ins.ActorUpOrDownCDStartTime + cd * 1000 - Singleton<ServerTime>.Ins.Time) * 0.001f;
            if (curCdTime > 0)
            {
                component.roleDown_Btn.GetComponent<Image>().Gray(true);
                // The 2 here pairs with the doubled deltaTime in OnCdTimer; changing one without
                // the other changes how fast the countdown runs.
                Timer.FrameLoop(2,OnCdTimer);
            }
            else
            {
                // The label follows current team membership: the remove text when the actor is in
                // the main team, the add text otherwise.
                string txt= ManagedSingleton<ActorData>.Ins.MainTeam.Contains(actor) ?Lang.Ins.Get("卸下") : Lang.Ins.Get("上阵");
                component.roleBtn_Txt.text = txt;
                component.roleDown_Btn.GetComponent<Image>().Gray(false);
            }
        }

        private void OnCdTimer()
        {
            // Subtracts two frame times per call, so from 0.6 the label counts down until the
            // value reaches zero or less.
            curCdTime -= Time.deltaTime * 2;
            if (curCdTime <= 0)
            {
                component.roleDown_Btn.GetComponent<Image>().Gray(false);
                string txt= ManagedSingleton<ActorData>.Ins.MainTeam.Contains(actor) ?Lang.Ins.Get("卸下") : Lang.Ins.Get("上阵");
                component.roleBtn_Txt.text = txt;
                // Stops its own timer once the cooldown ends, after restoring the button colour
                // and label.
                Timer.Clear(OnCdTimer);
            }
            else
            {
                // One decimal place, e.g. 0.42 shows as "0.4s".
                component.roleBtn_Txt.text = curCdTime.ToString("F1") + "s";
            }
        }
        private void OnBtn()
        {
            ActorInfo actor = cellItem.Data as ActorInfo;
            // Refuses for unowned actors, during the cooldown, while the slide-in runs, or when
            // the button is hidden because the cell is not selected.
            if (actor.proto == null) return;
            if (curCdTime > 0) return;
            if (isPlaying) return;
            if(!component.roleDown_Btn.gameObject.activeSelf) return;
            // The slot index comes from the actor's race, so both adding and removing address the
            // slot for that race.
            int cellId= ManagedSingleton<ActorData>.Ins.GetCellIdByRace(actor.db.race);
            if (isUp)
            {
                // Counts occupied slots, treating null entries as empty. With one or fewer the
                // removal is refused with a tip, so the team cannot be emptied from here.
                int count = 0;
                foreach (ActorInfo actorTemp in ManagedSingleton<ActorData>.Ins.MainTeam)
                {
                    if (actorTemp != null)
                    {
                        count++;
                    }
                }
                if (count <= 1)
                {
                    TipsUtils.OpenTips("至少保留一个古神上阵");
                    return;
                }
                BaseRequester<ActorRequester>.Ins.OnTeamRemoveMember(ManagedSingleton<ActorData>.Ins.MainTeamId,cellId);
            }
            else
            {
                // Adding needs the race's slot to be unlocked; otherwise the click does nothing.
                bool unlock = ManagedSingleton<ActorData>.Ins.CellIsOpen(cellId);
                if(!unlock) return;
                BaseRequester<ActorRequester>.Ins.OnTeamAddMember(ManagedSingleton<ActorData>.Ins.MainTeamId, cellId, actor.proto.Id);
                
                //上阵的时候穿上该种族中最高战力的装备

                EquipInfo maxEquip = ManagedSingleton<EquipData>.Ins.GetMaxEquipByRace(actor.db.race, out BigInt value);
                // The equipment now in the team's slot for this race. The race's best equipment is
                // put on only when it exists and is a different object from this one.
                EquipInfo equip = ManagedSingleton<EquipData>.Ins.GetEquipByTeamId(ManagedSingleton<ActorData>.Ins.MainTeamId)[cellId];
                if(maxEquip != null&& maxEquip != equip) BaseRequester<EquipRequester>.Ins.EquipPutOn(maxEquip,ManagedSingleton<ActorData>.Ins.MainTeamId);
                
            }
        }
    }
}
