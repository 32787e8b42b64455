/*
 * Draws one member icon in the stronghold faction list. Initialize finds the root Image and the
 * child Head Image. SetData loads the hero's head and a background chosen by relation: one asset
 * for the local player, another for the player's guild, a third for anyone else.
 */
using Proto;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate
{
    /// <summary>
    /// 据点战-门派对战信息
    /// </summary>
    internal class StrongholdFactionItem : UIExtern.LoopScrollCellItemDelegate
    {
        private UI.BaseView view;
        private HeroProfileProto proto;
        private Image bg;
        private Image head;
        
        public StrongholdFactionItem(UI.BaseView view)
        {
            this.view = view;
        }
        
        public override void Initialize(UIExtern.LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            bg = transform.GetComponent<Image>();
            // Needs a child named Head; without it, Find returns null and GetComponent throws.
            head = transform.Find("Head").GetComponent<Image>();
        }
        
        public override void SetData(object data)
        {
            base.SetData(data);
            proto = data as HeroProfileProto;
            // The profile is passed to StrongholdData before the icons are drawn.
            ManagedSingleton<Play.StrongholdData>.Ins.UpdateHeroInfo(proto);
            view.LoadTex2d(Play.UIConfigure.GetHeadIcon(proto.HeadID), head);
            bool isGuildTransfer = ManagedSingleton<Play.GuildInfoData>.Ins.ID.IsSame(proto.Gid);
            string asset = Play.Extensions.IsSame(Play.GlobalModule.SelfData.HeroId, proto.Id) ? "icon_jdz_41.png" : (isGuildTransfer ? "icon_jdz_56.png" : "icon_jdz_42.png");
            view.LoadTex2d(Play.UIAssetDefine.AtLoadStronghold + asset, bg);
        }
    }
}
