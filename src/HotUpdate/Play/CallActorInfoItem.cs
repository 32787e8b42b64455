/*
 * Shows one actor reward cell in the actor info popup. The constructor caches the background, head
 * and race images and wires a click that opens the common item tip for the stored item id. SetData
 * converts the incoming object to that id. Flush then maps the id through AddActorItemDB to an
 * actor and loads its quality background, head and race icon through the popup.
 */
using System;
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class CallActorInfoItem : LoopScrollCellItemDelegate
    {
        CallActorInfoPopWindow win;

        Image bg_img;
        Image icon_img;
        Image atrIcon;

        ActorInfo actorInfo;

        public Transform transform;

        S3Button actorBtn;
        private int actorItemId;

        public CallActorInfoItem(Transform t)
        {
            transform = t;
            // The popup is looked up once, when the cell is built; if it is not showing, win is
            // null and the ?. texture loads below are skipped.
            win = Singleton<WindowManager>.Ins.GetShowed<CallActorInfoPopWindow>();
            bg_img = transform.Find("atrBg").GetComponent<Image>();
            icon_img = transform.Find("icon_img").GetComponent<Image>();
            atrIcon = transform.Find("attrType").GetComponent<Image>();
            actorBtn = transform.GetComponent<S3Button>();
            actorBtn.OnClickEvent = () => { TipsUtils.OpenCommonItemPop(actorItemId); };
        }

        public override void SetData(object data)
        {
            actorItemId = Convert.ToInt32(data);
            Flush();
        }

        void Flush()
        {
            AddActorItemDB addActorItemDB = DB.Get<AddActorItemDB>(actorItemId);
            int actorId = addActorItemDB.actorId;
            
            GameObjectUtil.SetActive(transform, true);
            actorInfo = ManagedSingleton<ActorData>.Ins.GetActorByActorId(actorId);
            win?.LoadTex2d(UIAssetDefine.AtLoadCommon +
                           UIConfigure.GetQuaSquareImg(actorInfo.db.quality), bg_img);
            win?.LoadTex2d(UIAssetDefine.AtLoadHead + actorInfo.db.head, icon_img);
            UIConfigure.SetRaceIcon(actorInfo.db.race, win, atrIcon);
        }
    }
}
