using UnityEngine;

namespace HotUpdate
{
    public static class GameObjectUtil
    {
        /// <summary>
        /// 设置 GameObject 状态;若状态相同返回 false
        /// </summary>
        /// <param name="go"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public static bool SetActive(GameObject go, bool state = true)
        {
            // Returns true only when the active state actually changed; a null object counts as no
            // change.
            if (go == null)
                return false;
            if (go.activeSelf == state)
                return false;
            go.SetActive(state);
            return true;
        }
        /// <summary>
        /// 设置 Transform 状态;若状态相同返回 false
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public static bool SetActive(Transform trans, bool state = true)
        {
            if (trans == null)
                return false;
            if (trans.gameObject.activeSelf == state)
                return false;
            trans.gameObject.SetActive(state);
            return true;
        }
        /// <summary>
        /// 设置 继承 Component 的对像状态;若状态相同返回 false
        /// </summary>
        /// <param name="com"></param>
        /// <param name="state"></param>
        /// <returns></returns>
        public static bool SetActive(Component com, bool state = true)
        {
            // Component covers Transform as well; the Transform overload is picked only for
            // arguments typed as Transform.
            if (com == null)
                return false;
            if (com.gameObject.activeSelf == state)
                return false;
            com.gameObject.SetActive(state);
            return true;
        }
    }
}
