/*
 * Wraps one race's block in the unit picker: a race icon and a NormalLoopScrollCellList. The list
 * builds a StrongholdRaceActorItem for each cell through the factory delegate. A cell click is
 * reduced to that cell's ActorInfo and passed to the callback given at construction, and
 * SetUnSelected clears the list's selection.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using HotUpdate.Play;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using System.Collections.Generic;
using Google.Protobuf.Collections;
using Proto;
namespace HotUpdate
{
    public class StrongholdRaceItem
    {
        StrongholdRaceItemComponent component;
        NormalLoopScrollCellList loopList;
        BaseView view;
        Action<ActorInfo> clickAction;
        public StrongholdRaceItem(BaseView view, Transform transform , Action<ActorInfo> clickAction)
        {
            this.view = view;
            this.clickAction = clickAction;
            component = new StrongholdRaceItemComponent(transform);

            loopList = component.group.GetComponent<NormalLoopScrollCellList>();
            loopList.SetItemLogicDelegate(() => { return new StrongholdRaceActorItem(view); });
            loopList.SetItemClickCallback(OnClick);
        }

        public void SetData(List<ActorInfo> actors, int race)
        {
            view.LoadTex2d(UIAssetDefine.AtLoadCommon + UIConfigure.GetRaceIcon(race), component.icon);
            
            // The ActorInfo list becomes the cells' data, and each cell casts it back in its own
            // SetData.
            loopList.SetDataList(actors);
        }
        void OnClick(LoopScrollCellItem item)
        {
            clickAction?.Invoke(item.Data as ActorInfo);
        }

        public void SetUnSelected()
        {
            loopList.SetUnSelected();
        }
    }
}
