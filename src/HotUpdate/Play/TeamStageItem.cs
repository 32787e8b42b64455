/*
 * Shows one team mountain stage in a scroll list: its name, today's passed layer against the layer
 * total, a background, and a lock mask tied to meridian stage. An HD entry is registered and
 * released per stage id. A click decides which layer the stage window opens at. A team leader
 * picking a different stage moves the team there through ChangeScene, at the lowest layer any
 * member still needs. A team member may only reopen their own stage. A player without a team opens
 * at the next unpassed layer.
 */
using LitJson;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.Play
{
    /// <summary>
    /// 队伍详情 层对象
    /// </summary>
    public class TeamStageItem : UIExtern.LoopScrollCellItemDelegate
    {
        public TeamStageItemComponent component;
   
        private TeamMountainDB db;
        private UI.BaseView view;
        public TeamStageItem(UI.BaseView view)
        {
            this.view = view;
        }

        public override void Initialize(UIExtern.LoopScrollCellItem item, Transform transform)
        {
            base.Initialize(item, transform);
            component = new TeamStageItemComponent(transform);
            component.mTransform.GetComponent<UIExtern.S3Button>().OnClickEvent =  OnClickEvent;
        }
        public override void OnRegister()
        {
            // Uses db from the last SetData, so data must be set before registering; OnUnRegister
            // must build the same id from 139 and the stage to release it.
            AOT.Singleton<HDManager>.Ins.RegisterMultHD(HDManager.GetHDID(139, db.stage), component.hD.gameObject);
        }
        public override void OnUnRegister()
        {
            AOT.Singleton<HDManager>.Ins.ReleaseMultHD(HDManager.GetHDID(139, db.stage), component.hD.gameObject);
        }

        public override void SetData(object data)
        {
            base.SetData(data);
            db = data as TeamMountainDB;
            LoadCom();
        }
        void LoadCom()
        {
            component.mTransform.name = "TeamStageItem" + db.stage;
            component.stageTxt.text = string.Format(Lang.Ins.Get("{0}-{1}阶段"), db.StageName, db.stage);
            int layer = 0;

            if(ManagedSingleton<TeamData>.Ins.PassLayer.ContainsKey(db.stage))
            {
                layer = ManagedSingleton<TeamData>.Ins.PassLayer[db.stage];
            }


            // The text turns green (3cbd1e) once the passed layer reaches the stage maximum, and
            // is otherwise dark (262a25).
            string colorStr = layer >= ManagedSingleton<TeamData>.Ins.GetMaxLayer(db.stage) ? "3cbd1e" : "262a25";
            // The total shown is this row's db.layer, while the color compares against
            // GetMaxLayer.
            component.passLevelTxt.text = "<color=#" + colorStr + ">" + string.Format(Lang.Ins.Get("已通过关：第{0}/{1}层"), layer, db.layer) + "</color>";
            // 设置背景图
            view.LoadTex2d(UIAssetDefine.AtLoadTeam + db.icon, component.icon);

            if (ManagedSingleton<MeridianData>.Ins.Stage < db.minMeridianStage)
            {
                GameObjectUtil.SetActive(component.mask, true);
                component.lockTxt.text = string.Format(Lang.Ins.Get("{0}阶经脉开启"), db.minMeridianStage);
            }
            else
            {
                GameObjectUtil.SetActive(component.mask, false);
            }
        }
        void OnClickEvent()
        {

           
            if (ManagedSingleton<MeridianData>.Ins.Stage < db.minMeridianStage)
            {
                TipsUtils.OpenTips(string.Format(Lang.Ins.Get("需达到{0}经脉阶段"), db.minMeridianStage));
                return;
            }
            TeamMountainDB nowDB = ManagedSingleton<TeamData>.Ins.GetLayerDBBySceneId(ManagedSingleton<TeamData>.Ins.SceneCfgID);
            if (ManagedSingleton<TeamData>.Ins.HasTeam)
            {
                // A team already formed for Arena3V3 blocks choosing any mountain stage.
                if(ManagedSingleton<TeamData>.Ins.CurMatchType == MatchType.Arena3V3)
                {
                    TipsUtils.OpenTips(Lang.Ins.Get("已有其他副本类型的队伍"));
                    return;
                }
            }
            if (ManagedSingleton<TeamData>.Ins.IsLeader)
            {
                // A leader choosing another stage: the start layer is computed from every member's
                // record for that stage.
                if (db.stage != nowDB.stage)
                {
                    int maxLayer =ManagedSingleton<TeamData>.Ins.GetMaxLayer(db.stage);
                    int minLayer = -1;
                    foreach (var member in ManagedSingleton<TeamData>.Ins.MemberList)
                    {
                        if(member != null)
                        {
                            if (!member.passLayer.ContainsKey(db.stage))
                            {
                                minLayer = 1;
                                break;
                            }
                            else
                            {
                                // Each member needs the layer after the one they passed, capped at
                                // the maximum. For example, with a maximum of 10, members at 3 and
                                // 10 give 4 and 10, so minLayer is 4. Any member with no record
                                // forces layer 1 at once.
                                int tempLayer = member.passLayer[db.stage] == maxLayer ? maxLayer : member.passLayer[db.stage] + 1;
                                if (minLayer == -1 || minLayer > tempLayer)
                                {
                                    minLayer = tempLayer;
                                }
                        
                            }
                        }
                    }
                    TeamMountainDB tragetDB = ManagedSingleton<TeamData>.Ins.GetStage(db.stage, minLayer);
                    // ChangeScene is sent and the window opens at the computed layer's id without
                    // waiting for a reply.
                    BaseRequester<TeamRequester>.Ins.ChangeScene(tragetDB.id, false);

                    AOT.Singleton<WindowManager>.Ins.Open<TeamStageWindow>(UIRootType.UI, tragetDB.id);
                    return;
                }
                // A leader clicking the current stage reopens the window at the team's current
                // scene.
                AOT.Singleton<WindowManager>.Ins.Open<TeamStageWindow>(UIRootType.UI, ManagedSingleton<TeamData>.Ins.SceneCfgID);
            }
            else
            { 
                if (ManagedSingleton<TeamData>.Ins.HasTeam)
                {
                    if (db.stage == nowDB.stage)
                    {
                        AOT.Singleton<WindowManager>.Ins.Open<TeamStageWindow>(UIRootType.UI, ManagedSingleton<TeamData>.Ins.SceneCfgID);
                    }
                    else
                    {
                        TipsUtils.OpenTips(string.Format(Lang.Ins.Get("已加入{0}阶队伍"), nowDB.stage));
                    }
                    return;
                }
                //进入当前最大开启层
                int tragetLayer = ManagedSingleton<TeamData>.Ins.PassLayer.ContainsKey(db.stage) ? ManagedSingleton<TeamData>.Ins.PassLayer[db.stage] + 1 : 1;
                tragetLayer = Mathf.Min(tragetLayer, ManagedSingleton<TeamData>.Ins.GetMaxLayer(db.stage));
                TeamMountainDB tragetDB2 = ManagedSingleton<TeamData>.Ins.GetStage(db.stage, tragetLayer);
                AOT.Singleton<WindowManager>.Ins.Open<TeamStageWindow>(UIRootType.UI, tragetDB2.id);

            }

        }
    }
}
