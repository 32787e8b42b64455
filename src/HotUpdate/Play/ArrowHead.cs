/*
 * A direction arrow head bar: it starts hidden, and each time it is placed it copies the body
 * position and rotation of GlobalModule.SelfData's unit instead of facing the camera, so it needs
 * no binder.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    /// <summary>
    /// 方向箭头
    /// </summary>
    public class ArrowHead : BaseHead
    {
        protected override string GetPrefabPath()
        {
            return "UI/Fight/HeadBar/ArrowHead.prefab";
        }

        protected override void OnInit()
        {
            base.OnInit();
            SetActive(false);
        }

        protected override void DoValidatePosition()
        {
            HeadRoot.transform.position = GlobalModule.SelfData.Unit.Body.Position3D;
            HeadRoot.transform.rotation = GlobalModule.SelfData.Unit.Body.Trans.rotation;
        }

        protected override void ValidateBinder()
        {
        }
    }
}
