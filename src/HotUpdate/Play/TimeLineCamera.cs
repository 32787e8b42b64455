/*
 * Holds the camera a timeline animates and logs an error on Awake if none was assigned.
 */
using AOT;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;

namespace HotUpdate.Play
{
    //轨道的摄像机动画
    public class TimeLineCamera : MonoBehaviour
    {
        public Camera cam;

        private void Awake()
        {
            if (!cam)
            {
                LogUtil.LogError("Timeline的摄像机为空");
            }
        }
    }
}
