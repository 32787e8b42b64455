/*
 * Parks the camera at a given position and Euler rotation. When units are given, it moves them to
 * the LowerEffect layer and has the manager show only that layer. Initialize collects the pose,
 * the units and a flag. Start applies them once; with the flag set it also hides the scene UI and
 * reports LossControl. Stop restores each live unit's layer, shows the UI again and drops the unit
 * list.
 */
using System.Collections.Generic;
using UnityEngine;
using AOT;
using HotUpdate.Event;
using HotUpdate.UI;
namespace HotUpdate
{
    // 摄像机固定到某个位置
    public class CameraFixedPosition : CameraBase
    { 
        // 展示单位
        private List<UnitBase> units;
        // 摄像机位置
        private Vector3 position;
        // 摄像机旋转
        private Vector3 rotation;
        // 是否开启景深模糊
        private bool isDepthOfFieldOn;

        // 运镜类型
        public override int Type => (int)CameraControlType.FixedPosition;
        // 当前镜头是否丢失操作控制
        public override bool LossControl => isDepthOfFieldOn;

        // 构造
        public void Initialize(Vector3 position, Vector3 rotation, List<UnitBase> showUnits, bool isDepthOfFieldOn)
        {
            this.position = position;
            this.rotation = rotation;

            if (showUnits != null && showUnits.Count > 0)
            {
                // The first non-empty list is kept by reference, so later Initialize calls append
                // into the caller's list object. A null or empty list leaves the current set
                // unchanged.
                if (units == null)
                {
                    units = showUnits;
                }
                else
                {
                    units.AddRange(showUnits);
                }
            }

            this.isDepthOfFieldOn = isDepthOfFieldOn;
        }

        // 开启该镜头
        public override bool Start()
        {
            if (Running)
            {
                return true;
            }
            Running = true;

            if (isDepthOfFieldOn)
            {
                Singleton<UIController>.Ins.HideSceneUI();

            }

            // With no units the culling mask is reset instead of limited to one layer.
            if (units == null || units.Count == 0)
            {
                manager.ResetCameraCullingMask();
            }
            else
            {
                // 修改需要展示单位的层级
                for (int i = 0; i < units.Count; i++)
                {
                    units[i].Body.SetLayer((int)GameLayer.LowerEffect);
                }

                // 处理层级
                manager.OnlyShowUnitLayer((int)GameLayer.LowerEffect);
            }

            // 调整摄像机位置和角度
            manager.CameraTrans.position = position;
            // The pose is applied once here, and nothing in this class updates it per frame.
            manager.CameraTrans.rotation = Quaternion.Euler(rotation);

            return true;
        }

        // 关闭该镜头
        public override bool Stop()
        {
            if (!Running)
            {
                return false;
            }
            Running = false;

            if (units != null)
            {
                for (int i = 0; i < units.Count; i++)
                {
                    // 恢复单位层级
                    if (!units[i].Released)
                    {
                        // Only units not yet released get their layer reset.
                        manager.ResetUnitLayer(units[i]);
                    }
                }
            }

            // Clearing the list makes the next Initialize start a new set instead of appending to
            // the old one.
            units = null;

            if (isDepthOfFieldOn)
            {
                Singleton<UIController>.Ins.ShowSceneUI();
            }

            return true;
        }
    }
}
