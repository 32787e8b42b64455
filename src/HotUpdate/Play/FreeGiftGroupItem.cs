/*
 * Shows one group cell in the free gift window's scrolling list. SetData sets the group title and
 * shows the jump button only when the group's Jump is positive. It then passes the group's Ids to
 * a nested list, whose cells are FreeGiftItem instances sharing this cell's view. Refresh
 * re-renders every nested cell, and OnClear empties the nested list.
 */
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;

namespace HotUpdate.Play
{
    public class FreeGiftGroupItem :LoopScrollCellItemDelegate
    {
        private FreeGiftGroupComponent component;
        private BaseView view;
        private FreeGiftGroupInfo groupInfo;
        private LoopScrollCellList groupList;
        public FreeGiftGroupItem(BaseView view)
        {
            this.view = view;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new FreeGiftGroupComponent(transform);
            component.goBtn.OnClickEvent = OnClickJump;
            groupList = component.scrollView.GetComponent<LoopScrollCellList>();
            // Each nested gift cell gets the parent view, which it uses to load its textures.
            groupList.SetItemLogicDelegate(() =>
            {
                return new FreeGiftItem(view);
            });
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            // Null data leaves the previous title, button and nested list untouched.
            if (data == null)
            {
                return;
            }
            this.groupInfo = data as FreeGiftGroupInfo;
            component.titleTxt.text = Singleton<Lang>.Ins.DBGet(groupInfo.Title);
            GameObjectUtil.SetActive(component.goBtn, groupInfo.Jump > 0);
            groupList.SetDataList(groupInfo.Ids);
        }

        public void Refresh()
        {
            groupList.RefreshAllItem();
        }

        private void OnClickJump()
        {
            // Guards against a click before any data has arrived and against a group with no jump
            // target.
            if (groupInfo == null || groupInfo.Jump <= 0)
            {
                return;
            }
            SystemId.Open(groupInfo.Jump);
        }

        public override void OnClear()
        {
            base.OnClear();
            groupList.Clear(true);
        }


    }
}
