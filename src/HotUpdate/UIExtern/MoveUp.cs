/*
 * State for an upward move; Unity serializes its numeric and bool fields but not the Action.
 */
using HotUpdate.UIExtern;
using UnityEngine;
using System;


namespace HotUpdate.UIExtern
{
    [Serializable]
    public struct MoveUp
    {
        [Header("最大距离，编辑器填写参数")] public float minDistance;
        [Header("开始坐标")] public float startPosY;
        public bool isMoving;
        public bool hasStartTrigger;
        public Action onStartTrigger;
    }
}
