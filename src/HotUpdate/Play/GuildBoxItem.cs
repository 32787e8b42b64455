/*
 * A scroll-list cell that shows one element icon. It caches the cell's Image on initialization,
 * and each data binding loads the matching texture through the owning view.
 */
using HotUpdate.UI;
using HotUpdate.UIExtern;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class GuildBoxItem : LoopScrollCellItemDelegate
    {
        private Image icon;
        private BaseView view;
        private readonly string baguaIcon = "icon_mpxt_bagua.png";

        public GuildBoxItem(BaseView view)
        {
            this.view = view;
        }

        public override void Initialize(LoopScrollCellItem item, UnityEngine.Transform transform)
        {
            base.Initialize(item, transform);
            icon = transform.GetComponent<Image>();
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            var index = (int)data;
            // The data is boxed as an element index: the Bagua value maps to the fixed bagua icon,
            // and any other index goes through UIConfigure.GetWuXingIcon.
            view.LoadTex2d($"{UIAssetDefine.AtLoadCommon}{(index == (int)Element.Bagua ? baguaIcon : UIConfigure.GetWuXingIcon(index))}", icon);
        }
    }
}
