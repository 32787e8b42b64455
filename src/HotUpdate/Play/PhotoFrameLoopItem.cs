/*
 * Photo-frame cell. SetData loads the frame's icon from the chat photo folder into the cell's own
 * Image, and OnSelectedChanged shows the "img" child only while the cell is selected.
 */
using AOT;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class PhotoFrameLoopItem : LoopScrollCellItemDelegate
    {


        private Image image;

        private GameObject selectedImg;

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            image = transform.GetComponent<Image>();
            selectedImg = transform.Find("img").gameObject;

        }

        public override void SetData(object data)
        {

            base.SetData(data);
            PhotoFrameDB p = (PhotoFrameDB)data;
            
            // The load goes through the currently shown ChatFaceWindow, so that window must be
            // open when cells are filled.
            Singleton<WindowManager>.Ins.GetShowed<ChatFaceWindow>().LoadTex2d(UIAssetDefine.AtLoadChat + "/photo/" + p.icon,image);
        }

        public override void OnSelectedChanged()
        {
            selectedImg.SetActive(IsSelected);
        }
    }
}
