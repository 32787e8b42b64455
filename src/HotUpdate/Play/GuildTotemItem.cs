/*
 * Shows one totem choice in the guild creation list. SetData takes a GangtotemDB and draws its
 * flag and logo inside the cell's Group child. When data is not a GangtotemDB, it hides Group and
 * sets TotemId to 0. SetScale resizes only Group.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    public class GuildTotemItem : LoopScrollCellItemDelegate
    {
        private Transform transform;
        private Image totem;
        private Image logo;

        private int totemId;
        GuildCreateView view;
        public int TotemId => totemId;
        public GuildTotemItem(GuildCreateView view)
        {
            this.view = view;
        }
        public override void Initialize(LoopScrollCellItem item, Transform trans)
        {
            base.Initialize(item, trans);
            // The transform field holds Group rather than the cell root, so showing, hiding and
            // scaling all act on Group.
            transform = trans.Find("Group").transform;
            totem = transform.Find("Totem").GetComponent<Image>();
            logo = transform.Find("Totem/Logo").GetComponent<Image>();
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            var totemCfg = data as GangtotemDB;
            if (totemCfg != null)
            {
                totemId = totemCfg.id;
                GameObjectUtil.SetActive(transform.gameObject, true);
                view.LoadTex2d(UIAssetDefine.AtLoadGuild + totemCfg.flag, totem);
                view.LoadTex2d(UIAssetDefine.AtLoadGuild + totemCfg.icon, logo);
            }
            else
            {
                totemId = 0;
                GameObjectUtil.SetActive(transform.gameObject, false);
            }

        }

        public void SetScale(Vector3 scale)
        {
            transform.localScale = scale;
        }
    }
}
