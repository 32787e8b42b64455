/*
 * Base logic for one recycled cell of a LoopScrollCellList of FriendInfo rows. Initialize runs
 * once per cell and calls FindComponent, BindBtn and OnInit in that order, so an override can rely
 * on its base's references being found before buttons are bound. SetData then swaps in a
 * FriendInfo and calls Refresh. Refresh draws the head icon and frame, the name with its awaken
 * title, the main dungeon layer and wave, and the worn title. OnClear calls OnClean before the
 * base clear, so subclasses release their own state first.
 */
using AOT;
using HotUpdate.UI;
using HotUpdate.UIExtern;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class FriendItem : LoopScrollCellItemDelegate
    {
        /// <summary>
        /// Used to load textures for this cell's images. Subclass constructors pass their own
        /// window type.
        /// </summary>
        protected BaseWindow window;

        protected S3Button head_btn;
        protected Image head_frame_img;
        protected Image head_icon_img;
        private Text name_txt;
        private Text layer_txt;

        /// <summary>
        /// Set by SetData with an as cast, so it is null when the data is not a FriendInfo.
        /// </summary>
        protected FriendInfo info;

        private Image TitleIcon;
        private Text titleTxt;

        public FriendItem(BaseWindow window)
        {
            this.window = window;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            FindComponent(transform);
            BindBtn();
            OnInit();
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            info = data as FriendInfo;
            Refresh();
        }

        public override void OnClear()
        {
            OnClean();
            base.OnClear();
        }

        protected virtual void OnInit()
        {

        }

        protected virtual void OnClean()
        {

        }

        protected virtual void FindComponent(Transform trans)
        {
            head_btn = trans.Find("head_btn").GetComponent<S3Button>();
            head_frame_img = head_btn.transform.Find("head_frame_img").GetComponent<Image>();
            head_icon_img = head_btn.transform.Find("head_icon_img").GetComponent<Image>();
            // These paths start at the row root but point into head_btn's children.
            TitleIcon = trans.Find("head_btn/title").GetComponent<Image>();
            titleTxt = trans.Find("head_btn/title/titleTxt").GetComponent<Text>();
            name_txt = trans.Find("name_txt").GetComponent<Text>();
            layer_txt = trans.Find("layer_txt").GetComponent<Text>();
        }

        /// <summary>
        /// A WearTitle of 0 hides the title icon. Any other value is looked up in TitleDB, which
        /// gives the icon path, the localized name and the hex outline color. The icon is shown
        /// again every time, because a reused cell may have hidden it.
        /// </summary>
        public void DrawTitle()
        {
            if (info.WearTitle != 0)
            {
                GameObjectUtil.SetActive(TitleIcon, true);
                TitleDB titleDB = DB.Get<TitleDB>(info.WearTitle);
                window.LoadTex2d(UIAssetDefine.AtLoadTitle + titleDB.icon, TitleIcon);
                titleTxt.text = Singleton<Lang>.Ins.DBGet(titleDB.colorname);
                titleTxt.GetComponent<TextOutline>().ModifyOutlineColor(ColorUtil.HexToColor(titleDB.OutLineColor));
            }
            else
            {
                GameObjectUtil.SetActive(TitleIcon, false);
            }
        }

        protected virtual void Refresh()
        {
            window.LoadTex2d(UIConfigure.GetHeadIcon(info.headId), head_icon_img);
            UIConfigure.SetHeadFrameIcon(info.frameId, window, head_frame_img);
            // Two spaces separate the player name from the awaken title name.
            name_txt.text =
                info.name + "  " +
                UIConfigure.GetAwakenTitleName(info.awaken);
            layer_txt.text = Singleton<Lang>.Ins.Get("关卡：{0}-{1}", info.mainDungeonLayer, info.mainDungeonWave);
            DrawTitle();
        }

        /// <summary>
        /// Sends a removal request for this row's hero. FriendNormalItem passes it as the confirm
        /// callback of its blacklist pop-up.
        /// </summary>
        protected virtual void RemoveBlackList()
        {
            BaseRequester<FriendRequester>.Ins.Remove(info.heroId);
        }

        protected virtual void BindBtn()
        {
            // The handler is virtual and empty here, so a head click does nothing unless a
            // subclass overrides OnBtnHeadIcon.
            head_btn.OnClickEvent = OnBtnHeadIcon;
        }

        protected virtual void OnBtnHeadIcon()
        {

        }
    }
}
