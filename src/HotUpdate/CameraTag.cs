/*
 * Combinable camera role flags; MainCamera and All are bitwise unions of the three single bits.
 */
using System;
namespace HotUpdate
{
    [Flags]
    public enum CameraTag
    {
        PostEffect = 1 << 0, //后处理相机
        SceneCamera = 1 << 1, //主场景相机
        CascadedShadow = 1 << 2, //阴影相机
        MainCamera = SceneCamera | CascadedShadow, //主相机
        All = PostEffect | SceneCamera | CascadedShadow, //所有相机
    }
}
