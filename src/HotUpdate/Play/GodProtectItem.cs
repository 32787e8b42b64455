/*
 * Drives two kinds of recycled scroll-list cells for the god-protect screens. GodProtectItem is
 * built with an owning view and an optional click callback. Initialize wraps the cell transform
 * once. After that, each SetData call receives an int id, looks up its info in the
 * GodProtectAbsData singleton, and repaints the background, icon, lock, worn and HD markers,
 * greying the art when the entry is inactive. GodProtectPopItem receives a quality level and shows
 * only levels above 2. It highlights the level equal to the popup window's current quality and
 * forwards clicks on other levels to the window's ChooseQua.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play
{
    public class GodProtectItem : LoopScrollCellItemDelegate
    {
        /// <summary>
        /// Wrapper over the cell's child objects, created in Initialize; SetData and SetScale need
        /// Initialize to have run first.
        /// </summary>
        private GodProtectItemComponent component;
        private HotUpdate.UI.BaseView   win;
        private GodProtectInfo info;

        public int Id { get; private set; }

        /// <summary>
        /// Public, so an owner can replace the callback after construction; the click handler reads
        /// it at click time, so a later assignment takes effect.
        /// </summary>
        public System.Action<GodProtectItem> OnClick;

        public GodProtectItem(HotUpdate.UI.BaseView window , System.Action<GodProtectItem> onClick = null)
        {
            win = window;
            OnClick = onClick;
        }

        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new GodProtectItemComponent(transform);
            // The closure captures this item, so the callback sees whichever id the last SetData
            // call set, even as the cell is reused for other rows.
            component.qua_Ima.OnClickEvent = () =>
            {
                if(OnClick != null)
                {
                    OnClick(this);
                }
            };
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            Id   = (int)data;
            info = ManagedSingleton<GodProtectAbsData>.Ins.GetInfo(Id);

            // Unknown id: the cell keeps a generic name and hides its whole group, so art from a
            // previous row is not left visible.
            if (info == null)
            {
                component.mTransform.name = "GodProtectItem";
                GameObjectUtil.SetActive(component.group, false);
                return;
            }
            // Gives each filled cell a per-id hierarchy name, e.g. id 12 gives GodProtectItem12.
            component.mTransform.name = "GodProtectItem" + Id;
            win.LoadTex2d(UIAssetDefine.AtLoadGodProtect + UIConfigure.GetGodProtectWuXingBg(info.GodProtectDB.wuxing), component.qua_Ima.image);
            component.qua_Ima.image.Gray(!info.IsActive);
           
            win.LoadTex2d(UIAssetDefine.AtLoadGodProtect + info.GodProtectDB.itemicon , component.icon);
            component.icon.Gray(!info.IsActive);
            GameObjectUtil.SetActive(component.group.gameObject,true);
            GameObjectUtil.SetActive(component.lockIcon, !info.IsActive);
            // The worn marker shows when CheckTogether is true for the singleton's current TeamId
            // and this id.
            GameObjectUtil.SetActive(component.putOnIcon, ManagedSingleton<GodProtectAbsData>.Ins.CheckTogether(ManagedSingleton<GodProtectAbsData>.Ins.TeamId, Id));
            GameObjectUtil.SetActive(component.hD, ManagedSingleton<GodProtectAbsData>.Ins.CheckHD(info));
        }

        public void SetScale(Vector3 scale)
        {
            // Skips the write when the scale already matches.
            if(scale == component.group.transform.localScale)
            {
                return;
            }

            component.group.transform.localScale = scale;
        }
    }


    public class GodProtectPopItem : LoopScrollCellItemDelegate
    {
        private Transform transform;
        private Text      QuaTxt;
        private Image     Arr;
        private Image     bgImage;
        GodProtectPopWindow win;
        private int level;
        public GodProtectPopItem(GodProtectPopWindow win)
        {
            this.win = win;
        }
        
        public override void Initialize(LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            this.transform = transform;
            bgImage = transform.Find("bg").GetComponent<Image>();
            QuaTxt = transform.Find("Qua_Txt").GetComponent<Text>();
            Arr = transform.Find("Arr").GetComponent<Image>();

            transform.GetComponent<S3Button>().OnClickEvent = Onclick;
        }

        private void Onclick()
        {
            // Clicking the level that is already selected does nothing, so ChooseQua runs only on
            // a real change.
            if (win.Qua == level)
            {
                return;
            }

            win.ChooseQua(level);
        }

        public override void SetData(object data)
        {
            GameObjectUtil.SetActive(transform, true);
            level = (int)data;
            // Levels 0 to 2 hide the cell: data 3 shows its label, while data 2 hides it.
            if (level>2)
            {
                QuaTxt.text = UIConfigure.GetSpriteByQua(level);
                GameObjectUtil.SetActive(bgImage, win.Qua == level);
                GameObjectUtil.SetActive(Arr , win.Qua == level);
            }
            else
            {
                GameObjectUtil.SetActive(transform, false);
            }
        }

    }
}
