/*
 * Fills one stage entry in a looping scroll list from a TeamMountainDB row: the localized stage
 * name, a small icon and a lock mask, with a selection highlight that the list toggles. SetData
 * writes through the component created in Initialize, so it must run after it.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;
namespace HotUpdate.Play
{
    /// <summary>
    /// 队伍详情 层对象
    /// </summary>
    public class TeamLobbyStageItem : UIExtern.LoopScrollCellItemDelegate
    {
        public TeamLobbyStageItemComponent component;
       
        private TeamMountainDB db;
        private UI.BaseView view;
        public TeamLobbyStageItem(UI.BaseView view)
        {
            this.view = view;
        }

        public override void Initialize(UIExtern.LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new TeamLobbyStageItemComponent(transform);
        }
        public override void OnRegister()
        {
        }
        public override void OnUnRegister()
        {
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            db = data as TeamMountainDB;
            LoadCom();
        }
        void LoadCom()
        {
            component.txt.text = Lang.Ins.DBGet(db.StageName);
            view.LoadTex2d(UIAssetDefine.AtLoadTeam + db.tinyIcon, component.bg);
            // The mask shows while the player's meridian stage is below the row's
            // minMeridianStage. For example, stage 3 against a minimum of 4 stays masked, and an
            // equal stage is unmasked.
            GameObjectUtil.SetActive(component.mask, ManagedSingleton<MeridianData>.Ins.Stage < db.minMeridianStage);
        }
        public override void OnSelectedChanged()
        {
            base.OnSelectedChanged();
            GameObjectUtil.SetActive(component.selectIma, IsSelected);
        }
    }
}
