/*
 * Picks an animator controller path from a ModelDB row. By default baseController is preferred;
 * with intact, controller is preferred. Either way it falls back to the other field when the
 * preferred one is empty.
 */
using HotUpdate;
using AOT;

namespace HotUpdate.Play
{
    /// <summary>
    /// 动画控制器
    /// </summary>
    public static class AnimatorController
    {
        public static string GetControllerPath(ModelDB model, bool intact = false)
        {
            string res;
            if (intact) {
                if (string.IsNullOrEmpty(model.controller)) {
                    res = model.baseController;
                } else {
                    res = model.controller;
                }
            } else {
                res = string.IsNullOrEmpty(model.baseController) ? model.controller : model.baseController;
            }
            if (string.IsNullOrEmpty(res)) {// 没有控制器用的话，会使用默认的(老的那种)
                LogUtil.LogError($"模型未获取控制器路径：{model.id}");
            }
            return res;
        }

        /// <summary>
        /// Same choice as the default branch of GetControllerPath, but logs nothing when both
        /// fields are empty.
        /// </summary>
        public static string GetBaseControllerPath(ModelDB model)
        {
            string res = string.IsNullOrEmpty(model.baseController) ? model.controller : model.baseController;
            return res;
        }
    }
}
