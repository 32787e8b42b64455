/*
 * Renders one reused scroll-list cell of the role decoration window. When the window's subType is
 * 3 the cell shows a title; otherwise it shows a head, photo frame or bubble decoration. The
 * constructor must receive the window before Initialize, because InitCom already loads textures
 * through it. SetData picks which images are visible and grayed, and registers the cell's HD
 * marker with HDManager; OnClear releases the same id. A click goes through OnValueChanged(true),
 * which notifies the window, and the Title_WearOk event refreshes the bubble selection frame
 * between binds.
 */
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate.Event;
using System;
using HotUpdate.Play;


namespace HotUpdate.Play
{
    public class BaseHeadItem : LoopScrollCellItemDelegate
    {
        private Transform transform;
        S3Button button;
        private GameObject SelectedImg;
        private Image ItemBg;
        private Image HeadImg;
        private Image ProtoImg;
        private Image bubbleImg;
        private Image titleImg;
        private Image Shardow;
        private Text Name;
        private TextOutline outLine;
        private GameObject bubbleSelectedImg;  // 点击的气泡选中框
        private GameObject HDImg;

        /// <summary>
        /// File names appended to UIAssetDefine.AtLoadRoleBase to give the shadow image its
        /// unselected (UnSelec) or selected (Selec) texture.
        /// </summary>
        string UnSelec = "frame_tx_yuan.png";
        string Selec = "icon_tx_xuanzk2.png";

        /// <summary>
        /// SetData assigns InfoData when win.subType is not 3 and item when it is 3.
        /// </summary>
        private DecorationInfo InfoData;
        private RoleTitleItemPackChildItem item;

        private RoleHeadWindow win;
        /// <summary>
        /// win must be set here because Initialize calls InitCom, which loads textures through win
        /// and calls OnValueChanged.
        /// </summary>
        public BaseHeadItem(RoleHeadWindow view)
        {
            win = view;
        }
        public override void Initialize(LoopScrollCellItem cellItem, Transform transform)
        {
            base.Initialize(cellItem, transform);
            InitCom(transform);

        }

        /// <summary>
        /// Caches child components by hierarchy path. Each path must exist in the cell prefab,
        /// since Find returns null and the chained GetComponent or gameObject access then throws.
        /// </summary>
        void InitCom(Transform _transform)
        {
            transform = _transform;
            SelectedImg = transform.Find("SelectedImg").gameObject;
            ItemBg = transform.Find("Bg").GetComponent<Image>();
            HeadImg = transform.Find("Head_Img").GetComponent<Image>();
            ProtoImg = transform.Find("Proto_Img").GetComponent<Image>();
            bubbleImg = transform.Find("BubbleIcon").GetComponent<Image>();
            titleImg = transform.Find("TitleIcon").GetComponent<Image>();
            Shardow = transform.Find("Shadow").GetComponent<Image>();
            Name = transform.Find("TitleIcon/Title_Txt").GetComponent<Text>();
            outLine = transform.Find("TitleIcon/Title_Txt").GetComponent<TextOutline>();
            bubbleSelectedImg = transform.Find("SelectedBubbleImg").gameObject;
            HDImg = transform.Find("HD").gameObject;

            // Photo and bubble start hidden and the shadow gets the unselected texture until
            // SetData chooses the layout.
            GameObjectUtil.SetActive(ProtoImg, false);
            GameObjectUtil.SetActive(bubbleImg, false);
            win.LoadTex2d(UIAssetDefine.AtLoadRoleBase + UnSelec, Shardow);

            OnValueChanged(false);

            // Every click on the root S3Button goes to OnClick, which selects this cell.
            button = transform.GetComponent<S3Button>();
            button.OnClickEvent = OnClick;
        }
        #region 注册事件监听

        /// <summary>
        /// RefreshSelet is watched here and removed with the same delegate in OnUnRegister, so each
        /// watch is paired with a removal.
        /// </summary>
        public override void OnRegister()
        {
            base.OnRegister();
            EventModule.Ins.WatchEvent(EventId.Title_WearOk, RefreshSelet);
        }

        public override void OnUnRegister()
        {
            base.OnUnRegister();
            EventModule.Ins.RemoveEvent(EventId.Title_WearOk, RefreshSelet);

        }

        /// <summary>
        /// After a title is worn, on the title tab the frame shows only on the cell whose cfgId
        /// equals RoleTitleData's wear id. On other tabs only bubble cells update, showing the
        /// frame when ActState is 0; head and photo cells are left unchanged.
        /// </summary>
        void RefreshSelet()
        {
            if (win.subType == 3)
            {
                //称号头像选中框显示
                GameObjectUtil.SetActive(bubbleSelectedImg, item.cfgId == ManagedSingleton<RoleTitleData>.Ins.GetWearId());
            }
            else
            {
                //气泡头像选中框显示
                if (InfoData.type == DecorationType.Bubble)
                {
                    GameObjectUtil.SetActive(bubbleSelectedImg, InfoData.ActState == 0);
                }
            }
        }
        #endregion
        /// <summary>
        /// Each bind first clears the selection and the bubble frame, because list cells are reused
        /// and would otherwise keep the previous row's highlight.
        /// </summary>
        public override void SetData(object data)
        {
            base.SetData(data);

            OnValueChanged(false);
            GameObjectUtil.SetActive(bubbleSelectedImg, false);

            if (win.subType == 3)
            {
                // On the title tab only the title icon and the shadow are shown. The icon is
                // grayed while the title is inactive, and the name gets either its configured
                // outline color or a gray one.
                item = data as RoleTitleItemPackChildItem;
                //影藏
                GameObjectUtil.SetActive(ItemBg, false);
                GameObjectUtil.SetActive(HeadImg, false);
                GameObjectUtil.SetActive(ProtoImg, false);
                GameObjectUtil.SetActive(bubbleImg, false);
                //显示
                GameObjectUtil.SetActive(titleImg, true);
                GameObjectUtil.SetActive(Shardow, true);

                win.LoadTex2d(UIAssetDefine.AtLoadTitle + item.db.icon, titleImg);
                titleImg.Gray(!item.IsActive);

                //称号名字  称号子项item.IsActive
                if (item.IsActive)
                {
                    Name.text = Lang.Ins.DBGet(item.db.colorname);
                    outLine.ModifyOutlineColor(ColorUtil.HexToColor(item.db.OutLineColor));
                }
                else
                {
                    string grayColor = "BCBCBC";
                    string grayOutline = "5A5757";
                    // Takes the six characters at index 8 of the localized name and replaces them
                    // with BCBCBC. Replace swaps every occurrence of those characters, and
                    // Substring needs the name to be at least 14 characters long.
                    string substring = Lang.Ins.DBGet(item.db.colorname).Substring(8, 6);
                    string newStr = Lang.Ins.DBGet(item.db.colorname).Replace(substring, grayColor);
                    Name.text = newStr;
                    outLine.ModifyOutlineColor(ColorUtil.HexToColor(grayOutline));
                }


                // The title HD id is built from DecorationType.Title and cfgId exactly as in
                // OnClear, so this registration is released there.
                HDManager.Ins.RegisterHD(HDManager.GetHDID((int)DecorationType.Title, item.cfgId), HDImg);
                //称号头像选中框显示
                GameObjectUtil.SetActive(bubbleSelectedImg, item.cfgId == ManagedSingleton<RoleTitleData>.Ins.GetWearId());
            }
            else
            {
                // Each of the three independent type checks sets the visibility of all six images
                // for Head, Photo or Bubble. Photo frames load through
                // UIConfigure.SetHeadFrameIcon rather than win.LoadTex2d.
                InfoData = data as DecorationInfo;
                HDManager.Ins.RegisterHD(InfoData.HDID, HDImg);
                if (InfoData.type == DecorationType.Head)
                {
                    GameObjectUtil.SetActive(ItemBg, true);
                    GameObjectUtil.SetActive(HeadImg, true);
                    GameObjectUtil.SetActive(ProtoImg, false);
                    GameObjectUtil.SetActive(bubbleImg, false);
                    GameObjectUtil.SetActive(titleImg, false);
                    GameObjectUtil.SetActive(Shardow, false);

                    win.LoadTex2d(UIAssetDefine.AtLoadHead + InfoData.db.icon, HeadImg);
                }
                if (InfoData.type == DecorationType.Photo)
                {
                    GameObjectUtil.SetActive(ItemBg, true);
                    GameObjectUtil.SetActive(HeadImg, false);
                    GameObjectUtil.SetActive(ProtoImg, true);
                    GameObjectUtil.SetActive(bubbleImg, false);
                    GameObjectUtil.SetActive(titleImg, false);
                    GameObjectUtil.SetActive(Shardow, false);

                    UIConfigure.SetHeadFrameIcon(UIAssetDefine.AtLoadPhotoFrame + InfoData.db.icon, win, ProtoImg);
                }
                if (InfoData.type == DecorationType.Bubble)
                {
                    GameObjectUtil.SetActive(ItemBg, false);
                    GameObjectUtil.SetActive(HeadImg, false);
                    GameObjectUtil.SetActive(ProtoImg, false);
                    GameObjectUtil.SetActive(bubbleImg, true);
                    GameObjectUtil.SetActive(titleImg, false);
                    GameObjectUtil.SetActive(Shardow, true);

                    win.LoadTex2d(UIAssetDefine.AtLoadBubble + InfoData.db.icon, bubbleImg);
                    //气泡头像选中框显示
                    GameObjectUtil.SetActive(bubbleSelectedImg, InfoData.ActState == 0);
                }
                // The visible image is grayed when ActState equals UnlockState.Show;
                // OnHanderHeadGray applies the same rule to heads and photos.
                if (InfoData.type == DecorationType.Head)
                {
                    HeadImg.Gray(InfoData.ActState == (int)UnlockState.Show);
                }
                else if (InfoData.type == DecorationType.Photo)
                {
                    ProtoImg.Gray(InfoData.ActState == (int)UnlockState.Show);
                }
                else if (InfoData.type == DecorationType.Bubble)
                {
                    bubbleImg.Gray(InfoData.ActState == (int)UnlockState.Show);
                }

            }

        }

        /// <summary>
        /// If data has an HDID property, the gray rule is re-applied only when its value, parsed as
        /// an int, equals InfoData.HDID. If data is null or has no such property, it is re-applied
        /// unconditionally. Bubble cells are not regrayed here.
        /// </summary>
        private void OnHanderHeadGray(object data)
        {
            if (data != null && data.GetType().GetProperty("HDID") != null)
            {
                var val = data.GetType().GetProperty("HDID").GetValue(data, null);
                string _id = val?.ToString();
                if (_id != null && int.TryParse(_id, out int id) && id == InfoData.HDID)
                {
                    if (InfoData.type == DecorationType.Head)
                    {
                        HeadImg.Gray(InfoData.ActState == (int)UnlockState.Show);
                    }
                    else if (InfoData.type == DecorationType.Photo)
                    {
                        ProtoImg.Gray(InfoData.ActState == (int)UnlockState.Show);
                    }
                }
            }
            else
            {
                if (InfoData.type == DecorationType.Head)
                {
                    HeadImg.Gray(InfoData.ActState == (int)UnlockState.Show);
                }
                else if (InfoData.type == DecorationType.Photo)
                {
                    ProtoImg.Gray(InfoData.ActState == (int)UnlockState.Show);
                }
            }
        }

        /// <summary>
        /// Chooses a title or decoration id by win.subType and skips the release when no data of
        /// that kind has been bound.
        /// </summary>
        public override void OnClear()
        {
            base.OnClear();
            if (win.subType == 3 && item != null)
                HDManager.Ins.ReleaseHD(HDManager.GetHDID((int)DecorationType.Title, item.cfgId));
            else if (win.subType != 3 && InfoData != null)
                HDManager.Ins.ReleaseHD(InfoData.HDID);
        }
        /// <summary>
        /// false only clears the highlight; true marks this cell as chosen, informs the window and
        /// shows attributes. On the title tab the true path reads only item and passes no
        /// InfoData.
        /// </summary>
        public void OnValueChanged(bool succ)
        {
            // Returns before reading InfoData, item or the window, which is why InitCom and
            // SetData can call it before any data is bound.
            if (succ == false)
            {
                GameObjectUtil.SetActive(SelectedImg, false);
                win.LoadTex2d(UIAssetDefine.AtLoadRoleBase + UnSelec, Shardow);
                return;
            }
            else
            {
                // The square SelectedImg is used only for Head and Photo; title and bubble cells
                // show selection by switching the shadow to Selec. The subType test comes first,
                // so InfoData is not read on the title tab.
                GameObjectUtil.SetActive(SelectedImg, win.subType != 3 && (InfoData.type == DecorationType.Head || InfoData.type == DecorationType.Photo));
                if (win.subType == 3 || InfoData.type == DecorationType.Bubble)
                    win.LoadTex2d(UIAssetDefine.AtLoadRoleBase + Selec, Shardow);
                else
                    win.LoadTex2d(UIAssetDefine.AtLoadRoleBase + UnSelec, Shardow);   //阴影
            }
            // On the title tab null is passed in place of InfoData.
            win.OnShowSelecteHead(this, win.subType == 3 ? null : InfoData, item, CellIdx);
            win.ShowAtt();

            // Selecting a flagged decoration clears its HD flag both on InfoData and in
            // PhotoFrameData by type and Id, so later selections skip this call.
            if (win.subType != 3 && InfoData.IsHD == true)
            {
                InfoData.IsHD = false;
                ManagedSingleton<PhotoFrameData>.Ins.SetHD(InfoData.type, InfoData.Id, false);
            }
        }


        public void SetSelect()
        {
        }

        private void OnClick()
        {
            OnValueChanged(true);
        }

        private void OnPointerDown()
        {
        }

        private void OnPointerUp()
        {
        }

        private void OnEquipComposeOk(object data)
        {
        }



    }
}
