/*
 * Holds a gatherable object placed in the scene. One of two SetDB overloads fills the name,
 * position, asset and CollectionType (0 when all of it comes from the CollectionDB, 1 when the
 * caller passes guid, name, cell and asset). SetDB then decides DisplayEnabled from displayInMap
 * and, when showInTask is set, from the static checkDisplayInTask hook. CreateUnit builds a pooled
 * UnitCollection only for a displayable collection, loads its model plus a shared step effect and
 * starts its behavior. ValidateDisplay re-asks the hook later, creating or releasing the unit to
 * match.
 */
using System;
using System.Collections.Generic;
using AOT;
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 采集物数据
    /// </summary>
    public class CollectionData : StaticUnitData
    {
        /// <summary>
        /// 检查是否显示(任务模块设置)
        /// </summary>
        public static Func<CollectionData, bool> checkDisplayInTask;

        public override int Type
        {
            get { return 7; }
        }

        public CollectionDB Db { get; private set; }

        public int CollectionType { get; private set; } = 0;

        private int asset;

        /// <summary>
        /// 可配置状态切换资源
        /// </summary>
        private static ModelEffectVO[] effects;

        public void SetDB(CollectionDB db)
        {
            Db = db;
            Name = db.name;
            Position = MapTools.CoordToPosition(new Point(db.x, db.y));
            Position3d = MapTools.ToPosition3D(Position);
            IgnoreVisibleCheck = !db.displayInMap;
            asset = db.asset;
            CollectionType = 0;
            // Init runs after the fields are filled and before the display decision below.
            Init(db.id);
            if (!db.displayInMap)
            {
                DisplayEnabled = false;
            }
            else
            {
                // Parsing must come before the hook call, so that the hook can read ShowInTaskIds
                // and ShowInTaskIdGroups through this.
                AnalyseShowInTask();
                if (String.IsNullOrEmpty(db.showInTask) || checkDisplayInTask==null)
                {
                    DisplayEnabled = true;
                }
                else
                {
                    DisplayEnabled = checkDisplayInTask(this);
                }
            }
        }

        /// <summary>
        /// Here guid, name, cell and asset come from the caller instead of db; db still supplies
        /// displayInMap and showInTask.
        /// </summary>
        public void SetDB(CollectionDB db,int guid,string name,int x, int y,int asset)
        {
            Db = db;
            Name = name;
            this.asset = asset;
            Position = MapTools.CoordToPosition(new Point(x, y));
            Position3d = MapTools.ToPosition3D(Position);
            IgnoreVisibleCheck = !db.displayInMap;
            CollectionType = 1;
            Init(guid);
            if (!db.displayInMap)
            {
                DisplayEnabled = false;
            }
            else
            {
                AnalyseShowInTask();
                if (String.IsNullOrEmpty(db.showInTask) || checkDisplayInTask == null)
                {
                    DisplayEnabled = true;
                }
                else
                {
                    DisplayEnabled = checkDisplayInTask(this);
                }
            }
        }

        public override void Release()
        {
            base.Release();
            Db = null;
            // AnalyseShowInTask returns early on an empty showInTask and leaves old lists in
            // place, so Release clears them to stop them carrying into a later SetDB.
            ShowInTaskIds = null;
            ShowInTaskIdGroups = null;
        }

        public override bool CreateUnit()
        {
            if (Unit!=null)
            {
                return true;
            }

            // A hidden collection gets no unit and the call returns false; ValidateDisplay creates
            // the unit once the hook allows it.
            if (Db == null || !DisplayEnabled)
            {
                return false;
            }

            // 使用对象池创建单位对象
            Unit = Singleton<UnitFactory>.Ins.Take<UnitCollection>(this);
            IUnitBody body = Unit.Body;
            body.SetPostion(Position3d, false);
            body.SelectEnabled = true;
            SetActive(true, true);
            ValidateAsset();
            Unit.Behavior.Start();
            return true;
        }

        public override void ValidateHeadInfo(Vector3 focusedPosition)
        {
            if (Unit == null)
            {
                return;
            }

            if (Actived)
            {
                // The distance is measured from the data position, not the body, with a fixed
                // 20-unit radius; a collection with an empty name never gets a head.
                if ((focusedPosition - Position3d).magnitude<20 && !String.IsNullOrEmpty(Name))
                {
                    if (Unit.HeadInfo == null)
                    {
                        Unit.SetHeadInfo(HeadInfo.Take<GeneralHead>());
                    }
                    else
                    {
                        Unit.HeadInfo.ValidatePosition(false);
                        
                    }
                    return;
                }
               
            }

            // Unlike the chest head, this head is released immediately, with no hide step.
            if (Unit.HeadInfo != null)
            {
                Unit.ReleaseHeadInfo();
            }
        }

        public override bool ValidateActive(bool releaseAssetAtInactive, bool ignoreShielding = false)
        {
            if (!base.ValidateActive(releaseAssetAtInactive))
            {
                return false;
            }

            ValidateHeadInfo(Singleton<SceneController>.Ins.FocusedPosition);
            return true;
        }

        /// <summary>
        /// 点击操作
        /// </summary>
        public override bool DoSelect()
        {
            LeaderUtils.MoveToCollect(this);
            return true;
        }

        public void ValidateDisplay()
        {
            // Only collections that are map-visible and task-gated are re-evaluated; the others
            // keep the DisplayEnabled set in SetDB. Db must be non-null here.
            if(string.IsNullOrEmpty(Db.showInTask) || !Db.displayInMap)
            {
                return;
            }
            
            if(checkDisplayInTask!=null)
            {
                DisplayEnabled = checkDisplayInTask(this);
                if(DisplayEnabled)
                {
                    // A unit is created only within 30 units of the focus point; collections
                    // farther away stay without a unit after this call.
                    if(Unit==null && Vector3.Distance(Singleton<SceneController>.Ins.FocusedPosition,Position3d)<30)
                    {
                        CreateUnit();
                    }
                }
                else
                {
                    if(Unit!=null)
                    {
                        ReleaseUnit();
                    }
                }
            }
        }

        private void ValidateAsset()
        {
            ModelDB db = DB.Get<ModelDB>(asset);
            if (db != null)
            {
                Unit.Body.Load("Model/Prefab/" + db.model, AnimatorController.GetBaseControllerPath(db), null, db.isSpine);
                
                // The effect array is built once and reused for every collection model.
                if (effects == null)
                {
                    ModelEffectVO modelEffect = new ModelEffectVO()
                    {
                        binder = "BP_STEP",
                        effect = "effect_lk_caijiwu_BP_Step",
                    };
                    effects = new ModelEffectVO[] { modelEffect };
                }
                Unit.Body.ShowModelEffect(effects);
            }
        }

        #region 可视设置

        /// <summary>
        /// 可视任务ID
        /// </summary>
        public List<int> ShowInTaskIds { get; private set; }

        /// <summary>
        /// 可视任务ID组
        /// </summary>
        public List<int[]> ShowInTaskIdGroups { get; private set; }

        private void AnalyseShowInTask()
        {
            if (String.IsNullOrEmpty(Db.showInTask))
            {
                return;
            }

            ShowInTaskIds = new List<int>();
            ShowInTaskIdGroups = new List<int[]>();
            // Entries are separated by '_' and ranges are written 'a~b'. For "101_200~205_300",
            // the backward loop yields ShowInTaskIds [300, 101] and ShowInTaskIdGroups [[200,
            // 205]].
            string[] arr = Db.showInTask.Split('_');
            for (int i = arr.Length - 1; i >= 0; i--)
            {
                if (arr[i].Contains("~"))
                {
                    string[] group = arr[i].Split('~');
                    // Only the first two parts of a range are kept, so "1~2~3" becomes [1, 2].
                    if (group.Length >= 2)
                    {
                        ShowInTaskIdGroups.Add(new int[2] { group[0].ToInt(), group[1].ToInt() });
                    }
                }
                else
                {
                    ShowInTaskIds.Add(arr[i].ToInt());
                }
            }
            // Empty lists are replaced with null, so callers can test for null rather than
            // checking the count.
            if (ShowInTaskIdGroups.Count == 0)
            {
                ShowInTaskIdGroups = null;
            }
            if (ShowInTaskIds.Count == 0)
            {
                ShowInTaskIds = null;
            }
        }
        #endregion
    }
}
