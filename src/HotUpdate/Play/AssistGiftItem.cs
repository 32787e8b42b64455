/*
 * Drives one gift entry in the assist window's scroll list. SetData stores an AssistGiftDataInfo,
 * and Draw fills in the price text, the sold-out mask, the lock icon and a pooled row of
 * AssistPrizeItem children cloned from a template child. OnClick either requests a free prize or
 * starts a payment, gated by the window's assist data. Anima slides the entry to the window's
 * position for Idx - 1 and lowers Idx when the move ends. The register hooks pair a red-dot id
 * with the entry.
 */
using UnityEngine;
using SuperScrollView;
using System.Collections.Generic;
using HotUpdate.UIExtern;
using DG.Tweening;

namespace HotUpdate.Play
{
    public class AssistGiftItem : LoopListViewItem2Delegate
    {
        public AssistGiftDataInfo Item;
        AssistMainWindow win;
        public AssistGiftItemComponent component;
        public int Idx;
        GameObject prizeItem;
        /// <summary>
        /// Kept with auto-kill off so the finished sequence stays valid for the Complete and Kill
        /// done by the next Anima call.
        /// </summary>
        Sequence MoveSequence = null;
        /// <summary>
        /// Pool of prize children; Draw grows it as needed but never shrinks it, hiding the extra
        /// children instead.
        /// </summary>
        List<AssistPrizeItem> ls = new List<AssistPrizeItem>();
        public AssistGiftItem(AssistMainWindow window) {
            win = window;
        }

        public override void OnRegister()
        {
            base.OnRegister();
            // Reads Item.SubId and win.assist.TimeId, so both must be set before the list
            // registers the item; OnUnRegister builds the same id, so register and release match.
            HDManager.Ins.RegisterHD(HDManager.GetHDID(133, win.assist.TimeId, Item.SubId), component.hD.gameObject);
        }

        public override void OnUnRegister()
        {
            base.OnUnRegister();
            HDManager.Ins.ReleaseHD(HDManager.GetHDID(133, win.assist.TimeId, Item.SubId));
        }

        public override void Initialize(Transform transform)
        {
            base.Initialize(transform);
            component = new AssistGiftItemComponent(transform);
            prizeItem = component.mTransform.Find("AssistPrizeItem").gameObject;
            component.btn.OnClickEvent = OnClick;
        }

        public override void OnClear()
        {
            base.OnClear();
        }

        public override void SetData(System.Object data)
        {
            base.SetData(data);
            if (data != null)
            {
                Item = (data as AssistGiftDataInfo);
                Draw();
            }
        }

        public void Refresh()
        {
            Draw();
        }

		public void SetIdx(int idx)
		{
			Idx = idx;
		}

        public void Anima()
        {
            // Any earlier move is completed and killed first, so only one sequence drives this
            // transform at a time.
            if(MoveSequence != null){
                DoTweenUtil.Complete(MoveSequence, true);
                MoveSequence.Kill();
                MoveSequence = null;
            }
            // Example: with Idx 3 the entry moves over one second to the position for slot 2, and
            // Idx becomes 2 only when that move completes.
            var move = win.GetGiftPos(Idx - 1);
            MoveSequence = DOTween.Sequence().SetAutoKill(false);
            MoveSequence.Append(component.mTransform.transform.DOLocalMove(move, 1, false));
            MoveSequence.onComplete = () => {
                Idx -= 1;
            };
        }

        public void OnClick()
        {
            if(win.assist.CanGetPrize(Item.GroupIdx)){
                // RMB 0 means free, so the prize is claimed by request; any other amount goes
                // through SDK payment, and a false return from Pay sends a BugAssist request
                // instead.
                if(Item.RMB == 0){
                    BaseRequester<AssistRequester>.Ins.GetPrize(win.assist.TimeId, Item.SubId);
                }else{
                    if(!SDKHandler.Pay(Item.RMB, 8, Item.SubId, "", Item.name)){
                        BaseRequester<DebugRequester>.Ins.BugAssist(win.assist.TimeId, Item.SubId);
                    }
                }
            }else{
                TipsUtils.OpenTips(Lang.Ins.Get("需先完成前置档位，才可解锁"));
            }
        }

        void Draw()
        {
            win.LoadTex2d(UIAssetDefine.AtLoadAssist + Item.param[3], component.bg);
            if(Item.RMB == 0){
                component.txt.text = "<color=#de5f1c>" + Lang.Ins.Get("免费领取") + "</color>";
            }else{
                component.txt.text = string.Format("￥{0}", Item.RMB);
            }
            component.tip.text = Lang.Ins.Get("已售罄");
            GameObjectUtil.SetActive(component.txt, !Item.IsGot);
            GameObjectUtil.SetActive(component.mash, Item.IsGot);
            // Example: with four pooled children and two prizes, all four are hidden first, then
            // the first two are shown and filled while the last two stay hidden.
            for(int i = 0;i < ls.Count;i ++){
                GameObjectUtil.SetActive(ls[i].component.mTransform.gameObject, false);
            }
            var prizeData = CommonUtil.GetPrizeItemData(Item.prizeProto);
            for(int i = 0;i < prizeData.Count;i ++){
                if(ls.Count <= i){
                    var _node = GameObject.Instantiate(prizeItem, component.prize.transform);
                    var prizeitem = new AssistPrizeItem(win);
                    prizeitem.Initialize(_node.transform);
                    _node.gameObject.name = "AssistPrizeItem" + (i + 1);
                    ls.Add(prizeitem);
                }
                var item = ls[i];
                GameObjectUtil.SetActive(item.component.mTransform.gameObject, true);
                item.SetData(prizeData[i]);
                item.SetMash(Item.IsGot);
            }
            GameObjectUtil.SetActive(component.suo, !win.assist.CanGetPrize(Item.GroupIdx));
        }
    }
}
