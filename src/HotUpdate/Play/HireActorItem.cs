/*
 * Drives one cell of a recycled scroll list that shows a candidate actor for a hire slot. SetData
 * fills the quality, star and level labels, loads a model preview and subscribes to hire result
 * events. OnClear unsubscribes and returns the preview unit to the factory pool. The hire button
 * stays hidden until the cell is selected; Refresh then picks the button art and label by
 * comparing this actor with the owning window's HireInfo. A click sends either a cancel or a set
 * request, and a set also prompts for a platform message subscription whose acceptance is reported
 * to the server.
 */
using AOT;
using DG.Tweening;
using HotUpdate.Event;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class HireActorItem : LoopScrollCellItemDelegate
    {
        /// <summary>
        /// Built from the cell transform in Initialize; every other method assumes Initialize has
        /// already run.
        /// </summary>
        private HireActorItemComponent component;
        private UIUnit unit;
        private int hireId;
        private ActorInfo actor;
        /// <summary>
        /// Supplies HireInfo, the slot being edited, and texture loading; Refresh and OnBtnClick
        /// read it on every call, so they follow the window's current slot.
        /// </summary>
        private HireSelectWindow win;
        /// <summary>
        /// Button art indexed by Refresh: entry 1 when this actor is the one hired in the window's
        /// slot, entry 0 otherwise.
        /// </summary>
        private string[] imgs;

        private Tweener tweener;

        public HireActorItem(HireSelectWindow window)
        {
            this.win = window;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);

            component = new HireActorItemComponent(transform);
            component.hireBtn.OnClickEvent = OnBtnClick;

            imgs = new string[] { "common_btn_shangzhen.png", "common_btn_xiexia.png" };
        }

        /// <summary>
        /// Unsubscribes first so a recycled cell stops reacting to hire events, then releases the
        /// preview unit and hands it back to UnitFactory; nulling unit makes the next LoadModel
        /// take a fresh one.
        /// </summary>
        public override void OnClear()
        {
            base.OnClear();

            OnUnRegister();

            if (unit != null)
            {
                unit.Release();
                Singleton<UnitFactory>.Ins.Recover(unit);
                unit = null;
            }

            if (tweener != null)
            {
                tweener.Kill();
                tweener = null;
            }
        }

        public void SetActive(bool state)
        {
            GameObjectUtil.SetActive(component.mTransform, state);
        }

        /// <summary>
        /// data must be an ActorInfo, or actor becomes null and the next line throws. The button is
        /// hidden because a freshly bound cell is not selected yet; OnSelectedChanged reveals it.
        /// </summary>
        public override void SetData(object data)
        {
            actor = data as ActorInfo;
            component.mTransform.name = "HireActorItem" + actor.db.id.ToString();
            LoadModel(actor.db.asset);
            component.quaTxt.text = UIConfigure.GetSpriteByQua(actor.db.quality);
            component.starTxt.text = string.Format("{0}", actor.proto.Star);
            component.lvTxt.text = string.Format("{0}", actor.proto.Level);

            GameObjectUtil.SetActive(component.hireBtn.gameObject, false);

            OnRegister();
        }

        public override void OnRegister()
        {
            base.OnRegister();

            Singleton<EventModule>.Ins.WatchEvent(EventId.Hire_Set_Ok, Refresh);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Hire_Cancel_Ok, Refresh);
        }

        public override void OnUnRegister()
        {
            base.OnUnRegister();

            Singleton<EventModule>.Ins.RemoveEvent(EventId.Hire_Set_Ok, Refresh);
            Singleton<EventModule>.Ins.RemoveEvent(EventId.Hire_Cancel_Ok, Refresh);
        }

        /// <summary>
        /// Uses the same test as OnBtnClick: the slot is hired and holds this actor. Example:
        /// isHired true and actorId 5 gives imgs[1] for actor 5, but imgs[0] for actor 6.
        /// </summary>
        private void Refresh()
        {
            if (win.HireInfo.isHired && actor.db.id == win.HireInfo.actorId)
            {
                win.LoadTex2d(UIAssetDefine.AtLoadCommon + imgs[1], component.hireBtn.GetComponent<Image>());
                component.hireTxt.text = Singleton<Lang>.Ins.Get("卸下");
            }
            else
            {
                win.LoadTex2d(UIAssetDefine.AtLoadCommon + imgs[0], component.hireBtn.GetComponent<Image>());
                component.hireTxt.text = Singleton<Lang>.Ins.Get("上阵");
            }
        }

        public override void OnSelectedChanged()
        {
            base.OnSelectedChanged();
            if (IsSelected)
            {
                GameObjectUtil.SetActive(component.hireBtn.gameObject, true);
                Refresh();
            }
            else
            {
                GameObjectUtil.SetActive(component.hireBtn.gameObject, false);
            }
        }

        /// <summary>
        /// An existing unit only swaps its model, so the parent and position set on first creation
        /// carry over to the new actor; otherwise a UIUnit is taken from the factory, parented
        /// under modelParent and offset before it is shown.
        /// </summary>
        private void LoadModel(int asset)
        {
            if (unit != null)
            {
                unit.LoadHeroModel(asset);
                return;
            }

            unit = Singleton<UnitFactory>.Ins.Take<UIUnit>(2);
            unit.SetParent(component.modelParent.transform);
            unit.LoadHeroModel(asset);
            unit.doShow = true;
            unit.Body.SetPostion(new Vector3(0, -300f, -200f));
            unit.Body.SetActive(true);
        }

        /// <summary>
        /// The subscription prompt runs right after the set request is sent, without waiting for
        /// the server's reply. RemindSet(2) is sent only when the result holds subId with true;
        /// false logs an error, a missing key does nothing, and the second callback logs the same
        /// error.
        /// </summary>
        private void OnBtnClick()
        {
            if (win.HireInfo.isHired && actor.db.id == win.HireInfo.actorId)
            {
                BaseRequester<HireRequester>.Ins.OnHireCancel(win.HireInfo.id);
            }
            else
            {
                BaseRequester<HireRequester>.Ins.OnHireSet(win.HireInfo.id, actor.db.id);

                string subId;
                if (GameDefine.wxSubIds.TryGetValue("wxsub2", out subId))
                {
                    PlatformAPI.SubscribeMessage(subId, delegate (Dictionary<string, bool> result)
                    {
                        if (result.ContainsKey(subId))
                        {
                            if (result[subId])
                            {
                                BaseRequester<RemindRequester>.Ins.RemindSet(2);
                            }
                            else
                            {
                                LogUtil.LogError("修炼订阅消息失败：用户未同意");
                            }
                        }
                    }, delegate ()
                    {
                        LogUtil.LogError("修炼订阅消息失败：用户未同意");
                    });
                }
            }
        }

        public override void OnClickUp()
        {
            base.OnClickUp();
        }

        public override void OnClickDown()
        {
            base.OnClickDown();
        }
    }
}
